using System;
using UnityEngine;

/// <summary>
/// Formatting and widget helpers shared by the windows.
/// </summary>
public class Helper : MySingleton<Helper>
{
    /// <summary>
    /// Levels above this cap are "supreme" levels: the supreme icon plus the level over the cap.
    /// </summary>
    public const uint SupremeLvCap = 370;

    // Server ids of the fight properties that the role bars show.
    private const uint PROP_HP = 1;
    private const uint PROP_MAXHP = 2;
    private const uint PROP_MP = 3;
    private const uint PROP_MAXMP = 4;
    private const uint PROP_EXP = 5;
    private const uint PROP_MAXEXP = 6;

    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static int DoubleToInt(double v)
    {
        return (int)Math.Round(v, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Numbers from 100000 up are shown in units of ten thousand: 123456 -> "12W".
    /// </summary>
    public static string GetNumShowString(ulong n)
    {
        if (n >= 100000)
        {
            return (n / 10000) + "W";
        }
        return n.ToString();
    }

    public static DateTime GetServerUTCTime()
    {
        return GetUTCTime(Global.ServerTimeForSecond);
    }

    public static DateTime GetUTCTime(uint seconds)
    {
        return UnixEpoch.AddSeconds(seconds);
    }

    /// <summary>
    /// Zero-padded: IntToString(3, 2) -> "03".
    /// </summary>
    public static string IntToString(int value, int digits)
    {
        return value.ToString().PadLeft(digits, '0');
    }

    /// <summary>
    /// NGUI colour markup: SetColor("10", "ff0000") -> "[ff0000]10[-]".
    /// </summary>
    public static string SetColor(string text, string color)
    {
        return "[" + color + "]" + text + "[-]";
    }

    public static void SetGoodQualityName(UISprite spr, int quality)
    {
        spr.spriteName = "GoodQuality" + quality;
        spr.enabled = true;
    }

    public static void SetSkillQualityName(UISprite spr, int quality)
    {
        spr.spriteName = "SkillQuality" + quality;
        spr.enabled = true;
    }

    /// <summary>
    /// Fills the role labels under root: Label_Name, Label_Lv and, when bPower is set, Label_FightPower.
    /// </summary>
    public static void SetProp(Transform root, Player p, bool bPower)
    {
        SetLabel(root, "Label_Name", p.DisName);
        SetLabel(root, "Label_Lv", p.byLevel.ToString());
        if (bPower)
        {
            SetLabel(root, "Label_FightPower", p.PowerValue.ToString());
        }
    }

    private static void SetLabel(Transform root, string path, string text)
    {
        root.FindChild(path).GetComponent<UILabel>().text = text;
    }

    /// <summary>
    /// HP, EXP and MP bars: each slider shows current / max and its label "current/max".
    /// </summary>
    public static void SetPropBar(Player p, UISlider hp, UISlider exp, UISlider mp, UILabel hpLab, UILabel mpLab, UILabel expLab)
    {
        SetBar(hp, hpLab, p.GetPlayerFightProperty(PROP_HP), p.GetPlayerFightProperty(PROP_MAXHP));
        SetBar(mp, mpLab, p.GetPlayerFightProperty(PROP_MP), p.GetPlayerFightProperty(PROP_MAXMP));
        SetBar(exp, expLab, p.GetPlayerFightProperty(PROP_EXP), p.GetPlayerFightProperty(PROP_MAXEXP));
    }

    private static void SetBar(UISlider slider, UILabel lab, long cur, long max)
    {
        slider.value = max > 0 ? (float)cur / max : 0f;
        lab.text = cur + "/" + max;
    }

    /// <summary>
    /// Up to the cap the label shows prefix + level at labPos. Above it the supreme icon stands at
    /// labPos and the label shows the level over the cap at iconPos, right of the icon.
    /// </summary>
    public static void ShowSupremeLvIcon(uint level, UILabel lab, UISprite icon, Vector3 labPos, Vector3 iconPos, string prefix)
    {
        if (level <= SupremeLvCap)
        {
            icon.gameObject.SetActive(false);
            lab.text = prefix + level;
            lab.transform.localPosition = labPos;
        }
        else
        {
            icon.gameObject.SetActive(true);
            icon.transform.localPosition = labPos;
            lab.text = SupremeLvNum(level).ToString();
            lab.transform.localPosition = iconPos;
        }
    }

    /// <summary>
    /// Like ShowSupremeLvIcon, but the label keeps its place and a supreme icon goes just left of it.
    /// </summary>
    public static void ShowSupremeLvIconPos(uint level, UILabel lab, UISprite icon, string prefix)
    {
        if (level <= SupremeLvCap)
        {
            icon.gameObject.SetActive(false);
            lab.text = prefix + level;
        }
        else
        {
            lab.text = SupremeLvNum(level).ToString();
            Vector3 pos = lab.transform.localPosition;
            icon.gameObject.SetActive(true);
            icon.transform.localPosition = new Vector3(pos.x - lab.printedSize.x / 2 - icon.width / 2, pos.y, pos.z);
        }
    }

    /// <summary>
    /// The level shown beside the supreme icon: the level over the cap (the level itself up to it).
    /// </summary>
    public static int SupremeLvNum(uint level)
    {
        return (int)(level > SupremeLvCap ? level - SupremeLvCap : level);
    }

    /// <summary>
    /// "mm:ss", or "hh:mm:ss" from one hour up.
    /// </summary>
    public static string TimeToString(int seconds)
    {
        if (seconds >= 3600)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// The component of type T on go, added when it has none.
    /// </summary>
    public static T TryGetComponent<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    /// <summary>
    /// A remaining time with days: "2d 05:07" (mode 1, to the minute) or "2d 05:07:09" (mode 2).
    /// Under a day only the clock part is shown.
    /// </summary>
    public string SetDayTimeShow(uint seconds, int mode)
    {
        uint days = seconds / 86400;
        string clock = SetLastTimeShow((int)(seconds % 86400), mode);
        return days > 0 ? days + "d " + clock : clock;
    }

    public string SetLastTimeShow(float seconds)
    {
        return SetLastTimeShow((int)Math.Ceiling(seconds), 2);
    }

    /// <summary>
    /// A remaining time as a clock: "hh:mm" (mode 1) or "hh:mm:ss" (mode 2). Negative times show 0.
    /// </summary>
    public string SetLastTimeShow(int seconds, int mode)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        if (mode == 1)
        {
            return string.Format("{0:D2}:{1:D2}", seconds / 3600, seconds % 3600 / 60);
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }
}
