/*
 * Covers the recharge-activity window, with its tab strip and Our Treasure panel, and the
 * first-recharge window, against a scripted server. Start wraps the given rules with a player-info
 * reply carrying the occupation and server time, and Open waits until a chosen widget shows. GoWay
 * calls the window's private static SetGoWayInfo by reflection, the way a link from elsewhere
 * would. Treasure is a three-tier Our Treasure reply that several tests reuse, both pushed at
 * connect and returned for the info request.
 */
using System.Reflection;
using GameDefine;
using Xunit;
using static TestGame;

/// <summary>
/// The recharge-activity and first-recharge windows from the start. Scripts use ' for ".
/// </summary>
public class RechargeTests
{
    const string W = "UIRoot/UIRecActives/";
    const string Tabs = W + "Toggles/";
    const string OT = W + "UIOurTreasure/";
    const string FR = "UIRoot/UIFirstRecharge/";
    const string HudFirstRecharge = "UIRoot/UIMainHUD/UITopRight_Btn/FunctionBtnList/Btn_Base/Btn_FirstRecharge";
    // Tiers: 1 claimed (two goods), 2 claimable (a 0 id between two goods), 3 not reached.
    const string Treasure = "MSGS2C_MC_OURTREASURE_INFO {'nActivtyTime': 3660, 'nAllGem': 62000, 'nPresonGem': 680, 'num': 3, 'data': ["
        + "{'nSysID': 1, 'nState': 2, 'arrRwdID': [560001, 560002], 'arrRwdCount': [50, 9]}, "
        + "{'nSysID': 2, 'nState': 1, 'arrRwdID': [560001, 0, 560003], 'arrRwdCount': [100, 0, 1]}, "
        + "{'nSysID': 3, 'arrRwdID': [560003], 'arrRwdCount': [2]}]}";
    /// <summary>
    /// Every claim under these rules succeeds with result 1.
    /// </summary>
    const string TreasureRules = "connect: " + Treasure + "\nMSGC2S_MC_OURTREASURE_INFO: " + Treasure
        + "\nMSGC2S_MC_OURTREASURE_GETREWARD: MSGS2C_MC_OURTREASURE_GETREWARD {'id': $req.id, 'result': 1}";

    static void Start(int occupation, params string[] rules)
    {
        TestGame.Start(("MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {'playerid': $req.playerid, 'occupation': " + occupation
            + ", 'servertime': $now}\n" + string.Join("\n", rules)).Replace('\'', '"'));
    }

    static void Open(UI_ID_NAME id, string shown)
    {
        UnitySingleton<UIManager>.Instance.Open(id);
        RunUntil(delegate { return Shown(shown); });
    }

    static void GoWay(int type)
    {
        // SetGoWayInfo is non-public, so it is looked up by name at run time. After a rename,
        // GetMethod returns null and the Invoke call throws.
        typeof(UIRechargeActive).GetMethod("SetGoWayInfo", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { new GoWayInfo { SpecialType = type } });
        Run(0.1f);
    }

    [Fact]
    public void OpenShowsTabsWithDataStackedAndOpensTheFirst()
    {
        // Only cost data arrives, for DayCost (nType 1) and TCost (nType 0), plus the treasure
        // data.
        Start(1, "connect: MSGS2C_PRE_QUESTCUMUCOSTINFO {'nType': 1, 'nValue': 120, 'canlist': [3]}",
            "connect: MSGS2C_PRE_QUESTCUMUCOSTINFO {'nType': 0, 'nValue': 900}", TreasureRules);
        Open(UI_ID_NAME.UIRecActives, W + "UIRecAcitves");

        foreach (string tab in new string[] { "Toggle_DayRecharge", "Toggle_TRecharge", "Toggle_RRank", "Toggle_CRank", "Toggle_Revelry" })
            Assert.False(Shown(Tabs + tab), tab);
        // Tabs without data hide, and the shown ones stack from y 0 downward in steps of 90.
        Assert.Equal(0f, Find(Tabs + "Toggle_DayCost").transform.localPosition.y);
        Assert.Equal(-90f, Find(Tabs + "Toggle_TCost").transform.localPosition.y);
        Assert.Equal(-180f, Find(Tabs + "Toggle_OurTreasure").transform.localPosition.y);
        // The first shown tab opens and asks for its data with nType 1. Its canlist [3] gives it a
        // red tip, while TCost has no canlist and no tip.
        Assert.True(Shown(Tabs + "Toggle_DayCost/sprCheck"));
        Assert.Equal(1, Sent("MSGC2S_PRE_QUESTCUMUCOSTINFO {\"nType\":1}"));
        Assert.Equal("120", Text(W + "UIRecAcitves/Label_Value"));
        Assert.True(Shown(Tabs + "Toggle_DayCost/sprRedTip"));
        Assert.False(Shown(Tabs + "Toggle_TCost/sprRedTip"));
        Assert.True(Shown(Tabs + "Toggle_OurTreasure/sprRedTip"));
    }

    [Fact]
    public void EndedRevelryHidesItsTabAndTotalsAskForNType0()
    {
        // Revelry ended 10 s ago, so its tab hides. TRecharge opens and asks for its totals with
        // nType 0.
        Start(1, "connect: MSGS2C_PRE_QUESTCUMURECHARGEINFO {'nType': 0, 'nValue': 2680}",
            "connect: MSGS2C_PRE_QUESTREVELRYINFO {'nValue': 5, 'nStartTime': $now-7200, 'nEndTime': $now-10}");
        Open(UI_ID_NAME.UIRecActives, W + "UIRecAcitves");

        Assert.False(Shown(Tabs + "Toggle_Revelry"));
        Assert.True(Shown(Tabs + "Toggle_TRecharge/sprCheck"));
        Assert.Equal(1, Sent("MSGC2S_PRE_QUESTCUMURECHARGEINFO {\"nType\":0}"));
    }

    [Fact]
    public void TabClicksAndGoWayLinks()
    {
        Start(1, "connect: MSGS2C_PRE_QUESTCUMURECHARGEINFO {'nType': 1, 'nValue': 300}",
            "connect: MSGS2C_PRE_QUESTRANKINFO {'nType': 0, 'data': [{'rank': 1, 'rolename': 'Anna', 'value': 9800}]}",
            "connect: MSGS2C_PRE_QUESTREVELRYINFO {'nValue': 5, 'nStartTime': $now-60, 'nEndTime': $now+3600}");
        Open(UI_ID_NAME.UIRecActives, W + "UIRecAcitves");

        // Switching tabs shows the rank panel and hides the previous one.
        Click(Tabs + "Toggle_RRank");
        Assert.True(Shown(W + "UIRecRank"));
        Assert.False(Shown(W + "UIRecAcitves"));
        Assert.True(Shown(Tabs + "Toggle_RRank/sprCheck"));
        Assert.Equal("Anna", Text(W + "UIRecRank/List/Row0/Label_Name"));
        Click(Tabs + "Toggle_DayRecharge");
        Click(Tabs + "Toggle_DayRecharge");
        Assert.Equal(2, Sent("MSGC2S_PRE_QUESTCUMURECHARGEINFO {\"nType\":1}"));

        // GoWay with the window open switches it to the Revelry tab.
        GoWay((int)UIRecAcitve_Type.RevelryActive);
        Assert.True(Shown(W + "UIRevelry"));
        Assert.True(Shown(Tabs + "Toggle_Revelry/sprCheck"));

        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIRecActives);
        // With the window closed, GoWay shows nothing, but the next opening starts on the rank
        // tab.
        GoWay((int)UIRecAcitve_Type.RechargeRankA);
        Assert.False(Shown(W + "UIRecRank"));
        Open(UI_ID_NAME.UIRecActives, W + "UIRecRank");
        Assert.True(Shown(Tabs + "Toggle_RRank/sprCheck"));
    }

    [Fact]
    public void OurTreasureShowsTotalsTimeAndTiers()
    {
        Start(1, TreasureRules);
        Open(UI_ID_NAME.UIRecActives, OT + "Panel");

        // The panel asks for treasure info when shown, even though connect already pushed it.
        Assert.Equal(1, Sent("MSGC2S_MC_OURTREASURE_INFO {}"));
        Assert.Equal("My recharge: 680", Text(OT + "LabPersonRecharge"));
        Assert.Equal("Server recharge: 62000", Text(OT + "LabServerRecharge"));
        Assert.Equal("Time left: 01:01", Text(OT + "LabActiveInfo"));
        // Tier 1 (state 2) shows IsGet, tier 2 (state 1) shows the claim button, and tier 3 (no
        // state) shows UnReach. Goods widgets are zero-based, so row 0's second goods, count 9,
        // sits in ItemRW_1. In row 1 the 0 id hides ItemRW_1.
        Assert.True(Shown(OT + "Panel/Row0/IsGet"));
        Assert.Equal("9", Text(OT + "Panel/Row0/ItemRW_1/Label_Num"));
        Assert.False(Shown(OT + "Panel/Row0/ItemRW_2"));
        Assert.True(Shown(OT + "Panel/Row1/Btn_GetReward"));
        Assert.False(Shown(OT + "Panel/Row1/ItemRW_1"));
        Assert.Equal("Icon_MountScroll", Find(OT + "Panel/Row1/ItemRW_2/Sprite_Icon").GetComponent<UISprite>().spriteName);
        Assert.True(Shown(OT + "Panel/Row2/UnReach"));
        Assert.False(Shown(OT + "Panel/Row3"));
        Assert.True(Shown(Tabs + "Toggle_OurTreasure/sprRedTip"));
    }

    [Fact]
    public void ClaimMarksTierClaimedAndTimeCountsDown()
    {
        Start(1, TreasureRules);
        Open(UI_ID_NAME.UIRecActives, OT + "Panel");

        // The claim sends nSysID 2 as id. Success turns the row to IsGet and clears the tab's red
        // tip, since no tier is left to claim.
        Click(OT + "Panel/Row1/Btn_GetReward");
        RunUntil(delegate { return Shown(OT + "Panel/Row1/IsGet"); });
        Assert.Equal(1, Sent("MSGC2S_MC_OURTREASURE_GETREWARD {\"id\":2}"));
        Assert.False(Shown(OT + "Panel/Row1/Btn_GetReward"));
        Assert.False(Shown(Tabs + "Toggle_OurTreasure/sprRedTip"));
        // The time counts down, and 3600 s left shows as 01:00.
        RunUntil(delegate { return Text(OT + "LabActiveInfo") == "Time left: 01:00"; });
    }

    [Fact]
    public void FailedClaimKeepsTierAndEndedTreasureClosesWithTip()
    {
        // At connect, tier 2 is claimable, but the info request answers with time 0.
        Start(1, "connect: " + Treasure, "MSGC2S_MC_OURTREASURE_INFO: " + Treasure.Replace("3660", "0"));
        // A failed claim (result 0) leaves the red tip on.
        Receive(new MSGS2C_MC_OURTREASURE_GETREWARD { id = 2, result = 0 });
        Assert.True(UIOurTreasure.HaveRedTip);

        // With time 0 the panel does not show, a tip says the activity has ended, and the red tip
        // clears.
        Open(UI_ID_NAME.UIRecActives, W + "Toggles");
        RunUntil(delegate { return Shown("UIRoot/UITip"); });
        Assert.False(Shown(OT + "Panel"));
        Assert.Equal("Our Treasure has ended", Text("UIRoot/UITip/Label_Text"));
        Assert.False(UIOurTreasure.HaveRedTip);
        Assert.False(Shown(Tabs + "Toggle_OurTreasure/sprRedTip"));
    }

    [Fact]
    public void HelpAndRechargeThatReopensThisWindow()
    {
        Start(1, TreasureRules);
        Open(UI_ID_NAME.UIRecActives, OT + "Panel");

        Click(OT + "Btn_Help");
        Assert.Equal("Help", Text("UIRoot/UIHelp/Label_Title"));
        Assert.StartsWith("Recharge to raise the server total.\nA tier", Text("UIRoot/UIHelp/Label_Text"));
        // Log captures what the click logs, and the recharge button is expected to name
        // UIRechargeSystem there.
        Assert.Contains("UIRechargeSystem", Log(delegate { Click(OT + "Btn_Recharge"); }));

        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIRecActives);
        // Hiding the recharge-system window after this one was closed brings the treasure panel
        // back.
        UnitySingleton<UIManager>.Instance.OnWindowHide(UI_ID_NAME.UIRechargeSystem);
        RunUntil(delegate { return Shown(OT + "Panel"); });
    }

    [Fact]
    public void FirstRechargeShowsRewardsAndClaims()
    {
        string goods = "{'orgname': 560001, 'count': 200}, {'orgname': 560002, 'count': 7}";
        // nStatus 1 with the two goods repeated three times makes six items. Item_Goods3 is the
        // second goods of the second repeat, so its count is 7.
        Start(1, "MSGC2S_MC_FSTCHARGE_QUERY: MSGS2C_MC_FSTCHARGE_QUERY {'info': {'nStatus': 1, 'goodsList': [" + goods + ", " + goods + ", " + goods + "]}}",
            "MSGC2S_MC_FSTCHARGE_REWARD: MSGS2C_MC_FSTCHARGE_REWARD {}");
        RunUntil(delegate { return Shown(HudFirstRecharge); });
        Click(HudFirstRecharge);
        RunUntil(delegate { return Shown(FR + "btn_Get") && Text(FR + "btn_Get/Label") != ""; });
        Assert.Equal(1, Sent("MSGC2S_MC_FSTCHARGE_QUERY {}"));

        Assert.Equal("Title_BigSpender", Find(FR + "Title/ThisTitle").GetComponent<UISprite>().spriteName);
        Assert.Equal("Power 8800", Text(FR + "Label_Value"));
        Assert.True(Shown(FR + "ModelPos/Mpos_Character/MPos/Warrior_Gold"));
        Assert.True(Shown(FR + "ModelPos/Mpos_Weapon/MPos/Sword_Gold"));
        Assert.Equal("7", Text(FR + "Item_Goods3/Label_Num"));
        Assert.Equal("Claim", Text(FR + "btn_Get/Label"));

        // Claiming sends the reward request, hides the button and shows SprGet.
        Click(FR + "btn_Get");
        RunUntil(delegate { return !Shown(FR + "btn_Get"); });
        Assert.Equal(1, Sent("MSGC2S_MC_FSTCHARGE_REWARD {}"));
        Assert.True(Shown(FR + "SprGet"));
    }

    [Fact]
    public void FirstRechargeBeforePaymentWithNamedTitleNoPowerAndNoModels()
    {
        // The reply has no nStatus, so the button reads Recharge, opens the recharge system and
        // sends no reward request.
        Start(2, "connect: MSGS2C_MC_FSTCHARGE_QUERY {'info': {'goodsList': [{'orgname': 560003, 'count': 1}]}}");
        TitleInfo title = UnitySingleton<DataManager>.Instance.GetTitle();
        // The title is changed before opening: medalID 5702 gives the named title in red, and a
        // Zhandouli of 0 leaves Power with no number.
        title.medalID = 5702;
        title.Zhandouli = 0;
        Open(UI_ID_NAME.UIFirstRecharge, FR + "Item_Goods0");

        Assert.Equal("[ff0000]Big Spender[-]", Text(FR + "Title/ThisTitleDes"));
        Assert.Equal("Power ", Text(FR + "Label_Value"));
        Assert.False(Shown(FR + "ModelPos/Mpos_Character"));
        Assert.False(Shown(FR + "ModelPos/Mpos_Weapon"));
        Assert.False(Shown(FR + "Item_Goods1"));
        Assert.Equal("Recharge", Text(FR + "btn_Get/Label"));
        Assert.Contains("UIRechargeSystem", Log(delegate { Click(FR + "btn_Get"); }));
        Assert.Equal(0, Sent("MSGC2S_MC_FSTCHARGE_REWARD {}"));
    }
}
