using System.Collections.Generic;

/// <summary>
/// Settings the player makes while online, such as "do not ask again" boxes.
/// </summary>
public class LocalSetting
{
    private static Dictionary<string, int> onlineSettings = new Dictionary<string, int>();

    /// <summary>
    /// -1 when the key was never set.
    /// </summary>
    public static int GetOnlineSetting(string key)
    {
        int value;
        if (onlineSettings.TryGetValue(key, out value))
        {
            return value;
        }
        return -1;
    }

    public static void SetOnlineSetting(string key, int value)
    {
        onlineSettings[key] = value;
    }
}
