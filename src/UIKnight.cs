using UnityEngine;

/// <summary>
/// Knight-rank page of the attributes panel: the player's rank and, while the knight function
/// (function 33) is open, a red dot when the rank's reward waits.
/// </summary>
public class UIKnight : MonoBehaviour
{
    public static bool HaveRedTip = false;
    /// <summary>
    /// The knight-rank reward is waiting; set by the rest of the game (the host's `set` stands in for it).
    /// </summary>
    public static bool bCanGetReward = false;

    private UILabel labName;
    private bool bInit = false;

    public static void CheckRed()
    {
        HaveRedTip = bCanGetReward && UnitySingleton<DataManager>.Instance.FunctionCanUse(33, false);
    }

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
    }

    public void Show()
    {
        Init();
        labName.text = UnitySingleton<DataManager>.Instance.GetKnightName(UnitySingleton<PlayerManager>.Instance.MainPlayer.KnightID);
        gameObject.SetActive(true);
    }
}
