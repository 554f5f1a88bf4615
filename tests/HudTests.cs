using System;
using System.IO;
using GameEvent;
using UnityEngine;
using Xunit;

/// <summary>
/// The HUD's top-right bar (UITopRight_Btn) from the start against the server stand-in.
/// </summary>
public class HudTests
{
    const string Bar = "UIRoot/UIMainHUD/UITopRight_Btn";
    const string F = "FunctionBtnList/Btn_Base/";
    const string A = "FunctionBtnList/Btn_All/";
    const string R = "RoomBtnList/";
    const string B = "RoomBtnList/BloodRoomBtn/";
    const string Box = "UIRoot/UIMessageBox/";
    const string Tip = "UIRoot/UITip/Label_Text";
    const string Regions = "[{\"script\": \"BB_GoldGun\", \"value\": 2}, {\"script\": \"BB_Start\", \"value\": 0}, {\"script\": \"BB_SurplusGun\", \"value\": 3}]";
    const string Run = "MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT";
    const string Leave = "MSGC2S_LEAVECOPYROOM";

    UITopRight_Btn bar;

    public HudTests()
    {
        UIFirstRecharge.State = 0;
        UIBeginActive.CheckBeginActive = UIBeginActive.HaveRedTip = UIRecActives.HaveRecActive = UIRecActives.HaveRedTip = false;
        UIWelfare.HaveRedTip = UITradeBattle.HaveRedTip = UIRankTitle.RedTip = UILottery.RedTip = UIRechargeSyetem.HaveRedTip = false;
        UIRevelry.HaveRevelryRedTip = false;
        UIQmKamPo.HaveThisActive = MoneyPurchaseMSG.HaveThisActive = 0;
        UISeckilling.nEndTime = 0;
        UITopRight_Btn.ClearSpecialEffectState();
        UITopRight_Btn.bHaveNPGift = false;
        LocalSetting.SetOnlineSetting("Key_BloodGG", -1);
        LocalSetting.SetOnlineSetting("Key_BloodCB", 1);
    }

    static string Script(int map, int type, string regions = "[]", string player = "")
    {
        return "MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {\"playerid\": $req.playerid, \"level\": 80, \"gold\": 50000, \"gem\": 1200, \"coupons\": 300, \"servertime\": $now, \"hotkey\": [0,0,0,0,0,0,0,0,0,0,1]" + player + "}\n"
            + "connect: MSGS2C_SCENE_INFO {\"mapid\": " + map + ", \"scenetype\": " + type + ", \"regions\": " + regions + "}\n"
            + Leave + ": MSGS2C_SCENE_INFO {\"mapid\": 1001, \"scenetype\": 0}\n";
    }

    void Start(string script)
    {
        TestGame.Start(script);
        TestGame.RunUntil(delegate { return TestGame.Shown(Bar); });
        bar = TestGame.Find(Bar).GetComponent<UITopRight_Btn>();
    }

    GameObject Go(string path) { return bar.transform.Find(path).gameObject; }
    bool On(string path) { return Go(path).activeInHierarchy; }
    string Pos(string path) { Vector3 p = Go(path).transform.localPosition; return p.x + "," + p.y; }
    void Click(string path) { TestGame.Click(Bar + "/" + path); }

    static int Sent(string name)
    {
        return TestGame.Server.Received.FindAll(delegate(string s) { return s.StartsWith("recv " + name + " "); }).Count;
    }

    /// <summary>The console output of act: windows without a view log their opening.</summary>
    static string Log(Action act)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try { act(); } finally { Console.SetOut(old); }
        return sw.ToString();
    }

    [Fact]
    public void LayoutChargeTopRowFunctionsAndSpecials()
    {
        UIBeginActive.CheckBeginActive = true;
        Start(Script(1001, 0) + "connect: CloudBuyServerInfo {\"activeEndTime\": $now+600}\n");
        Assert.True(On(F + "Btn_FirstRecharge"));
        Assert.False(On(F + "Btn_CumuRecharge") || On(F + "Btn_Recharge"));
        Assert.Equal("-240,0", Pos(F + "Btn_BeginActive"));
        // Function 53 opens at 85; the awake button is a special of the second row.
        Assert.False(On(A + "Btn_TradeBattleCity"));
        Assert.True(On(A + "Btn_CloudBuy") && On(F + "Btn_Awake"));
        Assert.Equal("0,-80", Pos(F + "Btn_Awake"));
        Assert.Equal("-320,0", Pos(A + "Btn_Auction"));
        Assert.Equal("-560,0", Pos(A + "Btn_Welfare"));
        Assert.Equal("-80,-80", Pos(A + "Btn_Lottery"));
        Assert.True(On(F + "Btn_FirstRecharge/effect_xuanzhuan"));
        Click(F + "Btn_FirstRecharge");
        Assert.False(On(F + "Btn_FirstRecharge/effect_xuanzhuan"));
    }

    [Fact]
    public void RedDotsFollowTheirFlags()
    {
        UIRecActives.HaveRecActive = true;
        Start(Script(1001, 0) + "connect: MSGS2C_MC_FSTCHARGE_QUERY {\"info\": {\"nStatus\": 1}}\n");
        Assert.True(On(F + "Btn_FirstRecharge/Icon_red") && On(F + "Icon_red"));
        UIFirstRecharge.State = 0;
        UIRankTitle.RedTip = true;
        UITopRight_Btn.up_red_tip = true;
        TestGame.Run(0.1f);
        Assert.True(On(A + "Btn_Rank/Icon_red") && On(F + "Icon_red"));
        Assert.False(On(F + "Btn_FirstRecharge/Icon_red") || On(A + "Btn_Welfare/Icon_red"));
        // The celebration lights the rec-active dot but is not a source of the all-dot.
        UIRankTitle.RedTip = false;
        UIRevelry.HaveRevelryRedTip = true;
        UITopRight_Btn.up_red_tip = true;
        TestGame.Run(0.1f);
        Assert.True(On(F + "Btn_RecActive/Icon_red"));
        Assert.False(On(F + "Icon_red") || On(A + "Btn_Rank/Icon_red"));
    }

    [Fact]
    public void ScaleButtonFoldsAndUnfoldsOnce()
    {
        Start(Script(1001, 0));
        TestGame.Run(0.3f);
        Transform all = Go("FunctionBtnList/Btn_All").transform;
        TweenRotation turn = Go(F + "Btn_Scale").GetComponent<TweenRotation>();
        Assert.Equal(Vector3.zero, all.localScale);
        Assert.Equal(new Vector3(0, 0, -180), turn.from);
        Click(F + "Btn_Scale");
        float mid = all.localScale.x;
        Assert.True(mid > 0f && mid < 1f);
        bar.TopRightBtnScale(false);
        TestGame.Run(0.02f);
        Assert.True(all.localScale.x > mid);
        TestGame.Run(0.2f);
        Assert.Equal(Vector3.one, all.localScale);
        Assert.Equal(new Vector3(0, 0, -180), turn.to);
        Click(F + "Btn_Scale");
        TestGame.Run(0.2f);
        Assert.Equal(Vector3.zero, all.localScale);
    }

    [Fact]
    public void ClicksOpenTheirWindows()
    {
        Start(Script(1001, 0));
        Click("Btn_HeadShow");
        TestGame.RunUntil(delegate { return TestGame.Shown("UIRoot/UIRoleProperty"); });
        Click(F + "Btn_FirstRecharge");
        TestGame.RunUntil(delegate { return Sent("MSGC2S_MC_FSTCHARGE_QUERY") == 1; });
        Assert.True(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIFirstRecharge));
        Click(F + "Btn_Awake");
        Assert.Equal("Go to the stone tablet in the starter town", TestGame.Text(Tip));
        QuestInfo job = new QuestInfo();
        job.m_nQuestType = EQuestType.QUESTTYPE_JOB;
        UnitySingleton<QuestManager>.Instance.NowQuestList.Add(job);
        Assert.Contains("UIAwakeSystem", Log(delegate { Click(F + "Btn_Awake"); }));
        UITopRight_Btn.bShowKFA = true;
        TestGame.Run(0.1f);
        Click(A + "Btn_KFActive");
        Assert.True(On(A + "Btn_KFActive/effect_xuanzhuan"));
        Assert.Contains("UIKFBoss", Log(delegate { TestGame.Run(0.2f); }));
        Assert.False(On(A + "Btn_KFActive/effect_xuanzhuan"));
        Assert.Equal(1, Sent("MSGC2S_MSERVERISLAND_GETRANKLIST") * Sent("MSGC2S_MSERVERISLAND_GETEXPBUFF"));
    }

    [Fact]
    public void ClicksRefusedInCrossServerScenesAndAtTenGuwu()
    {
        Start(Script(905, 9));
        bar.OnClick("Btn_Recharge");
        Assert.Equal("Recharge is not available in this scene", TestGame.Text(Tip));
        bar.OnClick("Btn_TradeBattleCity");
        Assert.Equal("The trade battle is not available in this scene", TestGame.Text(Tip));
        bar.OnClick("Btn_Awake");
        Assert.Equal("Not available here. Go to the main scene.", TestGame.Text(Tip));
        Start(Script(3201, 1, "[]", ", \"intdata\": [{\"key\": \"MUGUANG_01\", \"value\": 10}]"));
        UIExpRoomBuy.wantShowType = 0;
        Click(R + "Btn_RoomGuWu");
        Assert.Equal("Morale can be boosted 10 times at most", TestGame.Text(Tip));
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetIntData("MUGUANG_01", 9);
        Click(R + "Btn_RoomGuWu");
        Assert.Equal(3, UIExpRoomBuy.wantShowType);
    }

    string RoomShows(string script)
    {
        Start(script);
        TestGame.Run(1.1f);
        Transform list = Go("RoomBtnList").transform;
        string s = "";
        for (int i = 0; i < list.childCount; i++)
            if (list.GetChild(i).gameObject.activeSelf)
                s += list.GetChild(i).name + " ";
        return s.Trim();
    }

    [Fact]
    public void RoomListByMap()
    {
        Assert.Equal("Btn_leave Btn_RoomPower", RoomShows(Script(4502, 1)));
        Assert.Equal("Btn_leave Btn_KFActive", RoomShows(Script(905, 9)));
        Assert.Equal("Leave the event", Go(R + "Btn_leave/Lab").GetComponent<UILabel>().text);
        Assert.Equal("Btn_leave Btn_RoomGuWu", RoomShows(Script(3201, 1)));
        Assert.Equal("Btn_leave BtnRoomHelp BloodRoomBtn", RoomShows(Script(10002, 1, Regions)
            + "connect: MSGS2C_COPYROOM_BLOODWAR_DROP {\"rolename\": \"Anna\", \"goodsid\": 560003, \"num\": 2}\n"));
        Assert.Equal("x2", TestGame.Text(Bar + "/" + B + "Btn_GoldGun/Label"));
        Assert.True(On(B + "Btn_StartBlood") && !On(B + "Btn_StartBlood/Tip"));
        Assert.True(Go(B + "Btn_CallBoss").GetComponent<BoxCollider>().enabled);
        Click(B + "Btn_BloodRecord");
        Assert.Equal("Anna got Mount Scroll x2", TestGame.Text(Bar + "/" + R + "ObjBloodRecord/Panel/LabPro"));
        Assert.Equal("Btn_leave SCSWRoomBtn", RoomShows(Script(403, 5)
            + "connect: MSGS2C_MISC_DEVILLACEY_NPCSTATE {\"npcs\": [{\"nIndex\": 1, \"ulHP\": 250, \"ulMaxHP\": 1000}, {\"nIndex\": 2, \"ulMaxHP\": 1000}]}\n"));
        Assert.Equal(0.25f, Go(R + "SCSWRoomBtn/Btn_SC_Sz_1/Slider").GetComponent<UISlider>().value);
        Assert.True(On(R + "SCSWRoomBtn/Btn_SC_Sz_2/die") && !On(R + "SCSWRoomBtn/Btn_SC_Sz_3"));
        Assert.Equal("Btn_leave KFQYRoomBtn", RoomShows(Script(6001, 8)
            + "connect: MSGS2C_ACTIVE_STATE {\"activeid\": 30, \"state\": 4, \"endtime\": $now+1800}\n"));
        Assert.Matches("^00:(29:5\\d|30:00)$", TestGame.Text(Bar + "/" + R + "KFQYRoomBtn/UIKFQY_Time/lab"));
    }

    [Fact]
    public void BloodRoomPurchaseAsksUntilTicked()
    {
        Start(Script(10002, 1, Regions) + Run + ": MSGS2C_SCENE_REGION {\"script\": \"BB_GoldGun\", \"value\": 3}\n");
        Click(B + "Btn_GoldGun");
        Assert.Equal("Buy a gold gun for 100 coupons (or 100 gems)? Coupons are used first.", TestGame.Text(Box + "Label_Text"));
        TestGame.Click(Box + "Btn_Check");
        TestGame.Click(Box + "Btn_OK");
        TestGame.RunUntil(delegate { return TestGame.Text(Bar + "/" + B + "Btn_GoldGun/Label") == "x3"; });
        Click(B + "Btn_GoldGun");
        Assert.False(TestGame.Shown("UIRoot/UIMessageBox"));
        TestGame.RunUntil(delegate { return Sent(Run) == 2; });
    }

    string Buy(int type, long gold, long gem, long coupons)
    {
        UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(4).BuyType = type;
        GameCurrency.Gold = gold;
        GameCurrency.Gem = gem;
        GameCurrency.Coupons = coupons;
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, "");
        Click(B + "Btn_CallBoss");
        return TestGame.Text(Tip);
    }

    [Fact]
    public void BloodRoomCurrencyChecks()
    {
        Start(Script(10002, 1, "[{\"script\": \"BB_Start\", \"value\": 1}]"));
        Assert.Equal("", Buy(53, 0, 0, 500));
        Assert.Equal("", Buy(53, 0, 500, 0));
        Assert.Equal("You have no Gem", Buy(53, 0, 300, 300));
        Assert.Equal("You have no Gem", Buy(52, 0, 499, 0));
        Assert.Equal("", Buy(51, 500, 0, 0));
        Assert.Equal("You have no Gold", Buy(51, 499, 0, 0));
        Assert.Equal("Not enough currency", Buy(60, 1000, 1000, 1000));
        TestGame.RunUntil(delegate { return Sent(Run) == 3; });
    }

    [Fact]
    public void LeavingAndTimers()
    {
        Start(Script(10002, 1, Regions));
        Global.LifeTime = 5;
        Click(R + "Btn_leave");
        Assert.Equal("Leave the bloody battle? Unused guns are lost.", TestGame.Text(Box + "Label_Text"));
        TestGame.Click(Box + "Btn_OK");
        Assert.Equal(0, Global.LifeTime);
        MSGS2C_COPYROOM_EXITCOUNTDOWN exit = new MSGS2C_COPYROOM_EXITCOUNTDOWN();
        exit.seconds = 3;
        UnitySingleton<NetManager>.Instance.Dispatch(exit, "MSGS2C_COPYROOM_EXITCOUNTDOWN");
        TestGame.RunUntil(delegate { return On(R + "Time"); });
        Assert.Equal("Leaving the room in 2s", TestGame.Text(Bar + "/" + R + "Time"));
        Assert.Equal(0, Sent(Leave));
        TestGame.RunUntil(delegate { return On(F + "Btn_Scale"); }, 4f);
        Assert.Equal(1, Sent(Leave));
        bar.BtnScaleServerType(true, TopRightBtnType.Btn_Arena);
        Click(R + "Btn_LeaveArena");
        Assert.Equal("Leave the arena?", TestGame.Text(Box + "Label_Text"));
        TestGame.Click(Box + "Btn_OK");
        TestGame.RunUntil(delegate { return Sent(Leave) == 2; });
        UIKFQA.NeedClear = false;
        UITopRight_Btn.KFQY_QuestionTimer(2);
        TestGame.RunUntil(delegate { return UIKFQA.NeedClear; }, 2.1f);
        UIManager.TimeForNPG = 2f;
        UITopRight_Btn.bHaveNPGift = true;
        TestGame.RunUntil(delegate { return TestGame.Text(Bar + "/" + A + "Btn_NewPlayerGift/Lab_CountDown").StartsWith("00:00:0"); });
        Assert.False(On(A + "Btn_NewPlayerGift/effect") || On(A + "Btn_NewPlayerGift/Icon_red"));
        TestGame.RunUntil(delegate { return On(A + "Btn_NewPlayerGift/Icon_red"); }, 3f);
        Assert.True(On(A + "Btn_NewPlayerGift/effect"));
        Assert.Equal("Claim now", TestGame.Text(Bar + "/" + A + "Btn_NewPlayerGift/Lab_CountDown"));
    }
}
