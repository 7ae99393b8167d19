// Stand-in for NGUI, the interface library: widgets keep their values, and the host's taps reach
// objects through UICamera. Only the members that the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIImageButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIAtlas : MonoBehaviour
{
    public UIAtlas replacement;
}

public class UIFont : MonoBehaviour
{
    public UIFont replacement;
}

public class UISlider : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// Host-side: a tap on target, delivered as NGUI does through the UICamera above it; lost while
    /// that UICamera is off.
    /// </summary>
    public static bool Tap(GameObject target)
    {
        UICamera camera = null;
        for (Transform t = target.transform; t != null && camera == null; t = t.parent)
        {
            camera = t.GetComponent<UICamera>();
        }
        if (camera == null || !camera.enabled || !target.activeInHierarchy)
        {
            return false;
        }
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        target.SendMessage("OnClick");
        return true;
    }
}

/// <summary>
/// Reads 'key = value' lines from Resources/English.txt.
/// </summary>
public class Localization
{
    private static Localization mInstance;
    private readonly Dictionary<string, string> values = new Dictionary<string, string>();

    private Localization()
    {
        TextAsset asset = Resources.Load("English", typeof(TextAsset)) as TextAsset;
        foreach (string line in (asset != null) ? asset.text.Split('\n') : new string[0])
        {
            int split = line.IndexOf('=');
            if (split > 0)
            {
                this.values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
        }
    }

    public static Localization instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Localization();
            }
            return mInstance;
        }
    }

    public string Get(string key)
    {
        string value;
        return this.values.TryGetValue(key, out value) ? value : key;
    }
}
