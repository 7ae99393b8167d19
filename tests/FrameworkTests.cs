using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void GUIInitLoadsHdAssetsOnlyForScreensLargerThanTheDesign()
    {
        foreach ((int width, string mode) in new[] { (1136, "HD"), (960, "SD") })
        {
            Screen.SetResolution(width, 640, true);
            GameObject root = new GameObject("UI Root (2D)");
            root.SetActive(false);
            GUIInit init = root.AddComponent<GUIInit>();
            init.atlasGUIRef = root.AddComponent<UIAtlas>();
            init.fontB1Ref = root.AddComponent<UIFont>();
            init.fontB2Ref = root.AddComponent<UIFont>();
            init.fontGRef = root.AddComponent<UIFont>();

            root.SetActive(true);

            Assert.Equal("GUI_" + mode, init.atlasGUIRef.replacement.name);
            Assert.Equal("Font_B1_" + mode, init.fontB1Ref.replacement.name);
            Assert.Equal("Font_B2_" + mode, init.fontB2Ref.replacement.name);
            Assert.Equal("Font_G_" + mode, init.fontGRef.replacement.name);
            Object.Destroy(root);
        }
        Screen.SetResolution(960, 640, true);
    }

    [Fact]
    public void SubmitGameCenterReportsOnlyWhenSignedIn()
    {
        Social.Active = new Local();
        PlayerPrefs.SetInt(SHConstant.kReportedScore, 0);

        SHUtility.SubmitGameCenter(7);
        Assert.Equal(0, PlayerPrefs.GetInt(SHConstant.kReportedScore));

        Social.localUser.Authenticate(null);
        SHUtility.SubmitGameCenter(7);
        Assert.Equal(7, PlayerPrefs.GetInt(SHConstant.kReportedScore));
        Assert.Contains(SHConstant.idleaderboard + ": 7", Setup.Printed(Social.ShowLeaderboardUI));
    }

    [Fact]
    public void TapjoyRewardAddsToGemsAndIsSaved()
    {
        ulong gems = SHDataShare.Instance.rcvLogin.game.Gems;

        DDAD.onTapjoyReward(5);

        SHUserGame saved;
        SHUserGame.deserialize(out saved);
        Assert.Equal(gems + 5, saved.Gems);
        Assert.Equal(gems + 5, SHDataShare.Instance.rcvLogin.game.Gems);
    }

    [Fact]
    public void NotificationsWaitForTheEndOfPlayAndShowOnce()
    {
        SHDataShare share = SHDataShare.Instance;
        share.IsPlayingGame = true;
        Assert.Equal("", Setup.Printed(() => share.showNotification("Life is full")));

        share.IsPlayingGame = false;
        Assert.Contains("Message box: Notification: Life is full", Setup.Printed(share.showNotification));
        Assert.Equal("", Setup.Printed(share.showNotification));
    }

    [Fact]
    public void InterstitialTurnsTapsOffWhileShownAndAsksForNoSecond()
    {
        GameObject nguiCamera = new GameObject("Camera");
        nguiCamera.tag = "NGUI";
        UICamera uiCamera = nguiCamera.AddComponent<UICamera>();
        SHDataShare share = SHDataShare.Instance;
        int shown = 0;
        bool enabledWhileShown = true;
        didShowInterstitial probe = (string arg) =>
        {
            shown++;
            enabledWhileShown = uiCamera.enabled;
            SHUtility.AutoLoadInterstitial();
        };
        DDSpread.didShowInterstitialEvent += probe;

        SHUtility.AutoLoadInterstitial();

        DDSpread.didShowInterstitialEvent -= probe;
        Object.Destroy(nguiCamera);
        Assert.Equal(1, shown);
        Assert.False(enabledWhileShown);
        Assert.True(uiCamera.enabled);
        Assert.False(share.chartboostShown);
    }

    [Fact]
    public void SampleInfoDrawsItsTextAndOpensItsLinkOncePerClick()
    {
        GameObject info = new GameObject("Sample Info");
        info.AddComponent<SampleInfo>();
        Time.Advance(Time.deltaTime);
        Assert.Contains(GUILayout.drawn, text => text.StartsWith("iTween can spin"));

        GUILayout.Click("http://itween.pixelplacement.com");
        Assert.Contains("Open URL: http://itween.pixelplacement.com", Setup.Printed(() => Time.Advance(Time.deltaTime)));
        Assert.Equal("", Setup.Printed(() => Time.Advance(Time.deltaTime)));
        Object.Destroy(info);
    }
}
