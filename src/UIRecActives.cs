using GameDefine;
using UnityEngine;

/// <summary>
/// Cumulative recharge and spending panel of the recharge-activity window (daily and total
/// recharge, daily and total spending). The replies stay in statics, so the window's tabs and red
/// dots work while the panel is closed.
/// </summary>
public class UIRecActives : MonoBehaviour
{
    public static MSGS2C_PRE_QUESTCUMURECHARGEINFO UIDayCumu;
    public static MSGS2C_PRE_QUESTCUMURECHARGEINFO UITotalCumu;
    public static MSGS2C_PRE_QUESTCUMUCOSTINFO UIDayCost;
    public static MSGS2C_PRE_QUESTCUMUCOSTINFO UITotalCost;

    /// <summary>
    /// A reward of that list can be claimed; CheckAllRed sets these from the replies.
    /// </summary>
    public static bool bDayCumuRed = false;
    public static bool bTCumuRed = false;
    public static bool bDayCostRed = false;
    public static bool bTCostRed = false;

    public static bool HaveRedTip = false;
    /// <summary>
    /// Some list of the recharge-activity window has data, so its button shows.
    /// </summary>
    public static bool HaveRecActive = false;
    /// <summary>
    /// Set with a new reply; the open panel redraws on its next FixedUpdate.
    /// </summary>
    public static bool bRefresh = false;

    private UIRecAcitve_Type curShowType = UIRecAcitve_Type.NULL;
    private UILabel labValue;
    private bool bInit = false;

    /// <summary>
    /// Recomputes the red dots and the window button from the replies (the network handler calls it,
    /// through UIRechargeActive.CheckRed, when a reply arrives).
    /// </summary>
    public static void CheckAllRed()
    {
        bDayCumuRed = UIDayCumu != null && UIDayCumu.canlist.Count > 0;
        bTCumuRed = UITotalCumu != null && UITotalCumu.canlist.Count > 0;
        bDayCostRed = UIDayCost != null && UIDayCost.canlist.Count > 0;
        bTCostRed = UITotalCost != null && UITotalCost.canlist.Count > 0;
        HaveRedTip = bDayCumuRed || bTCumuRed || bDayCostRed || bTCostRed;
        HaveRecActive = UIDayCumu != null || UITotalCumu != null || UIDayCost != null || UITotalCost != null
            || UIRecARank.rechargeRankMsg != null || UIRecARank.costRankMsg != null
            || UIRevelry.RevelryMsg != null || UIOurTreasure.IsActive();
    }

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labValue = transform.FindChild("Label_Value").GetComponent<UILabel>();
    }

    /// <summary>
    /// Shows one list: DayCumulative, CumulativeRecharge, DayCost or TotalCost.
    /// </summary>
    public void Show(UIRecAcitve_Type type)
    {
        Init();
        curShowType = type;
        SetUI();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The amount recharged or spent so far; 0 until the reply arrives.
    /// </summary>
    private void SetUI()
    {
        int value = 0;
        switch (curShowType)
        {
            case UIRecAcitve_Type.DayCumulative:
                value = UIDayCumu != null ? UIDayCumu.nValue : 0;
                break;
            case UIRecAcitve_Type.CumulativeRecharge:
                value = UITotalCumu != null ? UITotalCumu.nValue : 0;
                break;
            case UIRecAcitve_Type.DayCost:
                value = UIDayCost != null ? UIDayCost.nValue : 0;
                break;
            case UIRecAcitve_Type.TotalCost:
                value = UITotalCost != null ? UITotalCost.nValue : 0;
                break;
        }
        labValue.text = value.ToString();
    }

    private void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh = false;
            SetUI();
        }
    }
}
