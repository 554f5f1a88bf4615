using System.Collections.Generic;

/// <summary>
/// Holy-relic window (UI_ID_NAME.UIShengWu). The network handler lists the relics that can be
/// raised.
/// </summary>
public class UIShengwu : UIWindow
{
    public static List<int> canUpList = new List<int>();

    public static bool HaveRedTip()
    {
        return canUpList.Count > 0;
    }
}
