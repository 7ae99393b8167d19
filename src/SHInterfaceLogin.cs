using UnityEngine;

using LitJson;

/// 登录操作
/// 
/// <summary>
///  各个接口的调用类
/// </summary>
public class SHInterfaceLogin : SHInterface
{
	/// <summary>
	/// 请求服务器
	/// </summary>
    private SHTransformLogin transform;

    /// <summary>
    /// Login代理
    /// </summary>
    public loginDidFinish loginDelegate;


	/// <summary>
	/// 构造方法
	/// </summary>
    public SHInterfaceLogin()
    {
	    // Each request adds a component to the shared network object.
	    transform = SHInterface.NetworkGameObject.AddComponent<SHTransformLogin>();
    }

	/// <summary>
	/// The finalizer only marks the component as Unused; it runs off the main thread whenever
	/// collection happens.
	/// </summary>
	~SHInterfaceLogin()
    {
		transform.Unused = true;
	}

	/// <summary>
	/// 登录
	/// </summary>
	/// <param name="data">登录请求数据</param>
    public void login(SHSendLogin data)
    {
        // Results come back through loginDidFinishCallback, which passes this interface on as the
        // sender.
        transform.login(data, new loginDidFinish(loginDidFinishCallback));
    }

	/// <summary>
	/// 登录接口回调
	/// </summary>
	/// <param name="net">Net.</param>
	/// <param name="result">Result.</param>
    private void loginDidFinishCallback(SHInterface net, SHRcvLogin result)
    {
        // No delegate means the result is dropped.
        if (this.loginDelegate != null)
        {
            this.loginDelegate(this, result);
        }
    }
}
