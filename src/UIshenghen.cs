using System.Collections.Generic;

/// <summary>
/// Holy-mark window (UI_ID_NAME.UIShenghen). The rest of the game lists the marks that can be
/// raised (the host's `set` stands in for it); SetAllCheckRed turns that into the red dot.
/// </summary>
public class UIshenghen : UIWindow
{
    public static bool HaveRedTip = false;
    public static List<int> canUpList = new List<int>();

    public static void SetAllCheckRed()
    {
        HaveRedTip = canUpList.Count > 0;
    }
}
