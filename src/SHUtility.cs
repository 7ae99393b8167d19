using UnityEngine;
using System.Collections;

public class SHUtility
{
    /// <summary>
    /// HD assets are for screens larger than the design size.
    /// </summary>
    public static bool isHdSupported()
    {
        return Screen.width > SHConstant.designWidth || Screen.height > SHConstant.designHeight;
    }

    public static void AutoLoadInterstitial()
    {
        if (!SHDataShare.Instance.chartboostShown)
        {
            DDSpread.showInterstitial("Default");
        }
    }

    /// <summary>
    /// Reports to the leaderboard only when signed in; a reported score is kept under
    /// kReportedScore.
    /// </summary>
    public static void SubmitGameCenter(int score)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }

        Social.ReportScore(score, SHConstant.idleaderboard, (bool success) => {
            if (success)
            {
                PlayerPrefs.SetInt(SHConstant.kReportedScore, score);
                PlayerPrefs.Save();
            }
        });
    }

    public static void SetNGUIEventEnable(bool enable, string tag)
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
        {
            UICamera uiCamera = go.GetComponent<UICamera>();
            if (uiCamera != null)
            {
                uiCamera.enabled = enable;
            }
        }
    }
}
