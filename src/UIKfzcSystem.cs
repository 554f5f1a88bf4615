/*
 * Hosts the cross-server battle window with four tab panels (ZC, JL, MB, MRT). It shows one panel
 * at a time, moves the selection marker under that panel's button, and fills the top-three podium
 * inside the ZC panel. Child panels signal back through static flags: bRefurbishRedTip recomputes
 * the tab dots and bOpenUI switches to MB, and FixedUpdate consumes both. wanShowUI picks the tab
 * for the next Show and is cleared after use and on Hide. Every button click and every Hide
 * cancels matching first.
 */
using UnityEngine;

public class UIKfzcSystem : UIWindow
{
    /// <summary>
    /// Top-three slots indexed by rank minus one.
    /// </summary>
    private Item_ZcPodium[] Podium = new Item_ZcPodium[3];
    public static UIKFZC_TYPE wanShowUI = UIKFZC_TYPE.NULL;
    /// <summary>
    /// Tab now shown. ShowByType does nothing when asked for this same tab.
    /// </summary>
    public UIKFZC_TYPE curShowUIType = UIKFZC_TYPE.NULL;

    private bool bInit = false;
    private Transform objCheck;
    private Transform obTogZC;
    private Transform obTogJL;
    private Transform obTogMB;
    private Transform obTogMRT;
    private UIKfbf_ZC uiKfzc_ZC;
    private GameObject objKf_ZCRedTip;
    private UIKfbf_JL uiKfzc_JL;
    private GameObject objKf_JLRedTip;
    private UIKfbf_MB uiKfzc_MB;
    private UIKfbf_MRT uiKfzc_MRT;
    private GameObject objKf_MRTRedTip;
    public static bool bRefurbishRedTip = false;
    /// <summary>
    /// Runs once. InitUI and CheckBtnRedTip both call it, so the fields are bound whichever of them
    /// runs first.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objCheck = transform.FindChild("Check");
        obTogZC = transform.FindChild("Panel_btn/btn_ZC");
        obTogJL = transform.FindChild("Panel_btn/btn_JL");
        obTogMB = transform.FindChild("Panel_btn/btn_MB");
        obTogMRT = transform.FindChild("Panel_btn/btn_MRT");
        uiKfzc_ZC = transform.FindChild("UIKfbf_ZC").GetComponent<UIKfbf_ZC>();
        uiKfzc_JL = transform.FindChild("UIKfbf_JL").GetComponent<UIKfbf_JL>();
        uiKfzc_MB = transform.FindChild("UIKfbf_MB").GetComponent<UIKfbf_MB>();
        uiKfzc_MRT = transform.FindChild("UIKfbf_MRT").GetComponent<UIKfbf_MRT>();

        // Podium slots are ordered by rank: first place sits in the middle item (Podium2), second
        // on the left (Podium1), third on the right.
        Podium[0] = uiKfzc_ZC.transform.FindChild("RankList/Item_ZcPodium2").GetComponent<Item_ZcPodium>();
        Podium[1] = uiKfzc_ZC.transform.FindChild("RankList/Item_ZcPodium1").GetComponent<Item_ZcPodium>();
        Podium[2] = uiKfzc_ZC.transform.FindChild("RankList/Item_ZcPodium3").GetComponent<Item_ZcPodium>();

        objKf_ZCRedTip = transform.FindChild("Panel_btn/btn_ZC/RedTip").gameObject;
        objKf_JLRedTip = transform.FindChild("Panel_btn/btn_JL/RedTip").gameObject;
        objKf_MRTRedTip = transform.FindChild("Panel_btn/btn_MRT/RedTip").gameObject;
    }
    public static bool bOpenUI = false;
    /// <summary>
    /// Each child's static CheckRedTip runs before its bHaveTip is read, so each dot reflects
    /// current data. The MB button has no dot here.
    /// </summary>
    private void CheckBtnRedTip()
    {
        Init();

        UIKfbf_ZC.CheckRedTip();
        objKf_ZCRedTip.SetActive(UIKfbf_ZC.bHaveTip);

        UIKfbf_JL.CheckRedTip();
        objKf_JLRedTip.SetActive(UIKfbf_JL.bHaveTip);

        UIKfbf_MRT.CheckRedTip();
        objKf_MRTRedTip.SetActive(UIKfbf_MRT.bHaveTip);
    }
    public override void InitUI()
    {
        Init();
        base.InitUI();
    }
    /// <summary>
    /// curShowUIType is reset first so that _SetUIData always switches and reshows a panel, even
    /// when the same tab was open last time.
    /// </summary>
    public override void Show()
    {
        base.Show();
        curShowUIType = UIKFZC_TYPE.NULL;
        _SetUIData();
        CheckBtnRedTip();
       _ShowTopThreeInfo();

        SendMsg();
    }
    public override void Hide()
    {
        wanShowUI = UIKFZC_TYPE.NULL;
        MyKFBattleFieldInfo.SendCancelMatch();
        base.Hide();
    }
    void SendMsg()
    {
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MSERVERARENA_HONORREWARD_LIST()));
    }
    /// <summary>
    /// Ranks 1 to 3 map to Podium[0] to Podium[2]. A null record shows that slot as empty.
    /// </summary>
    private void _ShowTopThreeInfo()
    {
        for (int i = 1; i < 4; i++)
        {
            byte[] res = MyKFBattleFieldInfo.GetTopThreeInfo(i);
            if (res != null)
            {
                Podium[i - 1].Show(res, MyKFBattleFieldInfo.GetTopThreeDan(i));
            }
            else
            {
                Podium[i - 1].ShowNoOne();
            }
        }
    }
    /// <summary>
    /// Falls back to ZC when no tab was requested, then clears the request so it applies to one
    /// Show only.
    /// </summary>
    void _SetUIData()
    {
        if (wanShowUI == UIKFZC_TYPE.NULL)
        {
            ShowByType(UIKFZC_TYPE.TYPE_ZC);
        }
        else
        {
            ShowByType(wanShowUI);
        }
        wanShowUI = UIKFZC_TYPE.NULL;
    }

    /// <summary>
    /// Hides the other panels, moves the marker, then shows the chosen panel. MRT is opened through
    /// ShowBtn rather than Show.
    /// </summary>
    private void ShowByType(UIKFZC_TYPE type)
    {
        if (curShowUIType == type) { return; }
        curShowUIType = type;
        CloseTypeUI();
        SetCheckPos(curShowUIType);
        switch (curShowUIType)
        {
            case UIKFZC_TYPE.TYPE_ZC:
                uiKfzc_ZC.Show();
                break;
            case UIKFZC_TYPE.TYPE_JL:
                uiKfzc_JL.Show();
                break;
            case UIKFZC_TYPE.TYPE_MB:
                uiKfzc_MB.Show();
                break;
            case UIKFZC_TYPE.TYPE_MRT:
                uiKfzc_MRT.ShowBtn();
                break;
            default:

                break;
        }
    }
    /// <summary>
    /// Hides the three panels other than curShowUIType, so ShowByType must set that field before
    /// calling this. NULL hides nothing.
    /// </summary>
    private void CloseTypeUI()
    {
        switch (curShowUIType)
        {
            case UIKFZC_TYPE.TYPE_ZC:
                uiKfzc_JL.Hide();
                uiKfzc_MB.Hide();
                uiKfzc_MRT.Hide();
                break;
            case UIKFZC_TYPE.TYPE_JL:
                uiKfzc_ZC.Hide();
                uiKfzc_MB.Hide();
                uiKfzc_MRT.Hide();
                break;
            case UIKFZC_TYPE.TYPE_MB:
                uiKfzc_ZC.Hide();
                uiKfzc_JL.Hide();
                uiKfzc_MRT.Hide();
                break;
            case UIKFZC_TYPE.TYPE_MRT:
                uiKfzc_ZC.Hide();
                uiKfzc_JL.Hide();
                uiKfzc_MB.Hide();
                break;
            default:

                break;
        }
    }
    /// <summary>
    /// Reparenting and zeroing localPosition centre the marker on the chosen button. An unmatched
    /// type keeps the current parent but still re-centres.
    /// </summary>
    private void SetCheckPos(UIKFZC_TYPE cType)
    {
        switch (cType)
        {
            case UIKFZC_TYPE.TYPE_ZC:
                objCheck.parent = obTogZC;
                break;
            case UIKFZC_TYPE.TYPE_JL:
                objCheck.parent = obTogJL;
                break;
            case UIKFZC_TYPE.TYPE_MB:
                objCheck.parent = obTogMB;
                break;
            case UIKFZC_TYPE.TYPE_MRT:
                objCheck.parent = obTogMRT;
                break;
            default:
                break;
        }
        objCheck.localPosition = Vector3.zero;
    }
    void FixedUpdate()
    {
        if (bRefurbishRedTip)
        {
            bRefurbishRedTip = false;
            CheckBtnRedTip();
        }
        if (bOpenUI)
        {
            bOpenUI = false;
            ShowByType(UIKFZC_TYPE.TYPE_MB);
        }
    }
    /// <summary>
    /// Matching is cancelled before every button, including a click on the tab already shown.
    /// </summary>
    public void _OnClick(string name)
    {
        MyKFBattleFieldInfo.SendCancelMatch();
        switch (name)
        {
            case "btn_ZC":
                ShowByType(UIKFZC_TYPE.TYPE_ZC);
                break;
            case "btn_JL":
                ShowByType(UIKFZC_TYPE.TYPE_JL);
                break;
            case "btn_MB":
                ShowByType(UIKFZC_TYPE.TYPE_MB);
                break;
            case "btn_MRT":
                ShowByType(UIKFZC_TYPE.TYPE_MRT);
                break;
            case "btn_Close":
                Hide();
                break;
        }
    }
}
