/*
 * Exercises the HUD's top-right button bar end to end. Start runs the game against a script whose
 * first reply sets the player and whose connect reply picks the map, scene type and region values.
 * It then waits until the bar is shown and keeps its UITopRight_Btn in the bar field. The short
 * helpers resolve paths relative to that bar, so most assertions read a child's active state,
 * local position or label. S and Tip compare against the string table and the shared tip label.
 * Tests that call Start more than once reload the bar each time, and several tests set static
 * flags on other UI classes before Start or a Run so the bar picks them up.
 */
using GameEvent;
using UnityEngine;
using Xunit;
using static TestGame;

// The HUD's top-right bar (UITopRight_Btn) from the start against the server stand-in.
public class HudTests
{
    /// <summary>
    /// The bar's own path. Every other constant is relative to it, or builds on RoomBtns or
    /// AllBtns, except Box, which is a separate window under UIRoot.
    /// </summary>
    const string Bar = "UIRoot/UIMainHUD/UITopRight_Btn";
    const string BaseBtns = "FunctionBtnList/Btn_Base/";
    const string AllBtns = "FunctionBtnList/Btn_All/";
    const string RoomBtns = "RoomBtnList/";
    const string BloodBtns = RoomBtns + "BloodRoomBtn/";
    const string GiftBtns = AllBtns + "Btn_NewPlayerGift/";
    const string Box = "UIRoot/UIMessageBox";
    /// <summary>
    /// Region values for the blood room: two gold guns and three of the other gun. Single quotes
    /// are turned into double quotes by Start.
    /// </summary>
    const string Blood = "[{'script': 'BB_GoldGun', 'value': 2}, {'script': 'BB_SurplusGun', 'value': 3}]";
    const string RunScript = "MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT";
    const string Leave = "MSGC2S_LEAVECOPYROOM";

    UITopRight_Btn bar;

    /// <summary>
    /// Each test gets a new instance, so these two settings are written before every test, whatever
    /// an earlier test stored.
    /// </summary>
    public HudTests()
    {
        LocalSetting.SetOnlineSetting("Key_BloodGG", -1);
        LocalSetting.SetOnlineSetting("Key_BloodCB", 1);
    }

    /// <summary>
    /// The scene-info reply is sent on connect, so the map and scene type are known from the start.
    /// Leaving a room is answered with map 1001, which puts the player back where the room buttons
    /// hide. Any player text is spliced inside the player object, right after the servertime value,
    /// so it must begin with a comma, as in ", 'level': 50".
    /// </summary>
    static string Script(int map, int type, string regions = "[]", string player = "")
    {
        return "MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {'playerid': $req.playerid, 'level': 80, 'coupons': 300, 'servertime': $now" + player + "}\n"
            + "connect: MSGS2C_SCENE_INFO {'mapid': " + map + ", 'scenetype': " + type + ", 'regions': " + regions + "}\n"
            + Leave + ": MSGS2C_SCENE_INFO {'mapid': 1001}\n";
    }

    /// <summary>
    /// RunUntil waits for the bar to show instead of a fixed time. Calling Start again in the same
    /// test replaces bar with the newly shown one.
    /// </summary>
    void Start(string script)
    {
        TestGame.Start(script.Replace('\'', '"'));
        RunUntil(() => Shown(Bar));
        bar = Find(Bar).GetComponent<UITopRight_Btn>();
    }

    GameObject Go(string path) { return bar.transform.Find(path).gameObject; }
    bool On(string path) { return Go(path).activeInHierarchy; }
    /// <summary>
    /// Formats local x and y, so "-240,0" is the first row and "-80,-80" is one step down.
    /// </summary>
    string Pos(string path) { Vector3 p = Go(path).transform.localPosition; return p.x + "," + p.y; }
    void Click(string path) { TestGame.Click(Bar + "/" + path); }
    string Text(string path) { return Go(path).GetComponent<UILabel>().text; }
    /// <summary>
    /// S looks up a string-table entry by ID, so expected texts come from the same data the game
    /// shows.
    /// </summary>
    static string S(int id) { return UnitySingleton<DataManager>.Instance.GetString(id); }
    static string Tip() { return TestGame.Text("UIRoot/UITip/Label_Text"); }
    static string BoxText() { return TestGame.Text(Box + "/Label_Text"); }

    [Fact]
    public void LayoutAndChargePriority()
    {
        // The flag is set before Start so the bar includes Btn_BeginActive when it first lays out
        // its buttons.
        UIBeginActive.CheckBeginActive = true;
        Start(Script(1001, 0) + "connect: CloudBuyServerInfo {'activeEndTime': $now+600}\nconnect: MSGS2C_PRE_QUESTCUMURECHARGEINFO {'nEndDay': 3}\n"
            + "connect: MSGS2C_PURCHASE_STATE {'moneypurchase': 1}\nconnect: MSGS2C_TRADELEAGUE_INFO {'state': 3, 'myinfo': {'nGrade': 1}}\n");
        // Charge concatenates the names of the shown charge buttons. Comparing against a single
        // name therefore also fails when two of them are shown at once.
        Assert.Equal("Btn_FirstRecharge", Charge());
        Assert.Equal("-240,0", Pos(BaseBtns + "Btn_BeginActive"));
        Assert.False(On(AllBtns + "Btn_TradeBattleCity"));
        Assert.True(On(AllBtns + "Btn_CloudBuy"));
        Assert.True(On(AllBtns + "Btn_MoneyPurchase"));
        Assert.False(On(AllBtns + "Btn_DirectPurchase"));
        Assert.True(On(AllBtns + "Btn_KFActive/effect_xuanzhuan"));
        Assert.Equal("-80,-80", Pos(BaseBtns + "Btn_Awake"));
        Assert.Equal("-320,0", Pos(AllBtns + "Btn_Auction"));
        Assert.Equal("-160,-80", Pos(AllBtns + "Btn_Lottery"));
        Assert.True(On(BaseBtns + "Btn_FirstRecharge/effect_xuanzhuan"));
        Click(BaseBtns + "Btn_FirstRecharge");
        // Clicking the button turns off its rotating effect.
        Assert.False(On(BaseBtns + "Btn_FirstRecharge/effect_xuanzhuan"));
        // Charge priority: first recharge, then cumulative while it runs, then recharge.
        Receive(new MSGS2C_MC_FSTCHARGE_REWARD());
        Assert.Equal("Btn_CumuRecharge", Charge());
        Receive(new MSGS2C_PRE_QUESTCUMURECHARGEINFO());
        Assert.Equal("Btn_Recharge", Charge());
    }

    [Fact]
    public void RedDotsFollowTheirFlags()
    {
        Start(Script(1001, 0) + "connect: MSGS2C_MC_FSTCHARGE_QUERY {'info': {'nStatus': 1}}\n");
        // A dot on any button also lights the Icon_red on the base list, which shows as a summary.
        Assert.True(On(BaseBtns + "Btn_FirstRecharge/Icon_red") && On(BaseBtns + "Icon_red"));
        // Clearing State and raising the rank tip and up_red_tip takes effect at the next Run.
        UIFirstRecharge.State = 0;
        UIRankTitle.RedTip = UITopRight_Btn.up_red_tip = true;
        Run(0.1f);
        Assert.True(On(AllBtns + "Btn_Rank/Icon_red") && On(BaseBtns + "Icon_red"));
        Assert.False(On(BaseBtns + "Btn_FirstRecharge/Icon_red") || On(AllBtns + "Btn_Welfare/Icon_red"));
    }

    [Fact]
    public void ScaleButtonFoldsAndUnfoldsOnce()
    {
        Start(Script(1001, 0));
        Run(0.3f);
        Transform all = Go("FunctionBtnList/Btn_All").transform;
        TweenRotation turn = Go(BaseBtns + "Btn_Scale").GetComponent<TweenRotation>();
        // After 0.3s the full list is folded to scale zero and the arrow rotation starts at -180.
        Assert.Equal(Vector3.zero, all.localScale);
        Assert.Equal(-180f, turn.from.z);
        Click(BaseBtns + "Btn_Scale");
        float mid = all.localScale.x;
        // The list is taken mid-unfold, then TopRightBtnScale(false) is called. The scale must
        // keep growing past mid, so this call does not restart or reverse the running tween.
        bar.TopRightBtnScale(false);
        Run(0.02f);
        Assert.True(mid > 0f && all.localScale.x > mid);
        Run(0.2f);
        Assert.Equal(Vector3.one, all.localScale);
        Assert.Equal(-180f, turn.to.z);
        Click(BaseBtns + "Btn_Scale");
        Run(0.2f);
        Assert.Equal(Vector3.zero, all.localScale);
    }

    [Fact]
    public void ClicksOpenWindowsOrRefuse()
    {
        Start(Script(1001, 0));
        Click("Btn_HeadShow");
        RunUntil(() => Shown("UIRoot/UIRoleProperty"));
        Click(BaseBtns + "Btn_FirstRecharge");
        // The click both sends the first-recharge query and opens its window; RunUntil waits for
        // both.
        RunUntil(() => Sent("MSGC2S_MC_FSTCHARGE_QUERY") == 1 && Shown("UIRoot/UIFirstRecharge"));
        // Awake is refused with a tip until a job quest is offered; after that, the click logs the
        // opening of UIAwakeSystem.
        Click(BaseBtns + "Btn_Awake");
        Assert.Equal(S(530829), Tip());
        MSGS2C_QUEST_LIST quests = new MSGS2C_QUEST_LIST();
        quests.cangetlist.Add(new QuestCanGetInfo { nQuestType = EQuestType.QUESTTYPE_JOB });
        Receive(quests);
        Assert.Contains("UIAwakeSystem", Log(() => Click(BaseBtns + "Btn_Awake")));
        Click(AllBtns + "Btn_KFActive");
        Assert.Contains("UIKFBoss", Log(() => Run(0.2f)));
        // The counts cannot be negative, so their product is 1 only when each request was sent
        // exactly once.
        Assert.Equal(1, Sent("MSGC2S_MSERVERISLAND_GETRANKLIST") * Sent("MSGC2S_MSERVERISLAND_GETEXPBUFF"));
        Start(Script(905, 9));
        // On map 905 with scene type 9, recharge is refused with a tip. OnClick is called by name
        // here, not through TestGame.Click.
        bar.OnClick("Btn_Recharge");
        Assert.Equal(S(540100), Tip());
        Start(Script(3201, 1, "[]", ", 'intdata': [{'key': 'MUGUANG_01', 'value': 10}]"));
        Click(RoomBtns + "Btn_RoomGuWu");
        Assert.Equal(S(900209), Tip());
        // With MUGUANG_01 at 10 the button shows a tip; at 9 it opens the buy window with
        // wantShowType 3.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetIntData("MUGUANG_01", 9);
        Click(RoomBtns + "Btn_RoomGuWu");
        Assert.Equal(3, UIExpRoomBuy.wantShowType);
    }

    /// <summary>
    /// Runs 1.1s so room buttons that appear after a delay are included. It then lists, in child
    /// order, the names of RoomBtnList's direct children whose own active flag is set, separated by
    /// spaces.
    /// </summary>
    string RoomShows(string script)
    {
        Start(script);
        Run(1.1f);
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
        // The leave button's label is checked right after the map 905 room: its Lab shows string
        // 199966.
        Assert.Equal(S(199966), Text(RoomBtns + "Btn_leave/Lab"));
        Assert.Equal("Btn_leave Btn_RoomGuWu", RoomShows(Script(3201, 1)));
        Assert.Equal("Btn_leave BtnRoomHelp BloodRoomBtn", RoomShows(Script(10002, 1, Blood)
            + "connect: MSGS2C_COPYROOM_BLOODWAR_DROP {'rolename': 'Anna', 'goodsid': 560003, 'num': 2}\n"));
        // The blood room shows its start button while the BB_Start region value has not been sent.
        Assert.True(On(BloodBtns + "Btn_StartBlood"));
        Click(BloodBtns + "Btn_BloodRecord");
        // The drop message is logged as player name, item name from goodsid and count: "Anna got
        // Mount Scroll x2".
        Assert.Equal("Anna got Mount Scroll x2", Text(RoomBtns + "ObjBloodRecord/Panel/LabPro"));
        Assert.Equal("Btn_leave SCSWRoomBtn", RoomShows(Script(403, 5)
            + "connect: MSGS2C_MISC_DEVILLACEY_NPCSTATE {'npcs': [{'nIndex': 1, 'ulHP': 250, 'ulMaxHP': 1000}, {'nIndex': 2}]}\n"));
        // NPC 1 has 250 of 1000 HP, so its slider is 0.25. NPC 3 is absent from the message, so
        // its button stays hidden.
        Assert.Equal(0.25f, Go(RoomBtns + "SCSWRoomBtn/Btn_SC_Sz_1/Slider").GetComponent<UISlider>().value);
        Assert.False(On(RoomBtns + "SCSWRoomBtn/Btn_SC_Sz_3"));
        Assert.Equal("Btn_leave KFQYRoomBtn", RoomShows(Script(6001, 8)
            + "connect: MSGS2C_ACTIVE_STATE {'activeid': 30, 'endtime': $now+1800}\n"));
        // The event ends 1800s after the script's now. At least the 1.1s of RoomShows has passed,
        // so the label reads 30:00 or a few seconds under it.
        Assert.Matches("^00:(29:5\\d|30:00)$", Text(RoomBtns + "KFQYRoomBtn/UIKFQY_Time/lab"));
    }

    [Fact]
    public void LeavingAndTimers()
    {
        Start(Script(10002, 1, Blood));
        // Leaving the blood room first asks for confirmation; the exit countdown message then does
        // the leaving by itself.
        Click(RoomBtns + "Btn_leave");
        Assert.Equal(S(531089), BoxText());
        MSGS2C_COPYROOM_EXITCOUNTDOWN exit = new MSGS2C_COPYROOM_EXITCOUNTDOWN();
        exit.seconds = 3;
        Receive(exit);
        RunUntil(() => On(RoomBtns + "Time"));
        // With 3 seconds to go, the label reads 2s once it first shows, after a second has ticked
        // off.
        Assert.Equal("Leaving the room in 2s", Text(RoomBtns + "Time"));
        // The countdown ends, the leave request goes out, and the scripted reply returns to map
        // 1001, where Btn_Scale shows again; RunUntil allows 4s for that.
        RunUntil(() => On(BaseBtns + "Btn_Scale"), 4f);
        Assert.Equal(1, Sent(Leave));
        // The cross-server arena is a room: its Btn_leave asks and OK leaves.
        Receive(new MSGS2C_SCENE_INFO { mapid = 7001, scenetype = ServerSceneType.REGIONAI_TYPE_MSERVERARENA });
        Assert.True(On(RoomBtns + "Btn_leave"));
        Click(RoomBtns + "Btn_leave");
        Assert.Equal(S(150319), BoxText());
        TestGame.Click(Box + "/Btn_OK");
        RunUntil(() => Sent(Leave) == 2 && On(BaseBtns + "Btn_Scale"));
        // Switching the bar to arena mode brings up Btn_LeaveArena, which asks with a different
        // text; OK sends the third leave request.
        bar.BtnScaleServerType(true, TopRightBtnType.Btn_Arena);
        Click(RoomBtns + "Btn_LeaveArena");
        Assert.Equal(S(150253), BoxText());
        TestGame.Click(Box + "/Btn_OK");
        RunUntil(() => Sent(Leave) == 3);
        // Both timers step once a second.
        UITopRight_Btn.KFQY_QuestionTimer(2);
        Run(0.9f);
        Assert.False(UIKFQA.NeedClear);
        Run(1.2f);
        Assert.True(UIKFQA.NeedClear);
        UIManager.TimeForNPG = 2f;
        UITopRight_Btn.bHaveNPGift = true;
        // The new-player gift counts down from 2s. After 1.1s it shows a time with no dot or
        // effect; after 3.1s the ready text, dot and effect show.
        Run(1.1f);
        Assert.StartsWith("00:00:0", Text(GiftBtns + "Lab_CountDown"));
        Assert.False(On(GiftBtns + "effect") || On(GiftBtns + "Icon_red"));
        Run(2f);
        Assert.True(On(GiftBtns + "Icon_red") && On(GiftBtns + "effect"));
        Assert.Equal(S(190700), Text(GiftBtns + "Lab_CountDown"));
    }

    [Fact]
    public void SlotsAndListOrder()
    {
        // These flags are set before Start so the three specials are placed at the first layout.
        UIQmKamPo.HaveThisActive = 1;
        UISeckilling.nEndTime = uint.MaxValue;
        UIRecActives.HaveRecActive = true;
        Start(Script(1001, 0, "[]", ", 'level': 50"));
        // DefaultPos 3; three specials take slots 8 to 10; slot 17 moves to 19 on the third row.
        Assert.Equal("-240,0", Pos(AllBtns + "Btn_Auction"));
        Assert.Equal("-240,-80", Pos(AllBtns + "Btn_Rank"));
        Assert.Equal("-240,-160", Pos(AllBtns + "Btn_MoneyPurchase"));
        // A listed button is only switched; a new one goes in at pos, or last past the end.
        GameObject first = new GameObject("Btn_First"), last = new GameObject("Btn_Last");
        first.transform.parent = last.transform.parent = Go("FunctionBtnList/Btn_All").transform;
        bar.SetFBtnPos(Go(AllBtns + "Btn_Auction"), false, 9);
        bar.SetFBtnPos(first, true, 0);
        bar.SetFBtnPos(last, true, 99);
        bar.SortFBtn();
        Assert.Equal("-240,0", Pos(AllBtns + "Btn_First"));
        Assert.Equal("-400,-80", Pos(AllBtns + "Btn_Last"));
        Assert.Equal("-480,-80", Pos(AllBtns + "Btn_Auction"));
    }

    string Charge()
    {
        string s = "";
        foreach (string n in new string[] { "Btn_FirstRecharge", "Btn_CumuRecharge", "Btn_Recharge" })
            if (On(BaseBtns + n))
                s += n;
        return s;
    }

    string Buy(int type, long gold, long gem, long coupons)
    {
        // The call-boss script's BuyType and the three currencies are set directly, then the tip
        // is cleared with an empty system tip. An empty result therefore means the click showed no
        // refusal tip.
        UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(4).BuyType = type;
        GameCurrency.Gold = gold;
        GameCurrency.Gem = gem;
        GameCurrency.Coupons = coupons;
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, "");
        Click(BloodBtns + "Btn_CallBoss");
        return Tip();
    }

    [Fact]
    public void BloodRoomPurchasesAndCurrency()
    {
        Start(Script(10002, 1, "[{'script': 'BB_GoldGun', 'value': 2}, {'script': 'BB_Start', 'value': 1}]")
            + RunScript + ": MSGS2C_SCENE_REGION {'script': 'BB_GoldGun', 'value': 3}\n");
        // The first gold-gun click asks for confirmation. Ticking Btn_Check and pressing OK sends
        // the script, and the scripted reply raises the count to x3.
        Click(BloodBtns + "Btn_GoldGun");
        Assert.Equal("Buy a gold gun for 100 coupons (or 100 gems)? Coupons are used first.", BoxText());
        TestGame.Click(Box + "/Btn_Check");
        TestGame.Click(Box + "/Btn_OK");
        RunUntil(() => Text(BloodBtns + "Btn_GoldGun/Label") == "x3");
        // After the box was checked, the next click sends at once without asking.
        Click(BloodBtns + "Btn_GoldGun");
        Assert.False(Shown(Box));
        RunUntil(() => Sent(RunScript) == 2);
        // With type 53, 500 gems pass, but 300 gems plus 300 coupons do not, so coupons do not
        // make up the gap there. Types 52 and 51 refuse 499 gems and 499 gold. Type 60 shows tip
        // 150486 and still sends a request, the third in total.
        Assert.Equal("", Buy(53, 0, 500, 0));
        Assert.Equal("You have no Gem", Buy(53, 0, 300, 300));
        Assert.Equal("You have no Gem", Buy(52, 0, 499, 0));
        Assert.Equal("You have no Gold", Buy(51, 499, 0, 0));
        Assert.Equal(S(150486), Buy(60, 1000, 1000, 1000));
        RunUntil(() => Sent(RunScript) == 3);
    }
}
