/*
 * Keeps app-wide session data in a lazily created singleton: the login result with the saved game
 * record, the interstitial state and queued messages. Login registers a callback and runs at most
 * one request at a time. loginDidFinish merges the server reply with the local save, fires and
 * clears the waiting callbacks, then tries the push-token upload. Messages wait in notifications
 * until they can be shown while not playing, and ad-plugin events update chartboostShown, NGUI
 * input and the gem count.
 */
using UnityEngine;
using System.Collections.Generic;

public class SHDataShare
{
    public int levelIndex;               /// 输赢后，选关界面需要打开的关卡
    public int stageIndex;
    public bool chartboostShown;         /// Chartboost插屏已经显示
    public bool showLevelDialog;
    public bool IsPlayingGame;
    public SHRcvLogin rcvLogin;

    private SHDataShare()
    {
        rcvLogin = new SHRcvLogin();
        
        // The saved game and ad config load on first use, so rcvLogin.game is usable before any
        // login.
        SHUserGame.deserialize(out rcvLogin.game);
        SHChartboostConfig.deserialize(out rcvLogin.chartboost);
        
        // Handlers attach once, when the singleton is created.
        DDAD.tapjoyEvent += new TapjoyRewardReceived(TapjoyRewardReceivedCallback);
        DDSpread.didShowInterstitialEvent += new didShowInterstitial(this.didShowInterstitial);
        DDSpread.didDismissInterstitialEvent += new didDismissInterstitial(this.didDismissInterstitial);
    }

    public static event loginDidFinish loginEvent;
    public static SHDataShare Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SHDataShare();
            }

            return m_instance;
        }
    }

    public static GameObject ShareGameObject
    {
        get
        {
            if (null == m_gameObject)
            {
                m_gameObject = new GameObject("Share Game object");
                // Created on first access and kept across scene loads.
                GameObject.DontDestroyOnLoad(m_gameObject);
            }

            return m_gameObject;
        }
    }

    public static bool IsAppInited 
    {
        get
        {
            return m_bAppInited;
        }
        set
        {
            m_bAppInited = value;
        }
    }
    ///////////////////////////////////////
    /// 这些方法，外部都需要通过“同步更新”，也就是调用Login进行调用
    ///////////////////////////////////////
    private void _login()
    {
        SHSendLogin data = new SHSendLogin();
        // fillData gathers device data along with the current UID and session.
        data.fillData();

        SHInterfaceLogin interfaceLogin = new SHInterfaceLogin();
        interfaceLogin.loginDelegate = new loginDidFinish(loginDidFinish);
        interfaceLogin.login(data);
    }
    
    private void _uploadToken()
    {
        SHSendToken data = new SHSendToken();
        data.fillData();
        data.token = token;
        
        SHInterfaceUpload interfaceUpload = new SHInterfaceUpload();
        interfaceUpload.uploadTokenDelegate = new uploadTokenDidFinish(uploadTokenDidFinish);
        interfaceUpload.uploadToken(data);
    }

    private void _showNotification()
    {
        if (notifications.Count == 0)
        {
            return;
        }
     
        foreach (string message in notifications)
        {
            DDAplication.showMessageBox(Localization.instance.Get("Notification"), message);
        }
        // Cleared after showing, so each message appears once.
        notifications.Clear();
    }

    private void uploadTokenDidFinish(SHInterface net, SHRcv result)
    {
    }

    private void loginDidFinish(SHInterface net, SHRcvLogin result)
    {
        // Cleared first, so a listener that calls Login starts a fresh request.
        isLogining = false;
        
        if (result.status == SHStatus.statusSuccess)
        {
            SHChartboostConfig.serialize(result.chartboost);

            // The local save wins. The server's UID and Nick are taken only while the saved UID is
            // 0, and the local record then replaces result.game for both the listeners and
            // rcvLogin.
            SHUserGame game = null;
            SHUserGame.deserialize(out game);
            if (SHConstant.invalidatedUID == game.UID)
            {
                game.UID = result.game.UID;
                game.Nick = result.game.Nick;
                SHUserGame.serialize(game);
            }
            result.game = game;

            rcvLogin = result;

            // Tells labels bound to these keys to refresh.
            SHLabelDataSource.SendNotification(SHConstant.kCoins);
            SHLabelDataSource.SendNotification(SHConstant.kGolds);
        }
        
        // Listeners are removed before they fire, so each Login caller hears only the next result,
        // and one that calls Login again hears that login's result.
        if (loginEvent != null)
        {
            loginDidFinish listeners = loginEvent;
            loginEvent = null;
            listeners(net, result);
        }
        // Runs after every reply, success or not; it returns at once when there is no token or no
        // UID.
        uploadToken();

    }

    public bool isNeedLogin()
    {
        return SHConstant.invalidatedUID == rcvLogin.game.UID;
    }
    
    static bool m_bAppInited = false;
    /// 登录服务器，外部调用接口。存在就不更新了（单例模式）
    public void Login(loginDidFinish callback)
    {
        if (null != callback)
        {
            // Removing first keeps a single copy of the same callback, so calling Login twice
            // before the reply calls it once.
            loginEvent -= callback;
            loginEvent += callback;
        }

        // A second Login during a request only adds its callback to the pending reply.
        if (!isLogining)
        {
            isLogining = true;
            _login();
        }
    }

    public void uploadToken()
    {
        if (string.IsNullOrEmpty(this.token))
        {
            return;
        }
        if (SHConstant.invalidatedUID != rcvLogin.game.UID)
        {
            _uploadToken();
        }
    }

    public void uploadToken(string token)
    {
        // Stored even when no UID exists yet, so the upload after the next login sends it.
        this.token = token;
        if (SHConstant.invalidatedUID != rcvLogin.game.UID)
        {
            _uploadToken();
        }
    }

    public void showNotification()
    {
        if (!IsPlayingGame)
        {
            _showNotification();
        }
    }

    public void showNotification(string message)
    {
        // Always queued; while playing, it waits for a later showNotification call.
        notifications.Add(message);
        if (!IsPlayingGame)
        {
            _showNotification();
        }
    }

    public void SaveGame()
    {
        SHUserGame.serialize(this.rcvLogin.game);
        SHLabelDataSource.SendNotification("Game");
    }


    /// 插屏广告的回调方法
    void didDismissInterstitial(string arg)
    {
        this.chartboostShown = false;
        SHUtility.SetNGUIEventEnable(true, "NGUI");
    }

    void didShowInterstitial(string arg)
    {
        this.chartboostShown = true;
        // NGUI cameras tagged NGUI stop taking input while the interstitial is on screen, and
        // resume when it closes.
        SHUtility.SetNGUIEventEnable(false, "NGUI");
    }

    /// Tapjoy 鼓励广告
    void TapjoyRewardReceivedCallback(int rewards)
    {
        // Rewarded gems are added to the saved game and written at once.
        rcvLogin.game.Gems += (ulong)rewards;
        this.SaveGame();
    }


    private List<string> notifications = new List<string>();


    private string token;
    static SHDataShare m_instance;
    static GameObject m_gameObject;

    /// <summary>
    /// True from Login until loginDidFinish runs.
    /// </summary>
    private bool isLogining;
}
