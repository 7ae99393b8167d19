// Stand-in for the maker's native plugin (DD*): device facts come from this machine; the share
// sheet, message box and ads, which need a phone and an ad network, print what they would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;

public class DDAplication
{
    public static string getAppVersion()
    {
        return typeof(DDAplication).Assembly.GetName().Version.ToString();
    }

    public static string getLanguageCode()
    {
        return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }

    public static string getCountryCode()
    {
        return RegionInfo.CurrentRegion.TwoLetterISORegionName;
    }

    public static string getDeviceID()
    {
        return File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
    }

    public static string getDeviceName()
    {
        return Environment.MachineName;
    }

    public static string getDeviceMac()
    {
        NetworkInterface first = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault();
        return (first != null) ? first.GetPhysicalAddress().ToString() : string.Empty;
    }

    public static void showMessageBox(string title, string message)
    {
        Debug.Log("Message box: " + title + ": " + message);
    }
}

public class DDShare
{
    public static bool IsSupportNativeShare()
    {
        return true;
    }

    public static void ShowNativeShareUI(string text, string imagePath)
    {
        Debug.Log("Share sheet: " + text + "\nShare image: " + imagePath);
    }
}

public class DDSpread
{
    public static event didShowInterstitial didShowInterstitialEvent;
    public static event didDismissInterstitial didDismissInterstitialEvent;

    // There is no ad to watch, so the interstitial closes as soon as it shows.
    public static void showInterstitial(string location)
    {
        Debug.Log("Interstitial shown: " + location);
        if (didShowInterstitialEvent != null)
        {
            didShowInterstitialEvent(location);
        }
        Debug.Log("Interstitial closed: " + location);
        if (didDismissInterstitialEvent != null)
        {
            didDismissInterstitialEvent(location);
        }
    }
}

public class DDAD
{
    public static event TapjoyRewardReceived tapjoyEvent;

    /// <summary>
    /// The entry through which the ad network reports a Tapjoy reward.
    /// </summary>
    public static void onTapjoyReward(int rewards)
    {
        if (tapjoyEvent != null)
        {
            tapjoyEvent(rewards);
        }
    }
}

public class DDIAPItem
{
}
