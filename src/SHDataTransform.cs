/*
 * Defines the payloads of the server calls. SHRcv types hold a reply's status and data. SHSend
 * types are filled by fillData from the app, the device and the current SHDataShare login before a
 * request goes out.
 */
using UnityEngine;
using LitJson;

public class SHRcv
{
    public string message;
    public SHStatus status;

    // 构造方法
    public SHRcv()
    {

    }
}


public class SHRcvLogin : SHRcv
{
    
    public bool bUnderMaintain;
    public uint secondsPerLife;                         // 胜利时，当前城市的体力恢复秒数
    public SHUserGame game;
    public SHAppVersion version;                       // 升级配置
    public SHChartboostConfig chartboost;
    public SHAD ad;                                    // 广告配置
    public SHStageInfo stage;
    public SHTapjoyConfig tapjoy;                      // Tapjoy公司的广告配置
    public SHUserInfo user;
    /// <summary>
    /// Sent with later requests; fillData sends an empty string while it is null.
    /// </summary>
    public string sessionID;

    public SHRcvLogin()
    : base()
    {
    }
}


/********************          购买相关        ********************/
public class SHRcvIapVerify : SHRcv
{
    public SHTypeIapVerify result;

    // 构造方法
    public SHRcvIapVerify() : base() { }
}



public class SHSend
{
    public ulong uid;
    public string version;
    public string sessionID;
    public string languageCode;
    public SHTypeDevice deviceType;

    public virtual void fillData()
    {
        this.version = DDAplication.getAppVersion();
        this.languageCode = DDAplication.getLanguageCode();
        // 0 until a login supplies a UID.
        this.uid = SHDataShare.Instance.rcvLogin.game.UID;
        this.sessionID = (null != SHDataShare.Instance.rcvLogin.sessionID) ? SHDataShare.Instance.rcvLogin.sessionID : string.Empty;
        // The device type is always reported as Android.
        this.deviceType = SHTypeDevice.deviceAndroid;
    }
}


/// 上传apple的token
public class SHSendToken : SHSend
{
    public string token;
    public string deviceID;

    public override void fillData()
    {
        base.fillData();
        this.deviceID = DDAplication.getDeviceID();
    }
}


/// 请求登录游戏
public class SHSendLogin : SHSend
{
    public string nickName;
    public string deviceID;
    public string macAddress;
    public string countryCode;

    public override void fillData()
    {
        base.fillData();
        
        string mac = PlayerPrefs.GetString(SHConstant.kDeviceMac);
        
        this.deviceID = DDAplication.getDeviceID();
        
        this.nickName = DDAplication.getDeviceName();
        // A MAC saved in PlayerPrefs takes priority over a fresh lookup.
        this.macAddress = string.IsNullOrEmpty(mac) ? DDAplication.getDeviceMac() : mac;
        this.countryCode = DDAplication.getCountryCode();
        
        // Device id and MAC end up equal: a device id replaces the MAC, or else the MAC fills the
        // id. Both stay empty only if neither is known.
        if (!string.IsNullOrEmpty(this.deviceID))
        {
            this.macAddress = this.deviceID;
        }
        else if (!string.IsNullOrEmpty(this.macAddress))
        {
            this.deviceID = this.macAddress;
        }
        
        // Saved only when nothing was stored before; the value may be the device id copied above.
        if (string.IsNullOrEmpty(mac) && !string.IsNullOrEmpty(this.macAddress))
        {
            PlayerPrefs.SetString(SHConstant.kDeviceMac, this.macAddress);
            PlayerPrefs.Save();
        }
    }
}


/********************          购买相关        ********************/
public class SHSendIapVerify : SHSend
{
    /// <summary>
    /// No fillData override, so only the shared fields are filled.
    /// </summary>
    public string receipt;
    public SHTypeIapGoods type;
    public string orderID;
}
