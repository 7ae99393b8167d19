using UnityEngine;
using LitJson;

/// <summary>
///  请求协议必须遵循delegate协议，回调方法由delegate参数负责，
/// 且方法结构为：void HandlerName（NetworkRequest net, XXXResult  result）；
/// XXXResult 为JSON的结构体
/// </summary>
public delegate void loginDidFinish(SHInterface net, SHRcvLogin result);




/// <summary>
/// 网络接口基类
/// </summary>
public class SHInterface
{
	/// <summary>
	/// 请求的标识
	/// </summary>
	public int RequestID{get;set;}

    /// <summary>
    /// One object, kept across scenes, holds all network components.
    /// </summary>
    private static GameObject networkObject;
	public static GameObject NetworkGameObject
    {
        get
        {
            if(null == networkObject)
            {
                networkObject = new GameObject("NetworkGameObject");
                Object.DontDestroyOnLoad(networkObject);
            }

            return networkObject;
        }
    }
}
