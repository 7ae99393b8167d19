/*
 * Sends each server request as a UTF-8 form POST from a coroutine and turns the reply into a typed
 * result for a callback. A subclass formats its own fields, picks its reply type and calls post,
 * which puts the fields that every request shares in front. send counts the request while it
 * waits, and Update reads that count.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using LitJson;

/// <summary>
/// A component on SHInterface.NetworkGameObject that POSTs a request to the server and reads the
/// JSON reply; it removes itself once Unused and no request is in flight.
/// </summary>
public class SHTransform : MonoBehaviour
{
    public bool Unused;
    /// <summary>
    /// Raised before the wait and lowered after it, so Update does not remove the component while a
    /// reply is still pending.
    /// </summary>
    private int requests;

    /// <summary>
    /// The body is the common fields, '&' and the request's own fields.
    /// </summary>
    protected void post<T>(string path, SHSend data, string fields, System.Action<T> callback) where T : SHRcv, new()
    {
        string body = SHURL.commonPostFields(data) + "&" + fields;
        this.StartCoroutine(this.send(SHURL.URL_ROOT + path, body, callback));
    }

    private IEnumerator send<T>(string url, string body, System.Action<T> callback) where T : SHRcv, new()
    {
        this.requests++;
        WWW www = new WWW(url, Encoding.UTF8.GetBytes(body));
        yield return www;
        this.requests--;

        T result;
        // A network error gives a fresh T with statusFailed and the error text as message, so the
        // callback still receives a result.
        if (www.error != null)
        {
            result = new T();
            result.status = SHStatus.statusFailed;
            result.message = www.error;
        }
        else
        {
            result = JsonMapper.ToObject<T>(www.text);
        }
        callback(result);
    }

    void Update()
    {
        if (this.Unused && this.requests == 0)
        {
            Destroy(this);
        }
    }
}

public class SHTransformLogin : SHTransform
{
    public void login(SHSendLogin data, loginDidFinish callback)
    {
        string fields = string.Format(SHURL.URL_FIELDS_LOGIN, data.countryCode, data.deviceID, data.macAddress, data.nickName);
        // The callback's first argument is null here; SHInterfaceUpload, for one, passes itself to
        // its own listener instead.
        this.post<SHRcvLogin>(SHURL.URL_LOGIN, data, fields, (SHRcvLogin result) => callback(null, result));
    }
}

public class SHTransformShop : SHTransform
{
    public void verify(SHSendIapVerify data, verifyDidFinish callback)
    {
        string fields = string.Format(SHURL.URL_FIELDS_IAP_VERIFY, data.receipt, data.type, data.orderID);
        this.post<SHRcvIapVerify>(SHURL.URL_IAP_VERIFY, data, fields, (SHRcvIapVerify result) => callback(null, result));
    }
}

public class SHTransformUpload : SHTransform
{
    public void uploadToken(SHSendToken data, uploadTokenDidFinish callback)
    {
        string fields = string.Format(SHURL.URL_FIELDS_UPLOAD_TOKEN, data.token, data.deviceID);
        this.post<SHRcv>(SHURL.URL_UPLOAD_TOKEN, data, fields, (SHRcv result) => callback(null, result));
    }
}
