using UnityEngine;
using LitJson;

/// <summary>
/// Saved as JSON in PlayerPrefs under the class name; deserialize gives a new object when nothing
/// was saved.
/// </summary>
public class SHSavedData<T> where T : new()
{
    public static void serialize(T data)
    {
        PlayerPrefs.SetString(typeof(T).Name, JsonMapper.ToJson(data));
        PlayerPrefs.Save();
    }

    public static void deserialize(out T data)
    {
        string json = PlayerPrefs.GetString(typeof(T).Name);
        data = string.IsNullOrEmpty(json) ? new T() : JsonMapper.ToObject<T>(json);
    }
}

public class SHUserGame : SHSavedData<SHUserGame>
{
    public ulong UID;
    public ulong Gems;
    public string Nick;
}

public class SHChartboostConfig : SHSavedData<SHChartboostConfig>
{
}

// Parts of the login reply that no line reads yet.
public class SHAppVersion
{
}

public class SHAD
{
}

public class SHStageInfo
{
}

public class SHTapjoyConfig
{
}

public class SHUserInfo
{
}
