using System.Collections.Generic;

/// <summary>
/// Holy-relic window (UI_ID_NAME.UIShengWu). The rest of the game lists the relics that can be
/// raised (the host's `set` stands in for it).
/// </summary>
public class UIShengwu : UIWindow
{
    public static List<int> canUpList = new List<int>();

    public static bool HaveRedTip()
    {
        return canUpList.Count > 0;
    }
}
