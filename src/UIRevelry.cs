using GameDefine;
using UnityEngine;

/// <summary>
/// Celebration panel of the recharge-activity window. The reply stays in a static, so the tab and
/// red dot work while the panel is closed.
/// </summary>
public class UIRevelry : MonoBehaviour
{
    public static MSGS2C_PRE_QUESTREVELRYINFO RevelryMsg;
    public static bool HaveRevelryRedTip = false;
    /// <summary>
    /// Set with a new reply; the open panel redraws on its next FixedUpdate.
    /// </summary>
    public static bool bRefresh = false;

    private UILabel labValue;
    private bool bInit = false;

    /// <summary>
    /// A reward waits while the celebration runs (server time within DataManager's start and end
    /// times, both inclusive) and the reply lists a claimable reward.
    /// </summary>
    public static void CheckRevelryRed()
    {
        HaveRevelryRedTip = RevelryMsg != null
            && RevelryMsg.canlist.Count > 0
            && UnitySingleton<DataManager>.Instance.nStartTime <= Global.ServerTimeForSecond
            && UnitySingleton<DataManager>.Instance.nEndTime >= Global.ServerTimeForSecond;
    }

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labValue = transform.FindChild("Label_Value").GetComponent<UILabel>();
    }

    /// <summary>
    /// type is always RevelryActive: the panel has one page.
    /// </summary>
    public void Show(UIRecAcitve_Type type)
    {
        Init();
        SetUI();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void SetUI()
    {
        labValue.text = RevelryMsg != null ? RevelryMsg.nValue.ToString() : "0";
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
