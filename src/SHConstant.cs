/// <summary>
/// Holds shared constants: PlayerPrefs keys, the 960x640 design size, resource folder prefixes,
/// NGUI scene paths, and the leaderboard id and share text. SHURL adds the server root, the request
/// paths and the query templates that commonPostFields fills.
/// </summary>
public class SHConstant
{
    
    /// <summary>
    /// A UID of 0 means no account.
    /// </summary>
    public const int invalidatedUID = 0;

    public const ulong defaultCoins = 0;
    public const ulong defaultGolds = 0;

    /// 每天的秒数
    public const int dailySecs = 86400;

    // 显示层次
    public const int depthMessageDialog = 100;
    public const int depthFullScreenDialog = 10;

    // 游戏的设计分辨率：960x640
    public const float designWidth = 960f;
    /// <summary>
    /// Used by CapturePicture as the screenshot height and by isHdSupported to choose HD assets.
    /// </summary>
    public const float designHeight = 640f;

    /// <summary>
    /// Prefixes for Resources.Load, so they must match the folder names under a Resources folder
    /// exactly, spelling included.
    /// </summary>
    public const string pathAtlasSD = "AltasSD/";
    public const string pathAtlasHD = "AltasHD/";
    public const string pathNguiCamera = "/UI Root (2D)/Camera";
    public const string pathNguiAnchor = "/UI Root (2D)/Camera/Anchor";
    public const string pathNguiPanel = "/UI Root (2D)/Camera/Anchor/Panel";

    /// <summary>
    /// Also the names SHDataShare sends to label data sources after a login.
    /// </summary>
    public const string kCoins = "kCoins";
    public const string kGolds = "kGolds";

    public const string kNoAD = "kNoAD";

    public const string kSoundOn = "kSoundOn";
    public const string kMusicOn = "kMusicOn";
    public const string kSensitivity = "kSensitivity";
    
    public const string kChartboostTime = "kChartboostTime";              /// 记录当天chartboost触发插屏广告的时间
    public const string kChartboostCount = "kChartboostCount";            /// 记录当天chartboost触发插屏广告的次数
    public const string kChartboostTimeLobby = "kChartboostTimeLobby";    /// 记录当天chartboost触发lobby的时间
    public const string kChartboostCountLobby = "kChartboostCountLobby";  /// 记录当天chartboost触发lobby的次数
    public const string kDeviceMac = "kDeviceMac";

    /// <summary>
    /// Best score in PlayerPrefs. It is written during play when beaten, and read by the panels,
    /// the share text and the leaderboard report.
    /// </summary>
    public const string kBestScore = "kBestScore";
    /// <summary>
    /// Set only after a leaderboard report succeeds.
    /// </summary>
    public const string kReportedScore = "kReportedScore";

    /// <summary>
    /// Leaderboard id passed to Social.ReportScore.
    /// </summary>
    public const string idleaderboard = "wrongway.score";

    /// <summary>
    /// ButtonShare fills {0} with the best score.
    /// </summary>
    public const string shareDescription = "I just played a fun game: Truck on the wrong side. And I got {0} points! Download address for android: https://market.android.com/details?id=com.example.wrongway For IOS: http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewSoftware?id=000000000&mt=8";
}


/// <summary>
/// 接口地址
/// </summary>
public class SHURL
{
    /// <summary>
    /// 请求网站
    /// The SH_URL_ROOT setting, read when the game starts, points it at another server.
    /// </summary>
    public static string URL_ROOT = System.Environment.GetEnvironmentVariable("SH_URL_ROOT") ?? "http://203.0.113.10:17178";
    
    /// <summary>
    /// 公共部分内容
    /// </summary>
    public const string URL_COMMON = "lang={0:s}&devicetype={1:d}&userid={2:d}&sessionid={3:s}&version={4:s}";

    /// <summary>
    /// 登录
    /// </summary>
    public const string URL_LOGIN = "/user/login/v1.0";

    /// <summary>
    /// Http验证iAP
    /// </summary>
    public const string URL_IAP_VERIFY = "/goods/androidverify/v1.0";
    
    /// <summary>
    /// 上传Key
    /// </summary>
    public const string URL_UPLOAD_TOKEN = "/user/iospush/create/v1.0";

    /// <summary>
    /// 公共戴参数内容
    /// </summary>
    public const string URL_FIELDS_COMMON = "lang={0:s}&devicetype={1:d}&userid={2:d}&sessionid={3:s}&version={4:s}";
    
    /// <summary>
    /// 登录参数
    /// </summary>
    public const string URL_FIELDS_LOGIN = "country={0:s}&deviceid={1:d}&mac={2:s}&nickname={3:s}";
    
    /// <summary>
    /// 上传Key参数
    /// </summary>
    public const string URL_FIELDS_UPLOAD_TOKEN = "token={0:s}&deviceid={1:s}";
    
    /// <summary>
    /// 认证iAP参数
    /// </summary>
    public const string URL_FIELDS_IAP_VERIFY = "receiptdata={0:s}&goodtype={1:d}&orderid={2:s}";

    /// <summary>
    /// Post参数拼装方法
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string commonPostFields(SHSend data)
    {
        // Only the version is URL-escaped; the other values go in as they are.
        string versionEscapeURL = UnityEngine.WWW.EscapeURL(data.version);

        // The template order is lang, devicetype, userid, sessionid, version. The d format prints
        // deviceType as its enum number, and s has no effect on strings.
        return string.Format(SHURL.URL_FIELDS_COMMON, data.languageCode, data.deviceType, data.uid, data.sessionID, versionEscapeURL);
    }
}
