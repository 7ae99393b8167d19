using UnityEngine;

using LitJson;

/// <summary>
/// Uploads the push token.
/// </summary>
public class SHInterfaceUpload : SHInterface
{
	/// <summary>
	/// Sends the request.
	/// </summary>
    private SHTransformUpload transform;

    /// <summary>
    /// Hears the upload's result.
    /// </summary>
    public uploadTokenDidFinish uploadTokenDelegate;

    public SHInterfaceUpload()
    {
	    transform = SHInterface.NetworkGameObject.AddComponent<SHTransformUpload>();
    }

	~SHInterfaceUpload()
    {
		transform.Unused = true;
	}

	/// <param name="data">the token and the device</param>
    public void uploadToken(SHSendToken data)
    {
        this.transform.uploadToken(data, new uploadTokenDidFinish(this.uploadTokenDidFinishCallback));
    }

    private void uploadTokenDidFinishCallback(SHInterface net, SHRcv result)
    {
        if (this.uploadTokenDelegate != null)
        {
            this.uploadTokenDelegate(this, result);
        }
    }
}
