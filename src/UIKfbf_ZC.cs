/*
 * Runs the ranked-match tab of a cross-server battle window. It shows the player's rank band,
 * remaining attempts and a progress slider, and it lets the player start or cancel matching or buy
 * attempts by sending network messages. Other code raises the public static flags refresh,
 * RefreshTip, bUpdataMatchState and bUpdataMatchInfo, and FixedUpdate handles each one once by
 * re-reading the shared MyKFBattleFieldInfo state. While matching, FixedUpdate swaps a placeholder
 * opponent portrait every 0.3 s and counts down from 30 s, cancelling the match when the count
 * reaches zero. Init binds the child widgets lazily and must run before any widget is touched.
 */
using UnityEngine;

public class UIKfbf_ZC : MonoBehaviour
{
    /// <summary>
    /// Local online-setting key. A negative stored value keeps the purchase confirmation dialog,
    /// and ticking that dialog's check box stores 1 so that later purchases skip it.
    /// </summary>
    private const string Key_buy = "Kfzc_buy";
    private bool bInit = false;
    private UISprite elderIcon;
    private UISlider rankSlider;
    private UILabel rankLv;
    private UILabel rankSliderNum;
    private UILabel labHasNum;
    private GameObject btnAddNum;
    /// <summary>
    /// Seconds until the next placeholder portrait swap while matching. It is reset to 0.3 after
    /// each swap and when matching starts.
    /// </summary>
    private float useTime = 0.3f;
    /// <summary>
    /// Occupation id passed to the placeholder portrait. It cycles 1, 2, 3 and then wraps back to
    /// 1.
    /// </summary>
    private int randomNum = 1;
    private GameObject rankList;
    private GameObject btnKSPP;
    private UILabel labKSPP;
    private GameObject btnQXPP;
    private GameObject kSPPRedTip;
    private GameObject ZCMBRedTip;

    /// <summary>
    /// Static so it can be raised without a reference to this instance. The next FixedUpdate
    /// redraws the rank info and clears it.
    /// </summary>
    public static bool refresh = false;
    /// <summary>
    /// Result of CheckRedTip, read by UIKfzcSystem to light this tab's button dot.
    /// </summary>
    public static bool bHaveTip = false;
    private KFSeasonList CurrSeasonInfo;
    KfScoreDan rankInfo;
    /// <summary>
    /// Price of one bought attempt, cached in Show. ByCount puts it in the dialog text, and
    /// _ByCount compares it against each currency.
    /// </summary>
    private int OneCost;
    /// <summary>
    /// Asks FixedUpdate for a red-dot refresh only, without the rank redraw that refresh triggers.
    /// </summary>
    public static bool RefreshTip = false;
    /// <summary>
    /// Binds widgets once, guarded by bInit. Every later access assumes these lookups found their
    /// child, so the paths must match the prefab hierarchy.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        elderIcon = transform.FindChild("ElderIcon").GetComponent<UISprite>();
        rankSlider = transform.FindChild("Slider").GetComponent<UISlider>();
        rankLv = rankSlider.transform.FindChild("Reduced_lab").GetComponent<UILabel>();
        rankSliderNum = rankSlider.transform.FindChild("Reduced_value").GetComponent<UILabel>();
        labHasNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        btnAddNum = transform.FindChild("BtnList/btnAddNum").gameObject;
        rankList = transform.FindChild("RankList").gameObject;
        btnKSPP = transform.FindChild("BtnList/btnKSPP").gameObject;
        btnQXPP = transform.FindChild("BtnList/btnQXPP").gameObject;
        labKSPP = btnQXPP.transform.FindChild("Lab1").GetComponent<UILabel>();
        kSPPRedTip = btnKSPP.transform.FindChild("RedTip").gameObject;
        ZCMBRedTip = transform.FindChild("BtnList/btnZCMB/RedTip").gameObject;

        InitMatch();
    }
    /// <summary>
    /// Static so the parent window can run it before this tab is ever shown. bHaveTip is set when
    /// activity 58 is in state 4 and attempts remain; otherwise the quest panel's own check
    /// decides. A missing main player leaves it false.
    /// </summary>
    public static void CheckRedTip()
    {
        bHaveTip = false;

        Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (mainPlayer == null)
        {
            return;
        }
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(58) == 4)
        {//乱斗战场	58	
            if (mainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.shenyuCiSuVar) > 0)
            {
                bHaveTip = true;
                return;
            }
        }

        UIKfZcQuest.CheckRedTip();
        if (UIKfZcQuest.bRedTip)
        {
            bHaveTip = true;
            return;
        }
    }

    /// <summary>
    /// If the current season has no config entry, this returns before SetActive(true), so a hidden
    /// tab stays hidden.
    /// </summary>
    public void Show()
    {
        Init();

        CurrSeasonInfo = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if (CurrSeasonInfo == null)
        {
            return;
        }
        ElderInfo elderInfo = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)CurrSeasonInfo.elderID);
        if (elderInfo == null)
        {
            elderIcon.spriteName = string.Empty;
        }
        else
        {
            elderIcon.spriteName = elderInfo.BIconName;
        }
        ShowRankInfo();
        // ByCount and _ByCount both read OneCost, so it must be cached here before the buy button
        // can be used.
        OneCost = UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.BuyCost;
        UpDataMatch();
        gameObject.SetActive(true);
    }
    private void UpDataMatch()
    {
        // State 1 means matching is in progress; any other value restores the idle layout, hides
        // the match panel and stops its countdown and placeholder cycle.
        if (MyKFBattleFieldInfo.CurrRankMatchState == 1)
        {//匹配中
            ShowMatch();
        }
        else
        {
            rankList.SetActive(true);
            btnKSPP.SetActive(true);
            btnQXPP.SetActive(false);
            uiKfbfMatch.SetActive(false);
            bTimeGo1 = false;
            bMatch = false;
        }
    }
    /// <summary>
    /// Repeats CheckRedTip's tests on the two button dots. It then raises
    /// UIKfzcSystem.bRefurbishRedTip so the parent window re-checks its tab dots on its next
    /// FixedUpdate.
    /// </summary>
    private void UpdateRedTip()
    {
        kSPPRedTip.SetActive(UnitySingleton<ActiveManager>.Instance.GetActiveState(58) == 4 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.shenyuCiSuVar) > 0);
        UIKfZcQuest.CheckRedTip();
        ZCMBRedTip.SetActive(UIKfZcQuest.bRedTip);
        UIKfzcSystem.bRefurbishRedTip = true;
    }
    private void ShowRankInfo()
    {
        int resLeft = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.shenyuCiSuVar);
        labHasNum.text = resLeft.ToString();

        UpdateRedTip();

        int buyNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.goumaiCiSuVar);
        // The add button disappears once purchases already made reach MaxBuyCount.
        btnAddNum.SetActive(buyNum < UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.MaxBuyCount);

        rankInfo = UnitySingleton<DataManager>.Instance.GetKfScoreDanInfo(MyKFBattleFieldInfo.CurrKFIntegral);
        KfScoreDan rankNextInfo = UnitySingleton<DataManager>.Instance.GetKfScoreNextDanInfo(MyKFBattleFieldInfo.CurrKFIntegral);
        if (rankInfo == null)
        {
            rankLv.text = string.Empty;
            rankSliderNum.text = string.Empty;
            rankSlider.value = 0;
        }
        else
        {
            rankLv.text = UnitySingleton<DataManager>.Instance.GetString(rankInfo.Desc);
            rankSliderNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532056), MyKFBattleFieldInfo.CurrKFIntegral);
            // A score at or below the band minimum shows an empty slider rather than a negative
            // fraction.
            if (MyKFBattleFieldInfo.CurrKFIntegral - rankInfo.MinScore <= 0)
            {
                rankSlider.value = 0;
            }
            else
            {
                // When the next band is the same band, progress is measured against this band's
                // MaxScore; otherwise it is measured against the next band's MinScore. Example:
                // MinScore 1000, next MinScore 1500 and score 1200 give 200 / 500 = 0.4.
                rankSlider.value = rankInfo.ID == rankNextInfo.ID ? (float)(MyKFBattleFieldInfo.CurrKFIntegral - rankInfo.MinScore) / (rankInfo.MaxScore - rankInfo.MinScore) : (float)(MyKFBattleFieldInfo.CurrKFIntegral - rankInfo.MinScore) / (rankNextInfo.MinScore - rankInfo.MinScore);
            }
        }
  
    }
    /// <summary>
    /// Sends a match request only after these checks: the activity must be in state 4 and attempts
    /// must remain. A non-zero teamLeaderID first raises a confirmation dialog, whose answer
    /// arrives in OnMessageEvent.
    /// </summary>
    private void WantFight()
    {
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(58) != 4)
        {//乱斗战场	58	
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100476));
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.shenyuCiSuVar) <= 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532035));//挑战次数已用完
            return;
        }

        if (UnitySingleton<TeamManager>.Instance.teamLeaderID != 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, UnitySingleton<DataManager>.Instance.GetString(532073), MessageDisposType.KfzcPPhaveteam, this.OnMessageEvent);
            return;
        }
        // The matching layout is not shown here. ShowMatch runs only through UpDataMatch when
        // CurrRankMatchState is 1.
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MSERVERARENA_MATCH()));
    }
    /// <summary>
    /// Shows a confirmation with the price and the purchases left, unless Key_buy says to skip it.
    /// Purchases left is MaxBuyCount minus purchases made, for example 5 - 2 = 3.
    /// </summary>
    private void ByCount()
    {
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(58) != 4)
        {//乱斗战场	58	
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532074));
            return;
        }
        if (LocalSetting.GetOnlineSetting(Key_buy) < 0)
        {
            //{0}钻石购买1次挑战次数，确定购买吗？（剩余购买次数：{1}）
            int resLeft = UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.MaxBuyCount - UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.KfBattleFieldConfig.kfBattleFMiscInfo.goumaiCiSuVar);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(532036), OneCost, resLeft), MessageDisposType.KfzcBuyCount, this.OnMessageEvent);
        }
        else
        {
            _ByCount();
        }
    }
    /// <summary>
    /// The purchase is sent if either currency alone covers OneCost; the two are not added
    /// together. Otherwise the shortage tip is shown.
    /// </summary>
    private void _ByCount()
    {
        if (GameCurrency.Coupons >= OneCost || GameCurrency.Gem >= OneCost)
        {
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MSERVERARENA_BUYCOUNT()));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(52), 0);
        }
    }
    /// <summary>
    /// Shared callback for both dialogs this tab raises. Cancel or close on either dialog does
    /// nothing.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.KfzcBuyCount:
                if (Event == EBtnType.OK)
                {
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_buy, 1);
                    }
                    _ByCount();
                }
                break;
            case MessageDisposType.KfzcPPhaveteam:
                if (Event == EBtnType.OK)
                {
                    // The leave-team message is sent before the match request, in that order on
                    // the same connection.
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_LEAVETEAM()));
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MSERVERARENA_MATCH()));
                }
                break;
        }
    }
    /// <summary>
    /// Polls the static flags once per fixed step. Each handler clears its flag before acting, so
    /// one request is handled once. Init is called because a flag can be raised before the tab was
    /// ever shown.
    /// </summary>
    void FixedUpdate()
    {
        if (RefreshTip)
        {
            RefreshTip = false;
            Init();
            UpdateRedTip();
        }
        if (refresh)
        {
            refresh = false;
            Init();
            ShowRankInfo();
        }
        // bMatch is static, so the running placeholder cycle is shared by every instance of this
        // component.
        if (bMatch)
        {
            Init();
            // With a 0.02 s fixed step, about 15 steps drain the 0.3 s and trigger one swap.
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.01f)
            {
                useTime = 0.3f;
                if (randomNum >= 4)
                {
                    randomNum = 1;
                }
                ShowPlayerJia((byte)randomNum);
                randomNum++;
            }
        }
        if (bUpdataMatchState)
        {
            bUpdataMatchState = false;
            Init();
            UpDataMatch();
        }
        if (bUpdataMatchInfo)
        {
            bUpdataMatchInfo = false;
            Init();
            ShowPlayer2Info();
        }
        // The countdown drops by one per second of fixed time and refreshes the label. At zero it
        // clears the label and cancels matching through the same path as the cancel button.
        if (bTimeGo1)
        {
            useTime1 -= Time.fixedDeltaTime;
            if (useTime1 <= 0.01f)
            {
                CountDownTime1--;
                useTime1 = 1f;
                labKSPP.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532057), CountDownTime1);
                if (CountDownTime1 <= 0)
                {
                    labKSPP.text = string.Empty;
                    _OnClick("btnQXPP");
                    bTimeGo1 = false;
                }
            }
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Dispatches on the clicked object's name. The ranking, add-attempt and cancel buttons each
    /// call SendCancelMatch first, so the player leaves the queue before any of those actions.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "btnHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(504098, 100242);
                break;
            case "btnZCMB":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKfZcQuest);
                break;
            case "btnBFPH":
                MyKFBattleFieldInfo.SendCancelMatch();
                // UIKfzcSystem._SetUIData reads wanShowUI to pick the tab the next time that
                // window is shown.
                UIKfzcSystem.wanShowUI = UIKFZC_TYPE.TYPE_ZC;
                UIManager.SetUIReOpenData(UI_ID_NAME.UIKFBattleField, UI_ID_NAME.UIRank);
                UnitySingleton<UIManager>.Instance.OpenRank(ERANKLIST.RANK_USER_PVP);
                Hide();
                break;
            case "btnKSPP":
                WantFight();
                break;
            case "btnAddNum":
                MyKFBattleFieldInfo.SendCancelMatch();
                ByCount();
                break;
            case "btnQXPP":
                MyKFBattleFieldInfo.SendCancelMatch();
                break;
            // Only raises a flag. UIKfzcSystem switches to the MB tab on its next FixedUpdate.
            case "ElderIcon":
                UIKfzcSystem.bOpenUI = true;
                break;
        }
    }

    /// <summary>
    /// Root of the matching overlay. player1 holds the local player, player2 the found opponent,
    /// and playerJia the cycling placeholder that ShowPlayer2Info hides when an opponent arrives.
    /// </summary>
    GameObject uiKfbfMatch;

    GameObject player1;
    GameObject player2;
    GameObject playerJia;
    UITexture texture1;
    UITexture texture2;
    UITexture textureJia;
    UILabel labOther1;
    UILabel labName1;
    UILabel labName2;
    UILabel labLv1;
    UILabel labLv2;
    UISprite iconLv1;
    UISprite iconLv2;
    UILabel labSeverName1;
    UILabel labSeverName2;
    /// <summary>
    /// Last opponent record copied from MyKFBattleFieldInfo.CurrMatchInfo.
    /// </summary>
    MSGS2C_MSERVERARENA_MATCHRESULT curInfo;
    /// <summary>
    /// Called only from Init, so these bindings share its run-once guard.
    /// </summary>
    void InitMatch()
    {
        uiKfbfMatch = transform.FindChild("UIKfbfMatch").gameObject;
        player1 = uiKfbfMatch.transform.FindChild("player1").gameObject;
        player2 = uiKfbfMatch.transform.FindChild("player2").gameObject;
        playerJia = uiKfbfMatch.transform.FindChild("playerJia").gameObject;
        texture1 = player1.transform.FindChild("Texture").GetComponent<UITexture>();
        texture2 = player2.transform.FindChild("Texture").GetComponent<UITexture>();
        textureJia = playerJia.transform.FindChild("Texture").GetComponent<UITexture>();
        labOther1 = player1.transform.FindChild("Lab_Other").GetComponent<UILabel>();
        labName1 = player1.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labName2 = player2.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labLv1 = player1.transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        labLv2 = player2.transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        iconLv1 = player1.transform.FindChild("Icon_Lv").GetComponent<UISprite>();
        iconLv2 = player2.transform.FindChild("Icon_Lv").GetComponent<UISprite>();
        labSeverName1 = player1.transform.FindChild("Lab_SeverName").GetComponent<UILabel>();
        labSeverName2 = player2.transform.FindChild("Lab_SeverName").GetComponent<UILabel>();
    }

    static bool bMatch = false;
    public static bool bUpdataMatchState;
    public static bool bUpdataMatchInfo;
    /// <summary>
    /// Seconds left before matching is cancelled automatically. ShowMatch starts it at 30.
    /// </summary>
    int CountDownTime1 = 0;
    bool bTimeGo1 = false;
    /// <summary>
    /// Time left in the current countdown second.
    /// </summary>
    float useTime1 = 1f;
    /// <summary>
    /// Switches to the matching layout, starts the 30 s countdown and the placeholder cycle, and
    /// fills the local player's card.
    /// </summary>
    void ShowMatch()
    {
        rankList.SetActive(false);
        uiKfbfMatch.SetActive(true);
        btnKSPP.SetActive(false);
        btnQXPP.SetActive(true);
        CountDownTime1 = 30;
        labKSPP.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532057), CountDownTime1);
        useTime1 = 1f;
        bTimeGo1 = true;

        // The opponent card stays hidden until ShowPlayer2Info fills it.
        player2.SetActive(false);

        player1.SetActive(true);
        StartCoroutine(AssetBundleManager.loader.LoadTexture(Occupation.GetOccTexture(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation), SetTexture1));
        Helper.ShowSupremeLvIcon(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel,labLv1,iconLv1,new Vector3(-165f, -206f, 0), new Vector3(-125, -206, 0),string.Empty);

        // Win rate is wins over total matches. Zero matches gives 0 instead of dividing by zero,
        // and 10 wins of 20 shows 50%.
        float rankRate = MyKFBattleFieldInfo.CurrRankAllNum <= 0 ? 0 : (float)MyKFBattleFieldInfo.CurrRankWinNum / MyKFBattleFieldInfo.CurrRankAllNum;
        labOther1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532038), MyKFBattleFieldInfo.CurrRankAllNum, Helper.DoubleToInt(rankRate * 100) + "%", MyKFBattleFieldInfo.CurrRankWinLSNum);
        labName1.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;

        labSeverName1.text = LoginInfo.CurChoseServerName;

        useTime = 0.3f;
        randomNum = 1;

        bMatch = true;
    }

    /// <summary>
    /// Stops the placeholder cycle first. The opponent card is shown only when match info with a
    /// non-empty role name exists; otherwise the cards are left as they are.
    /// </summary>
    void ShowPlayer2Info()
    {
        bMatch = false;
        curInfo = MyKFBattleFieldInfo.CurrMatchInfo;
        if (curInfo == null)
        {
            return;
        }
        if (string.IsNullOrEmpty(curInfo.rolename))
        {
            return;
        }
        StartCoroutine(AssetBundleManager.loader.LoadTexture(Occupation.GetOccTexture(curInfo.occ), SetTexture2));
        Helper.ShowSupremeLvIcon(curInfo.level, labLv2, iconLv2, new Vector3(95f, -206f, 0), new Vector3(135, -206, 0),string.Empty);
        labName2.text = curInfo.rolename;
        labSeverName2.text = curInfo.servername;

        playerJia.SetActive(false);
        player2.SetActive(true);
    }
    /// <summary>
    /// Starts an asynchronous portrait load and shows the placeholder at a fixed position. Its
    /// texture changes when SetTextureJia runs.
    /// </summary>
    void ShowPlayerJia(byte occ)
    {
        StartCoroutine(AssetBundleManager.loader.LoadTexture(Occupation.GetOccTexture(occ), SetTextureJia));
        playerJia.transform.localPosition = new Vector3(428f, 56f, 0);
        playerJia.SetActive(true);
    }
    /// <summary>
    /// Callback given to LoadTexture in ShowMatch. It writes the loaded texture to the local
    /// player's card.
    /// </summary>
    public void SetTexture1(AssetBundleLoadAssetOperation request)
    {
        Texture icon = request.GetAsset<Texture>();
        texture1.mainTexture = icon;
    }
    /// <summary>
    /// Callback given to LoadTexture in ShowPlayer2Info, for the opponent's card.
    /// </summary>
    public void SetTexture2(AssetBundleLoadAssetOperation request)
    {
        Texture icon = request.GetAsset<Texture>();
        texture2.mainTexture = icon;
    }
    public void SetTextureJia(AssetBundleLoadAssetOperation request)
    {
        Texture icon = request.GetAsset<Texture>();
        textureJia.mainTexture = icon;
    }
}
