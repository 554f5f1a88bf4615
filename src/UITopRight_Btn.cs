/*
 * Drives the top-right button area of the HUD. It switches between a function bar and a room bar
 * according to the current scene, lays the function buttons out on an 8-column grid, and runs the
 * blood-room, SCSW and KFQY room controls. Init resolves every child object once, and must run
 * through InitUI before Show or ShowServerTypeUI. After that, Show rebuilds the layout and sets
 * static refresh flags. FixedUpdate polls those flags, together with other public static flags
 * that outside code sets, and applies each request once. The same tick keeps a one-second timer
 * for the room exit countdown, the new-player gift label and the KFQY clocks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameEvent;
using System.Linq;
using Protocol;

/// <summary>
/// A single component owns both bars. Much of its state is static, so visual flags such as the
/// special-effect switches persist when the object is hidden and shown again.
/// </summary>
public class UITopRight_Btn : MonoBehaviour
{
    /// <summary>
    /// Column count of the button grid. GetFBtnPosition wraps to a new row every BtnMaxNum slots,
    /// and the special buttons start at slot BtnMaxNum, the first cell of the second row.
    /// </summary>
    const int BtnMaxNum = 8;
    /// <summary>
    /// LocalSetting keys that remember a checked "don't ask again" box. OnClick reads them and
    /// shows the confirmation only while the stored value is negative.
    /// </summary>
    const string Key_BloodRoomGG = "Key_BloodGG";
    const string Key_BloodRoomCB = "Key_BloodCB";
    /// <summary>
    /// Collapse state of the Btn_All panel: 1 after TopRightBtnScale(true) has shrunk it to zero
    /// scale, 0 after it has been expanded back to full size.
    /// </summary>
    int cur_state = 0;
    /// <summary>
    /// Passed to TopRightBtnScale by ShowServerTypeUI and tested by RBtnListMoveEnd; it starts
    /// true.
    /// </summary>
    bool bShowRBtnlist = true;

    bool bInit = false;
    GameObject functionList = null;
    GameObject roomList = null;
    GameObject arenaBtn = null;

    GameObject btnLeaveRoomScene = null;
    GameObject btnRoomHelp = null;
    public UIQABtn qaBtn = null;

    // Copy room
    GameObject Btn_RoomBlessing = null;
    GameObject Btn_RoomPower = null;
    GameObject Btn_RoomGuWu = null;

    GameObject BloodBtnList = null;
    UIGrid BloodBtnGrid = null;
    GameObject Btn_GoldGun = null;
    UILabel labGoldGunNum = null;
    GameObject Btn_StartBlood = null;
    GameObject Btn_SurplusGun = null;
    UILabel labSurplusGunNum = null;
    GameObject Btn_CallBoss = null;
    GameObject ObjBloodRecord = null;
    UILabel lab_BloodRecordbtn = null;
    UILabel lab_BloodRecord = null;

    // Scene room
    GameObject ScswBtnList = null;
    /// <summary>
    /// Last bar type applied by ShowFunctionBtn. Btn_None requests fall back to it, and SetRoomTime
    /// only updates the countdown while it is Btn_Room.
    /// </summary>
    TopRightBtnType curType = TopRightBtnType.Btn_Function;
    UILabel labRoomTime = null;
    UISprite labRoomTimeBg = null;

    /// <summary>
    /// Reset to 0 by Show.
    /// </summary>
    int curRoomState = 0;

    /// <summary>
    /// Public static flags that outside code sets; this class only reads bHaveNPGift, which gates
    /// the new-player gift countdown in FixedUpdate.
    /// </summary>
    public static bool bHaveNPGift = false;
    public static bool bHaveBEGift = false;
    public static bool bHaveOccStep = false;

    UILabel Lab_CountDown;
    GameObject effect;

    GameObject NPGRed;
    GameObject RedWelfare;
    GameObject RedRank;
    GameObject RedFirstRecharge;
    GameObject RedCumuRecharge;
    GameObject RedRecharge;
    GameObject RedLottery;
    GameObject RedBGift;
    GameObject RedQCT;
    GameObject RedTradeB;
    GameObject RedRecActive;
    GameObject RedAll;

    GameObject btnFirstRecharge;
    GameObject btnRecharge;
    GameObject btnSpecialCZ;
    GameObject btnRecActive;
    GameObject btnCumuRecharge;
    GameObject btnBeginActive;
    GameObject btnSeckilling;
    GameObject btnDirectPurchase;
    GameObject btnKFActive;
    GameObject btnKFActive_room;
    GameObject btnIosCZ;
    GameObject btnMoneyPurchase;

    GameObject baseBtn;
    GameObject allBtn;
    TweenPosition tp_btn_all;
    TweenScale ts_btn_all;
    TweenRotation tr_scale_btn;
    TweenScale ts_copyroom_btn;
    TweenScale ts_function_btn;
    /// <summary>
    /// Number of slots at the start of the first row that are taken by the fixed and charge
    /// buttons. SetAllBtnPos sets it, and GetFBtnPosition shifts every list button past these
    /// slots.
    /// </summary>
    int DefaultPos = 0;
    /// <summary>
    /// Request flag. FixedUpdate clears it and then calls UpdateRedTip once, so several requests
    /// made within one tick produce a single refresh.
    /// </summary>
    public static bool up_red_tip = false;
    // Kuafu qiyu
    GameObject KFQYRoomBtnList = null;
    UILabel KFQY_TimeLabel = null;

    int cur_state_room = 0;
    /// <summary>
    /// Per-NPC controls for the three SCSW buttons, indexed 0..2 for NPC ids 1..3. Init fills all
    /// four arrays in the same loop.
    /// </summary>
    GameObject[] ScswBtn = new GameObject[3];
    GameObject[] ScswDie = new GameObject[3];
    ParticleSystem[] ScswShan = new ParticleSystem[3];
    UISlider[] ScswSli = new UISlider[3];
    /// <summary>
    /// Script infos for blood-room indexes 1 (gold gun), 2 (start), 3 (surplus) and 4 (call boss).
    /// SetBloodRoomBtn reloads them on map 10002, and null means that control is hidden or its
    /// click does nothing.
    /// </summary>
    BloodBtnScriptInfo BloodGGInfo;
    BloodBtnScriptInfo BloodBBInfo;
    BloodBtnScriptInfo BloodSGInfo;
    BloodBtnScriptInfo BloodCBInfo;
    /// <summary>
    /// One-shot request flags set by outside code and consumed by FixedUpdate. UpdateScSwBtnIndex
    /// holds an NPC id from 1 to 3, with 0 meaning no request.
    /// </summary>
    public static bool bDropDes = false;
    public static int UpdateScSwBtnIndex = 0;
    public static bool InitScSwBtnIndex = false;
    /// <summary>
    /// Seconds left before the room is left automatically. It only counts down while
    /// bStartCountDown is true.
    /// </summary>
    private static int _ExitCountdown = 0;
    public static bool bStartCountDown = false;

    // 活动亮团标志
    static bool showFRSE = true;   // 首充活动
    static bool showKFKHSE = true;
    static bool showSSE = true;    // 限时抢购
    static bool showKFA = true;
    /// <summary>
    /// Request flag that FixedUpdate turns into showKFA = true and an active KF effect.
    /// </summary>
    public static bool bShowKFA = false;
    public static bool refreshRecActiveShow = false;
    public static bool up_occ_step = false;
    GameObject objFirstRechargeSpecialEffect;
    GameObject objKaiFuKuangHuangSpecialEffect;
    GameObject objSeckillingSpecialEffect;
    GameObject objKFActiveEffect;
    GameObject btnAwakeOcc;
    GameObject btnLuckyDial;
    public static bool up_LuckyDial = false;
    public static bool up_Seckilling = false;
    /// <summary>
    /// While true, FixedUpdate counts kfqyLifeTime down once per second and writes it to
    /// KFQY_TimeLabel.
    /// </summary>
    bool showKFQYTime = false;
    int kfqyLifeTime = 0;
    /// <summary>
    /// Layout order of the function buttons. SetFBtnPos adds each button once, matched by name, and
    /// SortFBtn assigns grid slots in this order.
    /// </summary>
    List<GameObject> fBtnList = new List<GameObject>();
    // 首次参与对跨服襄阳城 key：报名信息ID  value：报名天数
    Dictionary<int, int> TargetValue = new Dictionary<int, int>();
    // key：报名信息ID value：StrId = 奖励目标ID
    List<int> StrId = new List<int>();
    // key：报名信息ID value：类型ID
    List<int> TypeId = new List<int>();

    /// <summary>
    /// Lazy one-time setup that resolves every child by its hierarchy path and finishes with
    /// SetAllBtnPos. Each path must match the prefab, because FindChild returns null for a missing
    /// child and the following .gameObject or GetComponent access then throws.
    /// </summary>
    private void Init()
    {
        if (!bInit)
        {
            bInit = true;

            functionList = transform.FindChild("FunctionBtnList").gameObject;
            roomList = transform.FindChild("RoomBtnList").gameObject;

            baseBtn = transform.FindChild("FunctionBtnList/Btn_Base").gameObject;
            allBtn = transform.FindChild("FunctionBtnList/Btn_All").gameObject;
            tp_btn_all = Helper.TryGetComponent<TweenPosition>(allBtn);
            ts_btn_all = Helper.TryGetComponent<TweenScale>(allBtn);
            ts_copyroom_btn = Helper.TryGetComponent<TweenScale>(roomList);
            ts_function_btn = Helper.TryGetComponent<TweenScale>(functionList);

            Btn_RoomBlessing = roomList.transform.FindChild("Btn_RoomBlessing").gameObject;
            Btn_RoomPower = roomList.transform.FindChild("Btn_RoomPower").gameObject;
            Btn_RoomGuWu = roomList.transform.FindChild("Btn_RoomGuWu").gameObject;

            btnLeaveRoomScene = roomList.transform.FindChild("Btn_leave").gameObject;

            // Blood Room
            BloodBtnList = roomList.transform.FindChild("BloodRoomBtn").gameObject;
            BloodBtnGrid = BloodBtnList.GetComponent<UIGrid>();
            Btn_GoldGun = BloodBtnList.transform.FindChild("Btn_GoldGun").gameObject;
            labGoldGunNum = Btn_GoldGun.transform.FindChild("Label").GetComponent<UILabel>();
            Btn_StartBlood = BloodBtnList.transform.FindChild("Btn_StartBlood").gameObject;
            Btn_SurplusGun = BloodBtnList.transform.FindChild("Btn_SurplusGun").gameObject;
            labSurplusGunNum = Btn_SurplusGun.transform.FindChild("Label").GetComponent<UILabel>();
            Btn_CallBoss = BloodBtnList.transform.FindChild("Btn_CallBoss").gameObject;
            ObjBloodRecord = roomList.transform.FindChild("ObjBloodRecord").gameObject;
            btnRoomHelp = roomList.transform.FindChild("BtnRoomHelp").gameObject;
            lab_BloodRecordbtn = BloodBtnList.transform.FindChild("Btn_BloodRecord/Lab").GetComponent<UILabel>();
            lab_BloodRecord = ObjBloodRecord.transform.FindChild("Panel/LabPro").GetComponent<UILabel>();

            arenaBtn = transform.FindChild("RoomBtnList/Btn_LeaveArena").gameObject;
            qaBtn = transform.FindChild("UIQA").GetComponent<UIQABtn>();
            tr_scale_btn = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Scale").GetComponent<TweenRotation>();
            labRoomTime = transform.FindChild("RoomBtnList/Time").GetComponent<UILabel>();
            labRoomTimeBg = labRoomTime.transform.Find("bg").GetComponent<UISprite>();
            // 红色提示
            RedCumuRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_CumuRecharge/Icon_red").gameObject;
            RedFirstRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_FirstRecharge/Icon_red").gameObject;
            RedRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Recharge/Icon_red").gameObject;
            RedWelfare = transform.FindChild("FunctionBtnList/Btn_All/Btn_Welfare/Icon_red").gameObject;
            RedTradeB = transform.FindChild("FunctionBtnList/Btn_All/Btn_TradeBattleCity/Icon_red").gameObject;
            RedLottery = transform.FindChild("FunctionBtnList/Btn_All/Btn_Lottery/Icon_red").gameObject;
            RedQCT = transform.FindChild("FunctionBtnList/Btn_All/Btn_QCT/Icon_red").gameObject;
            RedBGift = transform.FindChild("FunctionBtnList/Btn_Base/Btn_BeginActive/Icon_red").gameObject;
            RedRank = transform.FindChild("FunctionBtnList/Btn_All/Btn_Rank/Icon_red").gameObject;
            Lab_CountDown = transform.FindChild("FunctionBtnList/Btn_All/Btn_NewPlayerGift/Lab_CountDown").GetComponent<UILabel>();
            effect = transform.FindChild("FunctionBtnList/Btn_All/Btn_NewPlayerGift/effect").gameObject;
            NPGRed = transform.FindChild("FunctionBtnList/Btn_All/Btn_NewPlayerGift/Icon_red").gameObject;
            // 各种不能常驻的按钮
            btnFirstRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_FirstRecharge").gameObject;
            btnRecActive = transform.FindChild("FunctionBtnList/Btn_Base/Btn_RecActive").gameObject;
            btnRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Recharge").gameObject;
            btnSpecialCZ = transform.FindChild("FunctionBtnList/Btn_Base/Btn_IosRecharge").gameObject;
            btnCumuRecharge = transform.FindChild("FunctionBtnList/Btn_Base/Btn_CumuRecharge").gameObject;
            btnBeginActive = transform.FindChild("FunctionBtnList/Btn_Base/Btn_BeginActive").gameObject;
            btnDirectPurchase = transform.FindChild("FunctionBtnList/Btn_All/Btn_DirectPurchase").gameObject;
            btnAwakeOcc = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Awake").gameObject;
            btnLuckyDial = transform.FindChild("FunctionBtnList/Btn_Base/Btn_LuckyDial").gameObject;
            btnSeckilling = transform.FindChild("FunctionBtnList/Btn_Base/Btn_Seckilling").gameObject;
            btnKFActive = transform.FindChild("FunctionBtnList/Btn_All/Btn_KFActive").gameObject;
            btnMoneyPurchase = transform.FindChild("FunctionBtnList/Btn_All/Btn_MoneyPurchase").gameObject;
            RedAll = transform.FindChild("FunctionBtnList/Btn_Base/Icon_red").gameObject;
            RedRecActive = btnRecActive.transform.FindChild("Icon_red").gameObject;
            objFirstRechargeSpecialEffect = btnFirstRecharge.transform.FindChild("effect_xuanzhuan").gameObject;
            objKaiFuKuangHuangSpecialEffect = btnBeginActive.transform.FindChild("effect_xuanzhuan").gameObject;
            objSeckillingSpecialEffect = btnSeckilling.transform.FindChild("effect_xuanzhuan").gameObject;
            btnKFActive_room = roomList.transform.FindChild("Btn_KFActive").gameObject;
            objKFActiveEffect = btnKFActive.transform.FindChild("effect_xuanzhuan").gameObject;

            ScswBtnList = roomList.transform.FindChild("SCSWRoomBtn").gameObject;
            // The SCSW children are named Btn_SC_Sz_1 to Btn_SC_Sz_3, so array index i maps to NPC
            // id i + 1.
            for (int i = 0; i < 3; ++i)
            {
                ScswBtn[i] = ScswBtnList.transform.FindChild("Btn_SC_Sz_" + (i + 1).ToString()).gameObject;
                ScswDie[i] = ScswBtnList.transform.FindChild("Btn_SC_Sz_" + (i + 1).ToString() + "/die").gameObject;
                ScswShan[i] = ScswBtnList.transform.FindChild("Btn_SC_Sz_" + (i + 1).ToString() + "/shan").GetComponent<ParticleSystem>();
                ScswSli[i] = ScswBtnList.transform.FindChild("Btn_SC_Sz_" + (i + 1).ToString() + "/Slider").GetComponent<UISlider>();
            }
            btnIosCZ = transform.FindChild("FunctionBtnList/Btn_Base/Btn_IosCZ").gameObject;

            // KFQY
            KFQYRoomBtnList = roomList.transform.Find("KFQYRoomBtn").gameObject;
            KFQY_TimeLabel = KFQYRoomBtnList.transform.Find("UIKFQY_Time/lab").GetComponent<UILabel>();

            // Gives the grid its first layout and fills fBtnList in its fixed order.
            SetAllBtnPos();
        }
    }

    /// <summary>
    /// Decides which charge-related buttons show and packs them along the first row, then registers
    /// the list buttons in their fixed order.
    /// </summary>
    void SetAllBtnPos()
    {
        // Slots 0 and 1 of the first row are never assigned here and count as taken. Each optional
        // button below takes the next slot at x = -80 * DefaultPos and then advances the counter.
        DefaultPos = 2;
        int curPos = 0;
        // 首充/常充
        btnRecharge.SetActive(false);
        btnCumuRecharge.SetActive(false);
        btnFirstRecharge.SetActive(false);
        // Function ids are checked with the flag false, and the result only decides visibility.
        // Placement happens further down, once the slot is known.
        btnIosCZ.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(103, false) || UnitySingleton<DataManager>.Instance.FunctionCanUse(91, false));
        // Only one charge button is shown, chosen in priority order: first recharge while
        // UIFirstRecharge.State is not 2, then cumulative recharge while its end day is positive,
        // then plain recharge. Any of the three takes one slot.
        if (DataManager.AppConfig.FunctionCanUse(4) 
            && UIFirstRecharge.State != 2)
        {
            ++DefaultPos;
            btnFirstRecharge.SetActive(true);
        }
        else if (DataManager.AppConfig.FunctionCanUse(23) 
            && UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay > 0)
        {
            ++DefaultPos;
            btnCumuRecharge.SetActive(true);
        }
        else if (DataManager.AppConfig.FunctionCanUse(2))
        {
            ++DefaultPos;
            btnRecharge.SetActive(true);
        }
        bool bBeginBtn = CheckHaveBeginActive();
        // The begin-active button is positioned before it is enabled. Example: with the
        // first-recharge button shown, DefaultPos is 3, so this button lands at x = -240 and
        // DefaultPos becomes 4.
        if (bBeginBtn)
        {
            btnBeginActive.transform.localPosition = new Vector3(-80 * DefaultPos, 0);
            ++DefaultPos;
        }
        btnBeginActive.SetActive(bBeginBtn);

        btnSpecialCZ.SetActive(DataManager.GetShowSpecialRecBtn());
        if(btnSpecialCZ.activeSelf)
        {
            btnSpecialCZ.transform.localPosition = new Vector3(-80 * DefaultPos, 0);
            ++DefaultPos;
        }

        if (btnIosCZ.activeSelf)
        {
            btnIosCZ.transform.localPosition = new Vector3(-80 * DefaultPos, 0);
            ++DefaultPos;
        }

        // curPos increases once per call, and fBtnList grows by one on the first pass, so each
        // button is appended in this order. Later passes only change visibility, because
        // SetFBtnPos finds the name already listed.
        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_Auction").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(40, false), curPos++);
        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_QCT").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(42, false), curPos++);

        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_MyBoss").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(37, false), curPos++);
        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_Welfare").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(32, false), curPos++);
        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_Lottery").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(11, false), curPos++);
        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_TradeBattleCity").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(53, false), curPos++);
        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_Rank").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(45, false), curPos++);
        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_CloudBuy").gameObject, UnitySingleton<DataManager>.Instance.cloudBuyServerInfo != null && UnitySingleton<DataManager>.Instance.cloudBuyServerInfo.activeEndTime > Global.ServerTimeForSecond, curPos++);
        SetFBtnPos(transform.FindChild("FunctionBtnList/Btn_All/Btn_DianZan").gameObject, DataManager.AppConfig.FunctionCanUse(35), curPos++);
        SetFBtnPos(btnDirectPurchase, UnitySingleton<DataManager>.Instance.NeedShowZGInfo, curPos++);
        // Chooses the sprite for the like button by the localization code, with "8" selecting one
        // sprite and any other value the other.
        transform.FindChild("FunctionBtnList/Btn_All/Btn_DianZan/bg2").GetComponent<UISprite>().spriteName = AppLocalization.Localization == "8" ? "vk" : "fb";
        // 跨服赤炎
        if(SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER)
        {
            btnKFActive.SetActive(true);
            SetFBtnPos(btnKFActive, UnitySingleton<DataManager>.Instance.FunctionCanUse(97, false), curPos++);
        }
        else
        {
            btnKFActive.SetActive(false);
        }
        SetFBtnPos(btnMoneyPurchase, MoneyPurchaseMSG.HaveThisActive == 1, curPos++);
    }

    /// <summary>
    /// Applies the same three-way charge-button choice as SetAllBtnPos but leaves DefaultPos and
    /// all positions unchanged. Calling it after the chosen button changes can leave a gap or an
    /// overlap until SetAllBtnPos and SortFBtn run again.
    /// </summary>
    public void SetChargeBtnState()
    {
        btnRecharge.SetActive(false);
        btnCumuRecharge.SetActive(false);
        btnFirstRecharge.SetActive(false);
        if (DataManager.AppConfig.FunctionCanUse(4) 
            && UIFirstRecharge.State != 2)
        {
            btnFirstRecharge.SetActive(true);
        }
        else if (DataManager.AppConfig.FunctionCanUse(23) && UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay > 0)
        {
            btnCumuRecharge.SetActive(true);
        }
        else if (DataManager.AppConfig.FunctionCanUse(2))
        {
            btnRecharge.SetActive(true);
        }
    }

    /// <summary>
    /// A visibility change moves the remaining buttons, so both layout passes run again.
    /// </summary>
    public void SetCloudBuyShow(bool bSHow)
    {
        transform.FindChild("FunctionBtnList/Btn_All/Btn_CloudBuy").gameObject.SetActive(bSHow);
        SetSpecialBtnPos();
        SortFBtn();
    }

    /// <summary>
    /// Syncs each red-dot icon with its static flag on the owning window; FixedUpdate calls this
    /// when up_red_tip is set.
    /// </summary>
    public void UpdateRedTip()
    {
        // 红点提示
        RedFirstRecharge.SetActive(UIFirstRecharge.State == 1);
        RedWelfare.SetActive(UIWelfare.HaveRedTip);
        RedTradeB.SetActive(UITradeBattle.HaveRedTip);
        RedRank.SetActive(UIRankTitle.RedTip);
        RedCumuRecharge.SetActive(UIRechargeSyetem.HaveRedTip);
        RedRecharge.SetActive(UIRechargeSyetem.HaveRedTip);
        RedRecActive.SetActive(UIRecActives.HaveRedTip
                || UIRecARank.haveCostRankRed
                || UIRecARank.haveRechargeRankRed
                || UIRevelry.HaveRevelryRedTip
                || UIOurTreasure.HaveRedTip);
        RedLottery.SetActive(UILottery.RedTip);
        RedBGift.SetActive(UIBeginActive.HaveRedTip);
        // The QCT dot is always turned off by this refresh.
        RedQCT.SetActive(false);
        // 有红点的按钮一定要保持可见
        transform.FindChild("FunctionBtnList/Btn_Base/Btn_FirstRecharge").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(4) && UIFirstRecharge.State != 2);

        // RedAll is the summary dot on Btn_Base. Its condition combines the flags listed here; the
        // rank, revelry and treasure flags feed RedRecActive but not this one.
        RedAll.gameObject.SetActive(UIFirstRecharge.State == 1|| UIWelfare.HaveRedTip || UITradeBattle.HaveRedTip || UIRankTitle.RedTip || UILottery.RedTip || UIBeginActive.HaveRedTip || UIRechargeSyetem.HaveRedTip || UIRecActives.HaveRedTip);
    }

    /// <summary>
    /// Toggles the button and registers it in fBtnList at index pos, only if no listed button has
    /// the same name. An index larger than the count appends. An index equal to the count goes
    /// through Insert, which also places the button at the end.
    /// </summary>
    public void SetFBtnPos(GameObject obj, bool bshow, int pos)
    {
        obj.SetActive(bshow);
        for(int i=0; i<fBtnList.Count; i++)
        {
            if(fBtnList[i].name.Equals(obj.name))
                return;
        }
        if(pos > fBtnList.Count)
            fBtnList.Add(obj);
        else
            fBtnList.Insert(pos, obj);
    }

    /// <summary>
    /// Lays out fBtnList in two passes: visible buttons first, in list order, then hidden ones in
    /// the slots after them, so visible buttons never leave gaps. Each button is reset to unit
    /// scale.
    /// </summary>
    public void SortFBtn()
    {
        int pos = 0;
        for (int i = 0; i < fBtnList.Count; i++)
        {
            if(fBtnList[i].activeSelf)
            {
                fBtnList[i].transform.localPosition = GetFBtnPosition(pos++, true);
                fBtnList[i].transform.localScale = Vector3.one;
            }
        }
        for (int i = 0; i < fBtnList.Count; i++)
        {
            if (!fBtnList[i].activeSelf)
            {
                fBtnList[i].transform.localPosition = GetFBtnPosition(pos++, true);
                fBtnList[i].transform.localScale = Vector3.one;
            }
        }
    }


    /// <summary>
    /// Maps a slot index to a local offset, 80 units per cell, with columns growing leftward and
    /// rows downward. Example: DefaultPos 3 and two special buttons visible; pos 5 becomes 8, which
    /// reaches the second row and so becomes 10: column 2, row 1, giving (-160, -80, 0).
    /// </summary>
    Vector3 GetFBtnPosition(int pos, bool haveSpecialPos = true)
    {
        if (haveSpecialPos)
        {
            // DefaultPos skips the fixed first-row slots. Past the first row, the slots taken by
            // the visible special buttons placed by SetSpecialBtnPos are also skipped.
            pos += DefaultPos;
            if(pos >= BtnMaxNum)
                pos += GetSpecialBtnShowNum();
        }

        // Once the index reaches the third row, two more slots are skipped, so the third row
        // starts in its third column.
        if (pos >= BtnMaxNum * 2)
            pos += 2;

        int colIndex = pos % BtnMaxNum;
        int rowIndex = pos / BtnMaxNum;

        return new Vector3(0 - colIndex * 80, 0 - rowIndex * 80, 0);
    }

    /// <summary>
    /// Toggles the panel: from state 0 it collapses (TopRightBtnScale(true)), from state 1 it
    /// expands.
    /// </summary>
    public void OnClickBtnScale()
    {
        TopRightBtnScale(cur_state == 0);
    }

    /// <summary>
    /// A negative time means the default 0.2 s. Each branch acts only when cur_state actually
    /// changes, so repeated calls with the same argument do not restart the tweens.
    /// </summary>
    public void TopRightBtnScale(bool bShowAll, float time = -1f)
    {
        if (time < 0f)
        {
            time = 0.2f;
        }
        if (true == bShowAll)
        {
            if (cur_state != 1)
            {
                cur_state = 1;
                // The tween is disabled, its endpoints set, rewound with ResetToBeginning and then
                // re-enabled, so it always plays from its start rather than resuming from its last
                // frame. Here Btn_Scale rotates from -180 to 0 on z and Btn_All scales from one to
                // zero.
                tr_scale_btn.enabled = false;
                tr_scale_btn.to = Vector3.zero;
                tr_scale_btn.from = new Vector3(0, 0, -180);
                tr_scale_btn.ResetToBeginning();
                tr_scale_btn.duration = time;
                tr_scale_btn.enabled = true;

                ts_btn_all.enabled = false;
                ts_btn_all.to = Vector3.zero;
                ts_btn_all.from = Vector3.one;
                ts_btn_all.ResetToBeginning();
                ts_btn_all.duration = time;
                ts_btn_all.enabled = true;
            }
        }
        else
        {
            if (cur_state != 0)
            {
                cur_state = 0;
                // The reverse pair: Btn_Scale rotates from 0 to -180 on z and Btn_All scales from
                // zero back to one.
                tr_scale_btn.enabled = false;
                tr_scale_btn.to = new Vector3(0, 0, -180);
                tr_scale_btn.from = Vector3.zero;
                tr_scale_btn.ResetToBeginning();
                tr_scale_btn.duration = time;
                tr_scale_btn.enabled = true;

                ts_btn_all.enabled = false;
                ts_btn_all.to = Vector3.one;
                ts_btn_all.from = Vector3.zero;
                ts_btn_all.ResetToBeginning();
                ts_btn_all.duration = time;
                ts_btn_all.enabled = true;
            }
        }

    }

    /// <summary>
    /// With bShow false, the function bar is restored and expanded, except in KF trade-war scenes
    /// where nothing changes here. With bShow true, the requested type is applied and then the room
    /// bar is forced on and the function bar off, whatever that type was.
    /// </summary>
    public void BtnScaleServerType(bool bShow, TopRightBtnType btnType)
    {
        if (!bShow)
        {
            if (!SceneManager.IsKFTradeWarType)
            {
                ShowBtnListType(TopRightBtnType.Btn_Function);
                TopRightBtnScale(bShow);
            }
        }
        else
        {
            if (true == bShow)
            {
                ShowFunctionBtn(btnType);
                functionList.SetActive(false);
                roomList.SetActive(true);
            }
        }
        // The crystal-mark scene also ties the UITreadeWarBlwarkC window to bShow.
        if(SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK) 
        {
            if(bShow) {
                UnitySingleton<UIManager>.Instance.ShowUIByID(UI_ID_NAME.UITreadeWarBlwarkC);
            } else {
                UnitySingleton<UIManager>.Instance.HideUIByID(UI_ID_NAME.UITreadeWarBlwarkC);
            }
        }
    }

    public void ShowBaseBtn()
    {
    }
    /// <summary>
    /// Called when the list movement finishes; it reapplies the stored bar type only while
    /// bShowRBtnlist is false.
    /// </summary>
    public void RBtnListMoveEnd()
    {
        if (false == bShowRBtnlist)
        {
            ShowFunctionBtn(curType);
        }
    }
    /// <summary>
    /// Public entry for the one-time setup; it must run before Show, which reads the fields Init
    /// resolves.
    /// </summary>
    public void InitUI()
    {
        Init();
    }
    public void HideOtherBtn()
    {
        functionList.SetActive(false);
        roomList.SetActive(false);
        labRoomTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets per-show state, rebuilds the layout for the current scene and raises the four refresh
    /// flags, so the next FixedUpdate refreshes the red dots and the awake, lucky-dial and
    /// seckilling buttons.
    /// </summary>
    public void Show()
    {
        curRoomState = 0;
        TargetValue.Clear();
        StrId.Clear();
        TypeId.Clear();
        ShowServerTypeUI();
        up_red_tip = true;
        up_occ_step = true;
        up_LuckyDial = true;
        up_Seckilling = true;

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Btn_None keeps the current bar type. Otherwise the new type is applied and then stored in
    /// curType.
    /// </summary>
    public void ShowFunctionBtn(TopRightBtnType type)
    {
        if (type == TopRightBtnType.Btn_None)
        {
            type = curType;
        }
        ShowBtnListType(type);

        curType = type;
    }

    /// <summary>
    /// Applies a bar type. It toggles the function, room and arena parts, then sets the
    /// map-specific room buttons, the blood-room controls and the KFQY controls.
    /// </summary>
    public void ShowBtnListType(TopRightBtnType type)
    {
        if (type == TopRightBtnType.Btn_Function || type == TopRightBtnType.Btn_Room)
        {
            if(UnitySingleton<UIManager>.Instance.SelectObject != null)
                UnitySingleton<UIManager>.Instance.ShowNPCHead();
        }
        baseBtn.SetActive(type == TopRightBtnType.Btn_Function);
        functionList.SetActive(type == TopRightBtnType.Btn_Function);

        roomList.SetActive(type == TopRightBtnType.Btn_Room);
        // In both branches the room timer label is hidden only when no exit countdown is running,
        // so an active countdown stays visible across bar switches.
        if (type == TopRightBtnType.Btn_Room)
        {
            if(!bStartCountDown)
                labRoomTime.gameObject.SetActive(false);
        }
        else
        {
            if (!bStartCountDown)
                labRoomTime.gameObject.SetActive(false);
        }
        arenaBtn.SetActive(type == TopRightBtnType.Btn_Arena);

        // On map 4502 the power and blessing buttons follow the active room's bPower and bBlessing
        // flags, each shown only when the flag equals 1.
        if(type == TopRightBtnType.Btn_Room && SceneManager.CurMapID == 4502)
        {
            AcCopyInfo curroom = UnitySingleton<DataManager>.Instance.GetMyActiveRoomInfo();
            if (curroom == null)
            {
                Btn_RoomPower.SetActive(false);
                Btn_RoomBlessing.SetActive(false);
                return;
            }
            else
            {
                Btn_RoomPower.SetActive(curroom.bPower == 1);
                Btn_RoomBlessing.SetActive(curroom.bBlessing == 1);
            }
        }
        else
        {
            Btn_RoomPower.SetActive(false);
            Btn_RoomBlessing.SetActive(false);
        }
        // Map 905 shows the room copy of the KF button and uses string 199966 on the leave button.
        // Every other case uses 150126.
        btnKFActive_room.SetActive(type == TopRightBtnType.Btn_Room && SceneManager.CurMapID == 905);

        btnLeaveRoomScene.transform.FindChild("Lab").GetComponent<UILabel>().text = (type == TopRightBtnType.Btn_Room && SceneManager.CurMapID == 905)? UnitySingleton<DataManager>.Instance.GetString(199966) : UnitySingleton<DataManager>.Instance.GetString(150126);

        // Maps 3201 through 3207, inclusive, show the GuWu button when the active room's bGuwu is
        // 1.
        if (type == TopRightBtnType.Btn_Room 
            && SceneManager.CurMapID >= 3201 && SceneManager.CurMapID <= 3207)
        {
            AcCopyInfo curroom = UnitySingleton<DataManager>.Instance.GetMyActiveRoomInfo();
            if (curroom == null)
            {
                Btn_RoomGuWu.SetActive(false);
                return;
            }
            else
            {
                Btn_RoomGuWu.SetActive(curroom.bGuwu == 1);
            }
        }
        else
        {
            Btn_RoomGuWu.SetActive(false);
        }

        SetBloodRoomBtn(type);
        SetKFQYBtn(type);
    }

    /// <summary>
    /// Hides the blood-room controls, then on map 10002 reloads the four script infos and their
    /// displays. The SCSW list is tied to map 403.
    /// </summary>
    void SetBloodRoomBtn(TopRightBtnType type)
    {
        BloodBtnList.SetActive(false);
        if (type == TopRightBtnType.Btn_Room && SceneManager.CurMapID == 10002)
        {
            BloodGGInfo = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(1);
            BloodBBInfo = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(2);
            BloodSGInfo = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(3);
            BloodCBInfo = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(4);
            showDropDes();
            BloodBtnList.SetActive(true);
            ObjBloodRecord.SetActive(false);
            UpdateBloodBtnShow();
        }
        ScswBtnList.SetActive(type == TopRightBtnType.Btn_Room && SceneManager.CurMapID == 403);
    }

    /// <summary>
    /// Refreshes each blood-room control from its scene region value; a missing script info hides
    /// the matching control. Grid repositioning is requested at the end, so hidden buttons leave no
    /// gaps.
    /// </summary>
    public void UpdateBloodBtnShow()
    {
        if (BloodGGInfo == null)
            Btn_GoldGun.SetActive(false);
        else
		{
			// The gold gun and surplus gun buttons show their remaining count and are visible only
			// while that count is above 0.
			int _gg = (int)SceneManager.GetSceneRegionValue(BloodGGInfo.RegionScript);
			labGoldGunNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531081),_gg);
			Btn_GoldGun.SetActive(_gg > 0);
		}
        if (BloodSGInfo == null)
            Btn_SurplusGun.SetActive(false);
        else
        {
            int _sg = (int)SceneManager.GetSceneRegionValue(BloodSGInfo.RegionScript);
            labSurplusGunNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531081), _sg);
            Btn_SurplusGun.SetActive(_sg > 0);
        }

        if (BloodBBInfo == null)
            Btn_StartBlood.SetActive(false);
        else
        {
            // The start button is visible only while the start region value is 0. Its tip and
            // effect are on only while the surplus count is also 0, and are off when there is no
            // surplus info.
            Btn_StartBlood.SetActive(SceneManager.GetSceneRegionValue(BloodBBInfo.RegionScript) == 0);
            if (BloodSGInfo == null)
            {
                Btn_StartBlood.transform.FindChild("Tip").gameObject.SetActive(false);
                Btn_StartBlood.transform.FindChild("effect").gameObject.SetActive(false);
            }
            else
            {
                Btn_StartBlood.transform.FindChild("Tip").gameObject.SetActive(SceneManager.GetSceneRegionValue(BloodSGInfo.RegionScript) == 0);
                Btn_StartBlood.transform.FindChild("effect").gameObject.SetActive(SceneManager.GetSceneRegionValue(BloodSGInfo.RegionScript) == 0);
            }
        }
        if (BloodCBInfo == null)
            Btn_CallBoss.SetActive(false);
        else
        {
            // Call boss stays visible whenever its info exists. A region value of 0 enables its
            // collider and effect; a value of 1 shows _Label2; any other value leaves the button
            // visible but unclickable with neither shown.
            int _cb = (int)SceneManager.GetSceneRegionValue(BloodCBInfo.RegionScript);
            Btn_CallBoss.GetComponent<BoxCollider>().enabled = _cb == 0;
            Btn_CallBoss.transform.FindChild("effect").gameObject.SetActive(_cb == 0);
            Btn_CallBoss.transform.FindChild("_Label2").gameObject.SetActive(_cb == 1);
            //按钮和特效走刷新信息
            Btn_CallBoss.SetActive(true);
        }
        BloodBtnGrid.repositionNow = true;
    }

    /// <summary>
    /// Builds the confirmation text for a paid blood-room action. Only index 1 (string 531086) and
    /// index 4 (string 531083) produce text; any other index returns an empty string.
    /// </summary>
    string GetBloodBtnTip(int index,int buyType,int buyValue)
    {
        string value = string.Empty;
        string _text = string.Empty;
        // Buy type 53 formats buyValue twice into string 531085 and adds string 531071 as the
        // second argument. Other types show the amount followed by the currency name in green,
        // with an empty second argument.
        if (buyType == 53)
        {
            value = string.Format(UnitySingleton<DataManager>.Instance.GetString(531085), buyValue, buyValue);
            if (index == 1)//战场金枪
                _text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531086), value, UnitySingleton<DataManager>.Instance.GetString(531071));
            else if (index == 4)
                _text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531083), value, UnitySingleton<DataManager>.Instance.GetString(531071));
        }
        else
        {
            value = MyColor.GetColor(string.Format("{0}{1}",buyValue,GameCurrency.GetCurrencyName(buyType)),EMyColor.Green);
            if (index == 1)
                _text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531086), value, string.Empty);
            else if (index == 4)
                _text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531083), value, string.Empty);
        }
        return _text;
    }

    #region MessageBox
    /// <summary>
    /// Callback for the blood-room confirmations; only the OK button acts. For gold gun and call
    /// boss, a checked box stores 1 under the key, and OnClick then skips the prompt on later
    /// clicks. The start prompt stores nothing.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.BloodRoomGG:
                    if (bCheck)
                        LocalSetting.SetOnlineSetting(Key_BloodRoomGG, 1);
                    SendBloodRoomMSG(1);
                    break;
                case MessageDisposType.BloodRoomBB :
                    SendBloodRoomMSG(2);
                    break;
                case MessageDisposType.BloodRoomCB:
                    if (bCheck)
                        LocalSetting.SetOnlineSetting(Key_BloodRoomCB, 1);
                    SendBloodRoomMSG(4);
                    break;
                default:
                    break;
            }
        }
    }

    #endregion

    /// <summary>
    /// Index 1 and index 4 are sent only when their info exists and the player can pay; index 2 has
    /// no cost check.
    /// </summary>
    void SendBloodRoomMSG(int index)
    {
        if (index == 1)
        {
            if (BloodGGInfo == null)
                return;
            if (BloodJudgeCurrency(BloodGGInfo.BuyType, BloodGGInfo.BuyValue))
            {
                _SendBloodBtnMsg(1);
            }
        }
        else if (index == 2)
        {
            _SendBloodBtnMsg(2);
        }
        else if (index == 4)
        {
            if (BloodCBInfo == null)
                return;
            if (BloodJudgeCurrency(BloodCBInfo.BuyType, BloodCBInfo.BuyValue))
            {
                _SendBloodBtnMsg(4);
            }
        }
    }

    /// <summary>
    /// Returns whether the player can pay and shows a shortage tip otherwise. Type 53 accepts
    /// either coupons or gems, but each must cover the whole cost alone. Example: a cost of 100
    /// with 60 coupons and 50 gems fails. Types 53 and 52 both point the tip at the goods for
    /// currency 52.
    /// </summary>
    bool BloodJudgeCurrency(int _type,int _value)
    {
        if (_type == 53)
        {
            if (GameCurrency.Coupons >= _value || GameCurrency.Gem >= _value)
                return true;
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(52), 0, null);
            return false;
        }
        else if (_type == 52)
        {
            if (GameCurrency.Gem >= _value)
                return true;
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(52), 0, null);
            return false;
        }
        else if (_type == 51)
        {
            if (GameCurrency.Gold >= _value)
                return true;
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(51), 0, null);
            return false;
        }
        else
        {
            // Any other type is cast to EMoneyList and checked through GameCurrency, with the
            // generic tip 150486 on failure.
            if (GameCurrency.GetCurrencyEnough((EMoneyList)_type, _value))
                return true;
            else
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150486));
                return false;
            }
        }

    }

    /// <summary>
    /// The type sent is the blood-room script index: 1, 2 or 4.
    /// </summary>
    void _SendBloodBtnMsg(int type)
    {
        MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT msg = new MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT();
        msg.type = type;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    /// <summary>
    /// GetBloodDropDes returns the record text and fills count through its out parameter. The count
    /// labels the record button as "x" followed by the number.
    /// </summary>
    void showDropDes()
    {
        int count = 0;
        string str = UnitySingleton<DataManager>.Instance.GetBloodDropDes(out count);
        lab_BloodRecordbtn.text = "x" + count;
        lab_BloodRecord.text = str;
    }

    /// <summary>
    /// Refreshes SCSW button id (1 to 3). The button is shown only while the NPC info exists, and a
    /// nonzero bShowShan also plays its flash particles.
    /// </summary>
    public void UpdateScSwBtnState(int id, int bShowShan = 0)
    {
        if (id > 3 || id < 0)
            return;

        ServerScSwNpcState npc = ScSwRoomManager.GetNpcInfoByIndex(id);
        int _i = id - 1;
        ScswBtn[_i].SetActive(npc != null);
        if (npc != null)
        {
            if (bShowShan != 0)
                ScswShan[_i].Play();
            // The die marker shows at 0 HP. For ids 1 and 2, _Label2 shows while the NPC is alive.
            // The slider shows HP over max HP, for example 250 / 1000 = 0.25, and 0 when max HP is
            // 0.
            ScswDie[_i].SetActive(npc.ulHP == 0);
            if (id != 3)
                ScswBtn[_i].transform.FindChild("_Label2").gameObject.SetActive(npc.ulHP != 0);
            ScswSli[_i].value = npc.ulMaxHP > 0 ? (float)npc.ulHP / (float)npc.ulMaxHP : 0f;
        }
    }

    /// <summary>
    /// Central click handler for every button, dispatched on the button object's name. Unknown
    /// names are ignored.
    /// </summary>
    public void OnClick(string strBTN)
    {
        switch (strBTN)
        {
            case "Btn_HeadShow":
                OpenRolePro();
                break;
            case "Btn_Forging":
                UnitySingleton<UIManager>.Instance.ShowEquipmentUI(EquipUIType.Upgrade);
                break;

            case "Btn_Room":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoom);
                break;
            case "Btn_MyBoss":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWorldBOSS);
                break;

            case "Btn_leave":
                {
                    int textId = 0;
                    if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY
                        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS
                        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_LEADERWAR 
                        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE
                        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY
                        || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_MAGICPORTAL
                        || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE
                        || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN
                        || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY
                        || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK)
                    {
                        // Uses the map's own leave-text id and falls back to 150137 when it is 0.
                        // Scene types not listed keep textId 0.
                        if (UnitySingleton<SceneManager>.Instance.GetMapRoomOutTipDes((int)SceneManager.CurMapID) == 0)
                            textId = 150137;
                        else
                            textId = UnitySingleton<SceneManager>.Instance.GetMapRoomOutTipDes((int)SceneManager.CurMapID);
                    }
                    else if (SceneManager.NowInCrossBattlefield || SceneManager.IsKFTradeWarType)
                        textId = 150319;
                    else if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER)
                        textId = 532268;
                    // The chosen text id goes into a cancel-able prompt, and OnEventSend handles
                    // the answer as LeaveRoom.
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, textId, MessageDisposType.LeaveRoom, OnEventSend);

                }
                break;
            #region UIFUNC
            case "Btn_Pet":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGenie);
                break;
            case "Btn_Scale":
                OnClickBtnScale();
                break;
            case "Btn_Social":
                {
                    UISocialMail.Open(0, 1);
                }
                break;
            case "Btn_Achieve":
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAchievement);
                }
                break;
            case "Btn_DayTarget":
                {
                    UnitySingleton<UIManager>.Instance.ShowGameActive(UIGACITVE_TYPE.DAYACTIVE);
                }
                break;
            case "Btn_PVP":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPVPActive);
                break;
            case "Btn_Auction":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAuction);
                break;
            case "Btn_Lottery":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UILottery);

                break;
            #endregion
            #region Runoffarena
            case "Btn_LeaveArena":
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150253, MessageDisposType.LeaveArena, OnEventSend);
                }
                break;
            #endregion
            #region Btn_ShenMo
            case "Btn_ShenMo":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIDeityDemon);
                break;
            #endregion
            case "Btn_Mall":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMall);
                break;
            case "Btn_Ride":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRideSystem);
                break;
            case "Btn_Totem":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITotem);
                break;
            case "Btn_Rank":
                UnitySingleton<UIManager>.Instance.OpenRank(ERANKLIST.RANK_USER_LEVEL);
                break;
            case "Btn_Recharge":
                // Recharge is refused with tip 540100 in the cross-server answer, arena and island
                // scenes.
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540100));
                    return;
                } 
                UnitySingleton<UIManager>.Instance.OpenRecharge();
                break;
            case "Btn_CumuRecharge":
                UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.CumulativeRecharge;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
                break;
            case "Btn_Welfare":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWelfare);
                break;
            case "Btn_TradeBattleCity":
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532272));
                    return;
                } 
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeBattle);

                break;
            case "bg":
                {
                    UnitySingleton<DataManager>.Instance.RoomFindRole(false);
                }
                break;
            case "Btn_NewPlayerGift":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UINewPlayerGift);
                break;
            case "Btn_BeginActive":
                // Clearing the static flag before opening keeps the highlight effect off from now
                // on, until ClearSpecialEffectState runs.
                showKFKHSE = false;
                ShowSpecialEffect();
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBeginActive);
                break;
            case "Btn_FirstRecharge":
                showFRSE = false;
                ShowSpecialEffect();
                // The first-recharge query is sent before the window opens.
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_FSTCHARGE_QUERY>();
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIFirstRecharge);
                break;
            case "Btn_QCT":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIThousandTower);
                break;
            case "Btn_RoomPower":	// 突破房
                UIExpRoomBuy.wantShowType = 1;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExpRoomBuy);
                break;
            case "Btn_RoomBlessing":
                UIExpRoomBuy.wantShowType = 2;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExpRoomBuy);
                break;
            case "Btn_RoomGuWu":
                {
                    // The player's MUGUANG_01 value must be below 10 for the GuWu purchase window
                    // to open; otherwise tip 900209 is shown.
                    int roleHavedGuwu = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MUGUANG_01");
                    if (roleHavedGuwu >= 10)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900209));
                        return;
                    }

                    UIExpRoomBuy.wantShowType = 3;
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExpRoomBuy);
                }
                break;
            case "Btn_Awake":
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));//该区域不可修炼职业，请前往主场景进行修炼。
                    return;
                }
            	OpenUIAwake();
                break;
            case "Btn_LuckyDial":
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQmKamPo);
                }
                break;
            case "Btn_GoldGun":
                if (BloodGGInfo == null)
                    return;
                // A BuyType of 0 means no cost, so the request goes out directly, skipping both
                // the prompt and BloodJudgeCurrency.
                if (BloodGGInfo.BuyType == 0)
                    _SendBloodBtnMsg(1);
                else
                {
                    if (LocalSetting.GetOnlineSetting(Key_BloodRoomGG) < 0)
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, GetBloodBtnTip(BloodGGInfo.Index, BloodGGInfo.BuyType, BloodGGInfo.BuyValue), MessageDisposType.BloodRoomGG, OnMessageEvent);
                    else
                        SendBloodRoomMSG(1);
                }
                break;
            case "Btn_StartBlood":
                if (BloodSGInfo == null)
                    SendBloodRoomMSG(2);
                else
                {
                    // When surplus guns remain, the player is asked to confirm with the count
                    // shown. With none left, the start request is sent at once.
                    int _regioninfo_surplus = (int)SceneManager.GetSceneRegionValue(BloodSGInfo.RegionScript);
                    if (_regioninfo_surplus > 0)
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(531084), _regioninfo_surplus), MessageDisposType.BloodRoomBB, OnMessageEvent);
                    else
                        SendBloodRoomMSG(2);    
                }
                break;
            case "Btn_CallBoss":
                if (BloodCBInfo == null)
                    return;
                if (BloodBBInfo == null)
                    return;
                // Call boss works only while the start region value is exactly 1; any other value
                // shows tip 531087.
                if (SceneManager.GetSceneRegionValue(BloodBBInfo.RegionScript) != 1)
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531087));
                else
                {
                    if (BloodCBInfo.BuyType == 0)
                        _SendBloodBtnMsg(4);
                    else
                    {
                        if (LocalSetting.GetOnlineSetting(Key_BloodRoomCB) < 0)
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, GetBloodBtnTip(BloodCBInfo.Index, BloodCBInfo.BuyType, BloodCBInfo.BuyValue), MessageDisposType.BloodRoomCB, OnMessageEvent);
                        else
                            SendBloodRoomMSG(4);
                    }
                }
                break;
            case "BtnRoomHelp":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBloodyBattleHelp);
                break;
            case "Btn_DirectPurchase":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIDirectPurchase);
                break;
            case "Btn_Seckilling":
                showSSE = false;
                ShowSpecialEffect();
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISeckilling);
                break;
            case "Btn_CloudBuy":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UICloudBuy);
                break;
            case "Btn_DianZan":
                {
                    UnitySingleton<DataManager>.Instance.OpenFBDianZhan();
                }
                break;
            case "Btn_KFActive":
                // Both requests are sent first, and the window opens 0.2 s later through
                // OpenWaitForSecond.
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MSERVERISLAND_GETRANKLIST>();
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MSERVERISLAND_GETEXPBUFF>();
                OpenWaitForSecond();
                break;
            case "Btn_SC_Sz_1":
                SendScswMSG(1);
                break;
            case "Btn_SC_Sz_2":
                SendScswMSG(2);
                break;
            case "Btn_SC_Sz_3":
                SendScswMSG(3);
                break;
            case "Btn_IosCZ":
                // Only SDK platform 3 on iPhone and platform 4 on Android do anything; every other
                // combination ignores the click.
                if (BaseData.SDKPlatform == 3 && UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
                    SDKManager.EventRecharge();
                else if (BaseData.SDKPlatform == 4 && UnityEngine.Application.platform == RuntimePlatform.Android)
                    SDKManager.sdk.TryCallFunction("thirdWay", "DSNSB");
                break;
            case "Btn_MoneyPurchase":
				UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMoneyPurchase);
                break;
            case "Btn_BloodRecord":
                ObjBloodRecord.SetActive(true);
                break;
            case "ObjCloseRecord":
                ObjBloodRecord.SetActive(false);
                break;
            case "UIKFQY_QA": //跨服启元问答
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFQY_QA);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The coroutine runs on the App singleton, not this component, so it keeps running if this
    /// object is deactivated during the wait.
    /// </summary>
    private void OpenWaitForSecond()
    {
        UnitySingleton<App>.Instance.StartCoroutine(OpenEvil());
    }

    /// <summary>
    /// After the delay it clears the KF effect flag, refreshes the effects and opens the boss
    /// window.
    /// </summary>
    IEnumerator OpenEvil()
    {
        yield return new WaitForSeconds(0.2f);
        showKFA = false;
        ShowSpecialEffect();
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFBoss);
    }



    /// <summary>
    /// Sends the move request for NPC id 1 to 3 by serializing the message and passing it straight
    /// to the game connection.
    /// </summary>
    void SendScswMSG(uint id)
    {
        MSGC2S_MISC_DEVILLACEY_MOVE msg = new MSGC2S_MISC_DEVILLACEY_MOVE();
        msg.nNpcID = id;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    /// <summary>
    /// Opens the awake window when the player already has a job quest. Otherwise it shows a tip for
    /// OccStage 3 or 4, then looks for a job quest the player can take, and shows tip 530829 if
    /// none is found.
    /// </summary>
    private void OpenUIAwake()
    {
        for (int i = 0; i < UnitySingleton<QuestManager>.Instance.NowQuestList.Count; i++)
        {
            if (UnitySingleton<QuestManager>.Instance.NowQuestList[i].m_nQuestType == EQuestType.QUESTTYPE_JOB)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAwakeSystem);
                return;
            }
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage == 3)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(45774));//已修炼至最高阶段
            return;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage == 4)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(11101042));//修炼已满，消耗角色身上30%真气完成职业转升
            return;
        }
        // GetCanGetList is called before QuestCanGetList is read, so the loop below sees a current
        // list.
        UnitySingleton<QuestManager>.Instance.GetCanGetList();
        for (int i = 0; i < UnitySingleton<QuestManager>.Instance.QuestCanGetList.Count; i++)
        {//前往获取
            if (UnitySingleton<QuestManager>.Instance.QuestCanGetList[i].nQuestType == EQuestType.QUESTTYPE_JOB)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAwakeSystem);
                return;
            }
        }
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530829));//需前往入门镇这片区的石碑处
    }

    /// <summary>
    /// Leaving a room or the arena sends the leave-copy-room request and clears the countdown;
    /// leaving a room also sets Global.LifeTime to 0.
    /// </summary>
    public void OnEventSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.LeaveRoom:
                if (Event == EBtnType.OK)
                {
                    // The battle info window is hidden before the leave request is sent.
                    if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattle_TInfo) != null)
                    {
                        UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattle_TInfo).GetComponent<UIBattle_TInfo>().Hide();
                    }
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
                    ExitCountdown = 0;
                    bStartCountDown = false;

                    Global.LifeTime = 0;
                }
                break;
            case MessageDisposType.LeaveArena:
                if (Event == EBtnType.OK)
                {
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
                    ExitCountdown = 0;
                    bStartCountDown = false;

                    if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena_Top) != null)
                    {
                        UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena_Top).GetComponent<UIArena_Top>().Hide();
                    }
                }
                break;
            default:
                break;

        }
    }
    /// <summary>
    /// The open callback is registered before Open, so OnUIOpen can switch UIRoleMain to its
    /// property tab.
    /// </summary>
    void OpenRolePro()
    {
        UnitySingleton<UIManager>.Instance.AddOpenEvent((int)UI_ID_NAME.UIRoleMain, OnUIOpen);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleMain);
    }
    void OnUIOpen(int uID)
    {
        switch (uID)
        {
            case (int)UI_ID_NAME.UIRoleMain:
                UIRoleMainCtrl.OpenUIByType(EMainUIType.UIRoleProperty);
                break;

        }
    }

    /// <summary>
    /// Rebuilds the whole panel for the current scene. The order matters: SetSpecialBtnPos and
    /// SetAllBtnPos must run before SortFBtn, which reads DefaultPos and counts the visible special
    /// buttons.
    /// </summary>
    public void ShowServerTypeUI()
    {
        // Entering a scene always cancels any running exit countdown.
        ExitCountdown = 0;
        bStartCountDown = false;
        btnRoomHelp.SetActive(false);
        ShowKFAEffect();
        ShowSpecialEffect();
        TopRightBtnType btnType = UITopRight.GetBtnType();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIEquipTip))
        {
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
                SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER)
            {
                UnitySingleton<UIManager>.Instance.HideUIByID(UI_ID_NAME.UIEquipTip);
            }
        }
        // A scene with no bar type hides the whole panel and skips the layout.
        if (btnType == TopRightBtnType.Btn_None)
        {
            Hide();
            return;
        }
        if (btnType == TopRightBtnType.Btn_Room)
        {
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY)
            {
                UILeft_new.CurrChoiceSC = 0;
                UILeft_new.bScSW = true;
            }
            // The leave button is moved to one of two fixed positions, depending on whether the
            // scene is the cross battlefield.
            if (SceneManager.NowInCrossBattlefield)
                btnLeaveRoomScene.transform.localPosition = new Vector3(385f, -110f, 0f);
            else
                btnLeaveRoomScene.transform.localPosition = new Vector3(220f, 68f, 0f);
        }
        // On the bloody-battle map, the help button is shown, and the help window opens by itself
        // while the player's HotKey[10] is not 1.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY
            && SceneManager.CurMapID == UnitySingleton<DataManager>.Instance.miscConfig.bloodyBattleInfo.MapID)
        {
            btnRoomHelp.SetActive(true);
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[10] != 1)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBloodyBattleHelp);
            }
        }
        ShowFunctionBtn(btnType);
        btnRecActive.SetActive(UIRecActives.HaveRecActive);
        SetSpecialBtnPos();
        qaBtn.Show();
        SetAllBtnPos();
        SortFBtn();
        TopRightBtnScale(bShowRBtnlist);
    }

    #region Room timer
    /// <summary>
    /// Static, so outside code can start a countdown by setting it together with bStartCountDown.
    /// </summary>
    public static int ExitCountdown
    {
        get { return _ExitCountdown; }
        set { _ExitCountdown = value;}
    }

    /// <summary>
    /// Shows the remaining seconds with string 531055 and sizes the background to the printed text
    /// width plus 35. At 0 or below the label is hidden.
    /// </summary>
    void _ShowCountDown()
    {
        if (ExitCountdown > 0)
        {
            labRoomTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531055), ExitCountdown);
            labRoomTimeBg.width = (int)labRoomTime.printedSize.x + 35;
            labRoomTime.gameObject.SetActive(true);
        }
        else
            labRoomTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called once per second while the countdown runs. The value drops before the check, so a
    /// countdown of 1 reaches 0 on this tick: the label hides, the leave request is sent and
    /// counting stops. The decrement happens even outside the room bar, but the display and leave
    /// only happen on it.
    /// </summary>
    void SetRoomTime()
    {
        ExitCountdown--;
        if (ExitCountdown < 0) return;
        if (curType == TopRightBtnType.Btn_Room)
        {
            _ShowCountDown();
            if (ExitCountdown <= 0)
            {
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
                bStartCountDown = false;
            }
        }
    }

    #endregion
    /// <summary>
    /// Sets the effect flag from the player's own grade first. If that grade can't join, it falls
    /// back to the grade of the player's union. If neither can join, showKFA is cleared.
    /// </summary>
    void ShowKFAEffect()
    {
        // The effect can only show while the league time state is 3 and the player has trade
        // league-war info.
        if (UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() != 3 
            || UnitySingleton<TradeManager>.Instance.myTradeLWInfo == null)
        {
            showKFA = false;
            bShowKFA = false;
            return;
        }
        KFGHZFightTimeInfo _info = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nGrade);
        if (_info == null)
        {
            showKFA = false;
            bShowKFA = false;
            return;
        }
        if (_info.CheckCanJoin())
        {
            showKFA = true;
            return;
        }
        TradeLeagueWarInfo leagueInfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nUnionID);
        // leagueInfo is used without a null check, unlike _info and _ginfo.
        KFGHZFightTimeInfo _ginfo = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)leagueInfo.nGrade);
        if (_ginfo == null)
        {
            showKFA = false;
            bShowKFA = false;
            return;
        }
        if (_ginfo.CheckCanJoin())
        {
            showKFA = true;
            return;
        }
        showKFA = false;
    }

    /// <summary>
    /// Applies the four static flags to their effect objects; it runs after each flag change and on
    /// every scene refresh.
    /// </summary>
    void ShowSpecialEffect()
    {
        objFirstRechargeSpecialEffect.SetActive(showFRSE);
        objKaiFuKuangHuangSpecialEffect.SetActive(showKFKHSE);
        objSeckillingSpecialEffect.SetActive(showSSE);
        objKFActiveEffect.SetActive(showKFA);
    }

    /// <summary>
    /// Re-arms the first-recharge, begin-active and seckilling effects. The KF flag is left alone
    /// because ShowKFAEffect recomputes it.
    /// </summary>
    public static void ClearSpecialEffectState()
    {
        showFRSE = true;
        showKFKHSE = true;
        showSSE = true;
    }

    public void ShowSpecialRec()
    {
        SDKManager.OpenIosWeb(DataManager.GetShowSpecialRecURL());
    }
    public void CanUseNewPlayerGift()
    {
    }
    /// <summary>
    /// Places the visible special buttons from slot BtnMaxNum without the DefaultPos offset, so
    /// they fill the second row from its right end. The order is RecActive, LuckyDial, Awake,
    /// Seckilling; for example, the first two visible ones land at (0, -80) and (-80, -80).
    /// </summary>
    void SetSpecialBtnPos()
    {
        int curPos = BtnMaxNum;
        if(btnRecActive.activeSelf)
            btnRecActive.transform.localPosition = GetFBtnPosition(curPos++, false);
        if(btnLuckyDial.activeSelf)
            btnLuckyDial.transform.localPosition = GetFBtnPosition(curPos++, false);
        if(btnAwakeOcc.activeSelf)
            btnAwakeOcc.transform.localPosition = GetFBtnPosition(curPos++, false);
        if(btnSeckilling.activeSelf)
            btnSeckilling.transform.localPosition = GetFBtnPosition(curPos++, false);
    }

    /// <summary>
    /// Number of visible special buttons; GetFBtnPosition skips this many second-row slots so list
    /// buttons do not overlap them.
    /// </summary>
    int GetSpecialBtnShowNum()
    {
        int res = 0;
        if(btnRecActive.activeSelf)
            res++;
        if(btnLuckyDial.activeSelf)
            res++;
        if(btnAwakeOcc.activeSelf)
            res++;
        if(btnSeckilling.activeSelf)
            res++;
        return res;
    }

    /// <summary>
    /// Only turns the button on when it is currently off, so this refresh never hides it. The
    /// layout passes are rerun after the change.
    /// </summary>
    void ShowRecActive()
    {
        if(btnRecActive != null && !btnRecActive.activeSelf)
        {
            btnRecActive.SetActive(UIRecActives.HaveRecActive);
            SetSpecialBtnPos();
            SortFBtn();
        }
    }

    // 打开固定开服活动
    public void ShowRecAvtive()
    {
        // Refused with tip 170024 in the cross-server answer, island and arena scenes.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));//该区域不可修炼职业，请前往主场景进行修炼。
            return;
        }
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRecActives);
    }
    /// <summary>
    /// When the occupation-step button is no longer available, an open awake window is closed
    /// before the button is hidden and the layout redone.
    /// </summary>
    void UpdateOccStepBtn()
    {
        bool btn = CheckHaveOccStep();
        if(!btn && UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIAwakeSystem))
        {
            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIAwakeSystem);
        }
        btnAwakeOcc.gameObject.SetActive(btn);
        SetSpecialBtnPos();
        SortFBtn();
    }
    /// <summary>
    /// True when the player has a pending OccStageStep. Otherwise the player must be below the
    /// maximum stage, the next stage's info must exist, and the player's level must reach its
    /// LevelLimit.
    /// </summary>
    bool CheckHaveOccStep()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return false;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OccStageStep") > 0)
            return true;
        int curstage = UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage;
        if (curstage == UnitySingleton<DataManager>.Instance.GetMaxAwakeStage())
            return false;
        OccstageupStageInfo info = UnitySingleton<DataManager>.Instance.GetAwakeStepInfo(curstage + 1);
        if (info == null)
            return false;
        if(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.LevelLimit)
            return false;
        return true;
    }

    /// <summary>
    /// The button shows while UIQmKamPo.HaveThisActive is positive, and the special layout is
    /// redone.
    /// </summary>
    void UpdatebtnLuckyDial()
    {
        btnLuckyDial.gameObject.SetActive(UIQmKamPo.HaveThisActive > 0);
        SetSpecialBtnPos();
        SortFBtn();
    }

    public void UpdateBeginObj()
    {
    }

    public void UpdateBeginActiveObj()
    {

    }

    public bool CheckHaveBeginActive()
    {
        return UIBeginActive.CheckBeginActive;
    }
    /// <summary>
    /// The active state is refreshed before the static flag is read, so the result is current.
    /// </summary>
    public bool CheckHaveUISeckilling()
    {
        UISeckilling.CheckHaveActive();
        return UISeckilling.bHaveActive;
    }
    void UpdatebtnSeckilling()
    {
        btnSeckilling.SetActive(CheckHaveUISeckilling());
        SetSpecialBtnPos();
        SortFBtn();
    }

    /// <summary>
    /// Seconds left until the next one-second tick in FixedUpdate.
    /// </summary>
    float useTime = 1.0f;
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so useTime reaches below 0.01 and
    /// resets to 1 about once per second. The request flags below are checked on every physics
    /// step, each cleared before its action runs.
    /// </summary>
    void FixedUpdate()
    {
        useTime -= Time.deltaTime;
        if (useTime < 0.01f)
        {
            useTime = 1.0f;

            if (bHaveNPGift)
                ShowLab_CountDown();

            if(bStartCountDown)
            {
                SetRoomTime();
            }

            if(showKFQYTime)
            {
                kfqyLifeTime--;
                // Every time the remaining KFQY time hits a multiple of 300, it is reloaded from
                // ActiveManager; for example, 601 becomes 600 and is replaced by the server end
                // time.
                if(kfqyLifeTime % 300 == 0)
                {
                    // 定时矫正时间
                    kfqyLifeTime = UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(UnitySingleton<DataManager>.Instance.KFQY_ActiveID());
                }
                KFQY_TimeLabel.text = MySingleton<Helper>.Instance.SetLastTimeShow(kfqyLifeTime, 2);
            }

            if(kfqy_QATimerRun)
            {
                // The question timer drops once per second; on reaching 0 it stops and sets
                // UIKFQA.NeedClear.
                kfqy_QATimer--;
                if(kfqy_QATimer == 0)
                {
                    kfqy_QATimerRun = false;
                    UIKFQA.NeedClear = true;
                }
            }
        }
        if (refreshRecActiveShow)
        {
            refreshRecActiveShow = false;
            ShowRecActive();
        }
        if(up_red_tip)
        {
            up_red_tip = false;
            UpdateRedTip();
        }
        if (up_occ_step)
        {
            up_occ_step = false;
            UpdateOccStepBtn();
        }
        if (up_LuckyDial)
        {
            up_LuckyDial = false;
            UpdatebtnLuckyDial();
        }
        if (up_Seckilling)
        {
            up_Seckilling = false;
            UpdatebtnSeckilling();
        }
        // The request is consumed even when the map is not 403, but the button refresh, with
        // flash, runs only on map 403.
        if (UpdateScSwBtnIndex != 0)
        {
            if (SceneManager.CurMapID == 403)
                UpdateScSwBtnState(UpdateScSwBtnIndex, 1);
            UpdateScSwBtnIndex = 0;
        }
        // Refreshes all three SCSW buttons without the flash and shows their list, only on map
        // 403.
        if (InitScSwBtnIndex)
        {
            InitScSwBtnIndex = false;
            if (SceneManager.CurMapID == 403)
            {
                UpdateScSwBtnState(1);
                UpdateScSwBtnState(2);
                UpdateScSwBtnState(3);
                ScswBtnList.SetActive(true);
            }
        }
        if (bDropDes)
        {
            bDropDes = false;
            showDropDes();
        }
        if (bShowKFA)
        {
            bShowKFA = false;
            showKFA = true;
            objKFActiveEffect.SetActive(showKFA);
        }
    }

    /// <summary>
    /// Once the gift time is at or below 0.01, the effect and red dot turn on and the label shows
    /// string 190700. Before that, the label shows the formatted time left.
    /// </summary>
    public void ShowLab_CountDown()
    {
        effect.SetActive(UIManager.TimeForNPG <= 0.01f);
        NPGRed.SetActive(UIManager.TimeForNPG <= 0.01f);
        Lab_CountDown.text = UIManager.TimeForNPG > 0.01f ? MySingleton<Helper>.Instance.SetLastTimeShow(UIManager.TimeForNPG) : UnitySingleton<DataManager>.Instance.GetString(190700);
    }

    // 跨服启元
    void SetKFQYBtn(TopRightBtnType type)
    {
        // On the room bar in the cross-server answer scene, shows the KFQY controls and loads the
        // remaining time once. From then on, FixedUpdate counts the value down.
        KFQYRoomBtnList.SetActive(false);
        if(type == TopRightBtnType.Btn_Room && SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER )
        {
            KFQYRoomBtnList.SetActive(true);
            showKFQYTime = true;
            kfqyLifeTime = UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(UnitySingleton<DataManager>.Instance.KFQY_ActiveID());
            KFQY_TimeLabel.text = MySingleton<Helper>.Instance.SetLastTimeShow(kfqyLifeTime, 2);
        }
    }

    // 跨服启元题目倒计时
    static uint kfqy_QATimer = 0;
    static bool kfqy_QATimerRun = false;
    /// <summary>
    /// Starts a question countdown of durationTime seconds; FixedUpdate counts it down once per
    /// second.
    /// </summary>
    public static void KFQY_QuestionTimer(uint durationTime)
    {
        kfqy_QATimer = durationTime;
        kfqy_QATimerRun = true;
    }
}
