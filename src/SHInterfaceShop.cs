using UnityEngine;


using LitJson;




/// <summary>
///  请求协议必须遵循delegate协议，回调方法由delegate参数负责，
/// 且方法结构为：void HandlerName（NetworkRequest net, XXXResult  result）；
/// XXXResult 为JSON的结构体
/// </summary>
public delegate void verifyDidFinish(SHInterface net, SHRcvIapVerify result);




/// <summary>
///  各个接口的调用类
/// </summary>
public class SHInterfaceShop : SHInterface
{

	/// <summary>
	/// 请求服务器
	/// </summary>
    private SHTransformShop transform;
    

    /// <summary>
    /// verify代理
    /// </summary>
    public verifyDidFinish verifyDelegate;


	/// <summary>
	/// 构造方法
	/// </summary>
    public SHInterfaceShop()
    {
	    // Like login, each request adds its own component to the shared object.
	    transform = SHInterface.NetworkGameObject.AddComponent<SHTransformShop>();
    }

	~SHInterfaceShop()
    {
		// Marks the component for reuse or removal when this object is collected.
		transform.Unused = true;
	}

	/// <summary>
	/// 内购验证
	/// </summary>
	/// <param name="data">验证请求数据</param>
	public void verify(SHSendIapVerify data)
    {
        // The reply reaches verifyDelegate through verifyDidFinishCallback, with this object as
        // sender.
        this.transform.verify(data, new verifyDidFinish(this.verifyDidFinishCallback));
    }

	/// <summary>
	/// 内购验证接口回调
	/// </summary>
	/// <param name="net">Net.</param>
	/// <param name="result">Result.</param>
    private void verifyDidFinishCallback(SHInterface net, SHRcvIapVerify result)
    {
        // With no delegate set, the result is ignored.
        if (this.verifyDelegate != null)
        {
            this.verifyDelegate(this, result);
        }
    }
}
