/*
 * A tabbed window that hosts several recharge and cost activity panels and switches between them.
 * Show binds child objects once, sets which tab buttons are visible from static data held by the
 * panel classes, stacks the visible tabs, picks the first as the default when no tab was
 * requested, opens that tab, then refreshes the red-dot markers. Every tab switch goes through
 * ShowByType. It sends a request for some tabs, moves a check marker under the chosen tab, hides
 * all panels and shows one. Static fields let other code ask for a tab or a red-dot refresh before
 * or while the window is open.
 */
using UnityEngine;
using Games.GlobeDefine;
using GameDefine;
using ProtoBuf;

public class UIRechargeActive : UIWindow
{
    /// <summary>
    /// Check marker that ShowByType re-parents under the selected tab.
    /// </summary>
    Transform tranCheck;

    /// <summary>
    /// Tab to open on the next Show. When it is NULL, SetBtnSHow fills it with the first visible
    /// tab. Hide clears it.
    /// </summary>
    public static UIRecAcitve_Type wantOpenUI = UIRecAcitve_Type.NULL;
    /// <summary>
    /// Tab requested while the window is already open. FixedUpdate applies it and resets it to
    /// NULL.
    /// </summary>
    public static UIRecAcitve_Type openGoUIType = UIRecAcitve_Type.NULL;

    /// <summary>
    /// Lets ShowByType skip reselecting the current tab. Hide resets it, so reopening the window
    /// sends the requests again.
    /// </summary>
    UIRecAcitve_Type curShowUIType = UIRecAcitve_Type.NULL;
    /// <summary>
    /// Guards InitComponent. It also keeps FixedUpdate from touching red-dot objects before they
    /// are bound.
    /// </summary>
    bool bInit = false;

    UIRecActives uiCR;
    UIRecARank uiRank;
    UIRevelry uiRev;
    UIOurTreasure uiOT;


    GameObject objRedCumu, objRedDayCumu, objRedDayCost, objRedTCost, objRedRecRank, objRedCostRank;
    GameObject objRedRevelry;
    GameObject objRedOurTreasure;

    GameObject Toggles;
    UIGrid togglesGrid;
    GameObject btnCumulativeR, btnDayCumulativeR, btnDayCost, btnTCost, btnRecRank, btnCostRank ;
    GameObject btnRevelry;
    GameObject btnOTreasure;


    /// <summary>
    /// Recomputes the static red-dot flags on each panel class. SetRedShow only reads them, so call
    /// this first.
    /// </summary>
    public static void CheckRed()
    {
        UIRecActives.CheckAllRed();
        UIRevelry.CheckRevelryRed();
        UIOurTreasure.CheckRed();
    }


    /// <summary>
    /// Drops cached activity messages. Tab visibility in SetBtnSHow depends on these being
    /// non-null, so the matching tabs hide on the next Show. The OurTreasure tab is not affected
    /// because it follows UIOurTreasure.IsActive().
    /// </summary>
    public static void ClearAllUIData()
    {
        UIRecActives.UIDayCost = null;
        UIRecActives.UIDayCumu = null;
        UIRecActives.UITotalCost = null;
        UIRecActives.UITotalCumu = null;
        UIRecARank.costRankMsg = null;
        UIRecARank.myCostRankRewardM = null;
        UIRecARank.rechargeRankMsg = null;
        UIRecARank.myRechargeRankR = null;
        UIRevelry.RevelryMsg = null;
    }
    /// <summary>
    /// Runs once per instance. Each named child must exist, since reading .gameObject or calling
    /// GetComponent on a null FindChild result throws.
    /// </summary>
    private void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        Toggles = transform.FindChild("Toggles").gameObject;
        togglesGrid = Toggles.transform.GetComponent<UIGrid>();
        tranCheck = Toggles.transform.FindChild("sprCheck");
        btnCumulativeR = Toggles.transform.FindChild("Toggle_TRecharge").gameObject;
        btnDayCumulativeR = Toggles.transform.FindChild("Toggle_DayRecharge").gameObject;
        btnDayCost = Toggles.transform.FindChild("Toggle_DayCost").gameObject;
        btnTCost = Toggles.transform.FindChild("Toggle_TCost").gameObject;
        btnRecRank = Toggles.transform.FindChild("Toggle_RRank").gameObject;
        btnCostRank = Toggles.transform.FindChild("Toggle_CRank").gameObject;
        btnRevelry = Toggles.transform.FindChild("Toggle_Revelry").gameObject;
        btnOTreasure = Toggles.transform.FindChild("Toggle_OurTreasure").gameObject;
        
        
        objRedCumu = btnCumulativeR.transform.FindChild("sprRedTip").gameObject;
        objRedDayCost = btnDayCost.transform.FindChild("sprRedTip").gameObject;
        objRedDayCumu = btnDayCumulativeR.transform.FindChild("sprRedTip").gameObject;
        objRedTCost = btnTCost.transform.FindChild("sprRedTip").gameObject;
        objRedRecRank = btnRecRank.transform.FindChild("sprRedTip").gameObject;
        objRedCostRank = btnCostRank.transform.FindChild("sprRedTip").gameObject;
        objRedRevelry= btnRevelry.transform.FindChild("sprRedTip").gameObject;
        objRedOurTreasure = btnOTreasure.transform.FindChild("sprRedTip").gameObject;

        uiCR = transform.FindChild("UIRecAcitves").GetComponent<UIRecActives>();
        uiRank = transform.FindChild("UIRecRank").GetComponent<UIRecARank>();
        uiRev = transform.FindChild("UIRevelry").GetComponent<UIRevelry>();
        uiOT = transform.FindChild("UIOurTreasure").GetComponent<UIOurTreasure>();
    }
    public override void Show()
    {
        InitComponent();

        // Must run before ShowByType, because it may replace a NULL wantOpenUI with the first
        // visible tab.
        SetBtnSHow();

        ShowByType(wantOpenUI);

        CheckRed();
        SetRedShow();

        base.Show();
    }

    void SetRedShow()
    {
        
        // Mirrors each panel's static red flag onto its tab's red-dot sprite.
        objRedDayCumu.SetActive(UIRecActives.bDayCumuRed);
        objRedCumu.SetActive(UIRecActives.bTCumuRed);
        objRedDayCost.SetActive(UIRecActives.bDayCostRed);
        objRedTCost.SetActive(UIRecActives.bTCostRed);
        objRedRecRank.SetActive(UIRecARank.haveRechargeRankRed );
        objRedCostRank.SetActive(UIRecARank.haveCostRankRed);
        objRedRevelry.SetActive(UIRevelry.HaveRevelryRedTip);
        objRedOurTreasure.SetActive(UIOurTreasure.HaveRedTip);
    }
    void SetBtnSHow()
    {
        // A tab is shown only when its activity message is cached.
        btnDayCumulativeR.SetActive(UIRecActives.UIDayCumu != null);
        btnCumulativeR.SetActive(UIRecActives.UITotalCumu != null);
        btnDayCost.SetActive(UIRecActives.UIDayCost != null);
        btnTCost.SetActive(UIRecActives.UITotalCost != null);
        btnRecRank.SetActive(UIRecARank.rechargeRankMsg != null);
        btnCostRank.SetActive(UIRecARank.costRankMsg != null);
        // Revelry also needs the server time to lie within nStartTime..nEndTime, both ends
        // inclusive.
        btnRevelry.SetActive(UIRevelry.RevelryMsg != null 
            && UnitySingleton<DataManager>.Instance.nEndTime >= Global.ServerTimeForSecond 
            && UnitySingleton<DataManager>.Instance.nStartTime <= Global.ServerTimeForSecond);
        btnOTreasure.SetActive(UIOurTreasure.IsActive());

        // i counts the tabs placed so far, and each visible tab sits 90 units below the previous
        // one. For example, with daily recharge hidden, total recharge goes to y=0 and daily cost
        // to y=-90. The order of these checks also sets which tab becomes the default.
        int i = 0;
        if (btnDayCumulativeR.activeSelf)
        {
            btnDayCumulativeR.transform.localPosition = new Vector3(0, -90 * i++, 0);
            if (wantOpenUI == UIRecAcitve_Type.NULL) wantOpenUI = UIRecAcitve_Type.DayCumulative;
        }
        if (btnCumulativeR.activeSelf)
        {
            btnCumulativeR.transform.localPosition = new Vector3(0, -90 * i++, 0);
            if (wantOpenUI == UIRecAcitve_Type.NULL) wantOpenUI = UIRecAcitve_Type.CumulativeRecharge;
        }
        if (btnDayCost.activeSelf)
        {
            btnDayCost.transform.localPosition = new Vector3(0, -90 * i++, 0);
            if (wantOpenUI == UIRecAcitve_Type.NULL) wantOpenUI = UIRecAcitve_Type.DayCost;
        }
        if (btnTCost.activeSelf)
        {
            btnTCost.transform.localPosition = new Vector3(0, -90 * i++, 0);
            if (wantOpenUI == UIRecAcitve_Type.NULL) wantOpenUI = UIRecAcitve_Type.TotalCost;
        }
        if (btnRecRank.activeSelf)
        {
            btnRecRank.transform.localPosition = new Vector3(0, -90 * i++, 0);
            if (wantOpenUI == UIRecAcitve_Type.NULL) wantOpenUI = UIRecAcitve_Type.RechargeRankA;
        }
        if (btnCostRank.activeSelf)
        {
            btnCostRank.transform.localPosition = new Vector3(0, -90 * i++, 0);
            if (wantOpenUI == UIRecAcitve_Type.NULL) wantOpenUI = UIRecAcitve_Type.CostRankActive;
        }
        if (btnRevelry.activeSelf)
        {
            btnRevelry.transform.localPosition = new Vector3(0, -90 * i++, 0);
            if (wantOpenUI == UIRecAcitve_Type.NULL) wantOpenUI = UIRecAcitve_Type.RevelryActive;
        }
        // OurTreasure gets no explicit position here. It can only become the default when every
        // earlier tab is hidden.
        if (btnOTreasure.activeSelf)
        {
            if (wantOpenUI == UIRecAcitve_Type.NULL) wantOpenUI = UIRecAcitve_Type.OurTreasure;
        }
        // Asks the NGUI grid to lay out its children again.
        togglesGrid.repositionNow = true;
    }
    void ShowByType(UIRecAcitve_Type type)
    { 
        // Reselecting the current tab sends nothing and leaves the panels as they are.
        if (curShowUIType == type)return;
        curShowUIType = type ;

        // A type without a case, NULL included, still becomes curShowUIType and re-applies the
        // marker offset, but it shows and hides nothing.
        switch (type)
        {
            case UIRecAcitve_Type.DayCost:
                // Daily tabs send nType 1 and the matching total tabs send nType 0, on the same
                // message type.
                var tDayCost = new MSGC2S_PRE_QUESTCUMUCOSTINFO();
                tDayCost.nType = 1;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(tDayCost));
                tranCheck.parent = btnDayCost.transform;
                // Hiding every panel before showing one leaves exactly one panel visible.
                CloseAllUI();
                uiCR.Show(curShowUIType);
                break;
            case UIRecAcitve_Type.DayCumulative:
                var tDayCR = new MSGC2S_PRE_QUESTCUMURECHARGEINFO();
                tDayCR.nType = 1;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(tDayCR));
                tranCheck.parent = btnDayCumulativeR.transform;
                CloseAllUI();
                uiCR.Show(curShowUIType);
                break;
            case UIRecAcitve_Type.CumulativeRecharge:
                var tRC = new MSGC2S_PRE_QUESTCUMURECHARGEINFO();
                tRC.nType = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(tRC));
                tranCheck.parent = btnCumulativeR.transform;
                CloseAllUI();
                uiCR.Show(curShowUIType);
                break;
            case UIRecAcitve_Type.TotalCost:
                var tC = new MSGC2S_PRE_QUESTCUMUCOSTINFO();
                tC.nType = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(tC));
                tranCheck.parent = btnTCost.transform;
                CloseAllUI();
                uiCR.Show(curShowUIType);
                break;
            // Rank, Revelry and OurTreasure tabs send no request here and show whatever data their
            // panel already holds.
            case UIRecAcitve_Type.RechargeRankA:
                tranCheck.parent = btnRecRank.transform;
                CloseAllUI();
                uiRank.Show(curShowUIType);
                break;
            case UIRecAcitve_Type.CostRankActive:
                tranCheck.parent = btnCostRank.transform;
                CloseAllUI();
                uiRank.Show(curShowUIType);
                break;
            case UIRecAcitve_Type.RevelryActive:
                tranCheck.parent = btnRevelry.transform;
                CloseAllUI();
                uiRev.Show(curShowUIType);
                break;

            case UIRecAcitve_Type.OurTreasure:
                tranCheck.parent = btnOTreasure.transform;
                CloseAllUI();
                uiOT.Show();
                break;
        }

        // Set after re-parenting, so the offset is relative to the newly selected tab.
        tranCheck.localPosition = new Vector3(-5, 0, 0);
    }
    void CloseAllUI()
    {
        uiCR.Hide();
        uiRank.Hide();
        uiRev.Hide();
        uiOT.Hide();
    }
    public override void Hide()
    {
        // Clearing both fields means the next Show chooses its tab again and re-runs ShowByType
        // even for the same tab.
        curShowUIType = UIRecAcitve_Type.NULL;
        wantOpenUI = UIRecAcitve_Type.NULL;
        
        base.Hide();
    }

    /// <summary>
    /// Maps a toggle's object name to its tab. Names not listed are ignored.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Toggle_DayRecharge":
                ShowByType(UIRecAcitve_Type.DayCumulative);
                break;
            case "Toggle_TRecharge":
                ShowByType(UIRecAcitve_Type.CumulativeRecharge);
                break;
            case "Toggle_DayCost":
                ShowByType(UIRecAcitve_Type.DayCost);
                break;
            case "Toggle_TCost":
                ShowByType(UIRecAcitve_Type.TotalCost);
                break;
            case "Toggle_RRank":
                ShowByType(UIRecAcitve_Type.RechargeRankA);
                break;
            case "Toggle_CRank":
                ShowByType(UIRecAcitve_Type.CostRankActive);
                break;
            case "Toggle_Revelry":
                ShowByType(UIRecAcitve_Type.RevelryActive);
                break;
            case "Toggle_OurTreasure":
                ShowByType(UIRecAcitve_Type.OurTreasure);
                break;
        }
    }

    void FixedUpdate()
    {
        // Switch first, then clear, so a request is applied once.
        if (openGoUIType != UIRecAcitve_Type.NULL)
        {
            ShowByType(openGoUIType);
            openGoUIType = UIRecAcitve_Type.NULL;
        }

        // A refresh asked for before InitComponent has run stays pending until the window is
        // initialised.
        if (bRefreshRed && bInit)
        {
            bRefreshRed = false;
            SetRedShow();
        }
    }
    /// <summary>
    /// Set by other code to ask for a red-dot refresh, which happens on the next FixedUpdate after
    /// init.
    /// </summary>
    public static bool bRefreshRed = false;

    /// <summary>
    /// A positive SpecialType is cast straight to a tab type. If the window already exists, the
    /// request goes to openGoUIType so FixedUpdate switches tabs. Otherwise it goes to wantOpenUI
    /// for the next Show. Zero or negative values change nothing.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        if (gwInfo.SpecialType > 0)
        {
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
            {
                UIRechargeActive.openGoUIType = (UIRecAcitve_Type)gwInfo.SpecialType;
            }
            else
            {
                UIRechargeActive.wantOpenUI = (UIRecAcitve_Type)gwInfo.SpecialType;
            }
        }
    }
}
