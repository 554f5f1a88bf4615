/*
 * Drives the arena window from a fresh start against the scripted server, then checks its tabs,
 * buttons and tips. Start builds a player-info reply whose server time falls on the 10th of the
 * given month, appends the Arena script and eight ranking rows, opens the window and waits for the
 * honour list. Tests then click through TestGame and push more messages with Receive. A shown tab
 * does not pick those messages up, so tests call Reshow before reading it again.
 */
using System;
using Xunit;
using static TestGame;

/// <summary>
/// The season window and its tabs from the start. Scripts use ' for ". Config: season 4 is 2026-12,
/// its goals need 100..2000 honour and 10 matches; Silver is 1000-1499, King 2000-3000.
/// </summary>
public class SeasonTests
{
    /// <summary>
    /// Object paths under the scene root; each constant below extends W, and the tests append child
    /// names to them.
    /// </summary>
    const string W = "UIRoot/UIKFBattleField/";
    const string Tab = W + "Panel_btn/btn_";
    const string ZC = W + "UIKfbf_ZC/";
    const string Btns = ZC + "BtnList/";
    const string Match = ZC + "UIKfbfMatch/";
    /// <summary>
    /// JL is a row prefix: JL + 1 + "/Label_Honor" reads the honour label of Item_JLGlory1.
    /// </summary>
    const string JL = W + "UIKfbf_JL/Panel/Item_JLGlory";
    const string MRT = W + "UIKfbf_MRT/";
    const string MB = W + "UIKfbf_MB/";
    const string Box = "UIRoot/UIMessageBox/";
    // Arena open, score 1200, honour 600, 6 matches, 5 attempts left, 2 of 3 bought; podium "Ace"
    // and "Blade" (base64 MSGS2C_PLAYER_INFO bodies), third empty; goal 402 and season 2 claimed.
    const string Arena = "connect: MSGS2C_ACTIVE_STATE {'activeid': 58, 'state': 4}\n"
        + "connect: MSGS2C_MSERVERARENA_HONORSCORE {'score': 1200, 'honor': 600}\n"
        + "connect: MSGS2C_MSERVERARENA_WININFO {'paramcount': 6}\n"
        + "connect: KFZCTOP3PlayerInfo {'num1': 1, 'ScoreDan1': 4, 'data1': 'EgNBY2UYWg==', 'num2': 1, 'data2': 'EgVCbGFkZRhV'}\n"
        + "connect: MSGS2C_MSERVERARENA_ALLSEASONSTATE {'data': [{'seasonid': 2, 'isget': 1}, {'seasonid': 3}]}\n"
        + "MSGC2S_PLAYER_INFO: MSGS2C_INTDATA {'data': [{'key': 'KFZC_Left', 'value': 5}, {'key': 'KFZC_Buy', 'value': 2}]}\n"
        + "MSGC2S_MSERVERARENA_HONORREWARD_LIST: MSGS2C_MSERVERARENA_HONORREWARD_LIST {'data': [402]}\n"
        + "MSGC2S_MSERVERARENA_MATCH: MSGS2C_MSERVERARENA_MATCH {'state': 1}\n"
        + "MSGC2S_MSERVERARENA_CANCELMATCH: MSGS2C_MSERVERARENA_MATCH {}\n"
        + "MSGC2S_MSERVERARENA_WORLDTOP100_REWARD: MSGS2C_MSERVERARENA_WORLDTOP100_REWARD {'seasonid': $req.seasonid}\n"
        + "MSGC2S_MSERVERARENA_WORLDTOP100_LIST: MSGS2C_MSERVERARENA_WORLDTOP100_LIST {'seasonid': $req.seasonid, 'paramcount': 20, 'wincount': 7, 'score': 1200, 'num': 8, 'data': [";

    /// <summary>
    /// xUnit makes one instance per test, so this runs before each test. The statics reset keeps
    /// fields that start with a collection, so the arena data is cleared here, and Kfzc_buy is set
    /// back to -1 so a value stored by an earlier test does not carry over.
    /// </summary>
    public SeasonTests()
    {
        MyKFBattleFieldInfo.ClearData();
        LocalSetting.SetOnlineSetting("Kfzc_buy", -1);
    }

    /// <summary>
    /// The year and month set the server time: Start(2026, 12) sends 2026-12-10 00:00 UTC as Unix
    /// seconds, which the tests treat as season 4. Single quotes become double quotes only after
    /// the script is joined, so extra may use them too.
    /// </summary>
    static void Start(int year, int month, string extra = "")
    {
        // Eight rows, P1 to P8, close the top-100 list that Arena leaves open, matching its 'num':
        // 8; the "]}" after rows ends that line.
        string rows = "{'rolename': 'P1'}";
        for (int i = 2; i <= 8; i++)
            rows += ", {'rolename': 'P" + i + "'}";
        TestGame.Start(("MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {'playerid': $req.playerid, 'gem': 1200, 'servertime': "
            + new DateTimeOffset(year, month, 10, 0, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds() + "}\n" + Arena + rows + "]}\n" + extra).Replace('\'', '"'));
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFBattleField);
        // An honour list with entries is taken as the window having its data; RunUntil throws
        // TimeoutException after five seconds of both game and real time.
        RunUntil(delegate { return MyKFBattleFieldInfo.HonourList.Count > 0; });
    }

    // Shows the tab again (through another one) to read the data that came since.
    static void Reshow(string tab)
    {
        // MRT is the detour for every other tab and ZC for MRT itself, so the two clicks always
        // leave the tab and return to it.
        Click(Tab + (tab == "MRT" ? "ZC" : "MRT"));
        Click(Tab + tab);
    }

    static void Until(string path, string text)
    {
        // Shown is checked first because Text throws ArgumentException when the object is absent.
        RunUntil(delegate { return Shown(path) && Text(path) == text; });
    }

    static void Scroll(string tab, float by)
    {
        // tab must end in "/", as the W-based constants do, since "Panel" is appended directly.
        Find(tab + "Panel").GetComponent<UIScrollView>().Scroll(by);
    }

    static float Bar()
    {
        return Find(ZC + "Slider").GetComponent<UISlider>().value;
    }

    static string Tip()
    {
        return Text("UIRoot/UITip/Label_Text");
    }

    /// <summary>
    /// Reads rows 1 to 6 in shown order, so honours needs at least six entries or indexing throws.
    /// </summary>
    static void AssertHonours(params string[] honours)
    {
        for (int i = 0; i < 6; i++)
            Assert.Equal(honours[i], Text(JL + (i + 1) + "/Label_Honor"));
    }

    [Fact]
    public void OpenShowsArenaPodiumAndRedDots()
    {
        Start(2026, 12);
        Assert.True(Shown(W + "UIKfbf_ZC"));
        // The first podium player from the server is expected in the Podium2 slot and the second
        // in Podium1; with no third player, slot 3 shows NoOne.
        Assert.Equal("Ace", Text(ZC + "RankList/Item_ZcPodium2/Info/Label_Name"));
        Assert.Equal("Blade", Text(ZC + "RankList/Item_ZcPodium1/Info/Label_Name"));
        Assert.True(Shown(ZC + "RankList/Item_ZcPodium3/NoOne"));
        foreach (string tab in new string[] { "ZC", "JL", "MRT" })
            Assert.True(Shown(Tab + tab + "/RedTip"));
        // Opening the window requests the honour reward list exactly once.
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_HONORREWARD_LIST"));
    }

    [Fact]
    public void TabsShowOneAndCloseCancelsMatching()
    {
        Start(2026, 12);
        string[] tabs = { "ZC", "JL", "MB", "MRT" };
        foreach (string tab in tabs)
        {
            Click(Tab + tab);
            foreach (string other in tabs)
                Assert.Equal(other == tab, Shown(W + "UIKfbf_" + other));
            Assert.True(Shown(Tab + tab + "/Check"));
        }
        // After a 130 scroll and a second click on the JL tab that is already shown, row 1 is
        // expected to read 200, not the 100 it shows unscrolled.
        Click(Tab + "JL");
        Scroll(W + "UIKfbf_JL/", 130);
        Click(Tab + "JL");
        Assert.Equal("200", Text(JL + "1/Label_Honor"));

        Click(Tab + "ZC");
        Click(Btns + "btnKSPP");
        RunUntil(delegate { return Shown(Btns + "btnQXPP"); });
        // Cancelled: the countdown, now hidden, stops with the match state.
        Click(Btns + "btnQXPP");
        RunUntil(delegate { return Shown(Btns + "btnKSPP"); });
        UILabel countdown = Find(ZC + "BtnList").transform.FindChild("btnQXPP/Lab1").GetComponent<UILabel>();
        // The label belongs to the now hidden cancel button; its text must stay the same over 3 s
        // of game time.
        string stopped = countdown.text;
        Run(3);
        Assert.Equal(stopped, countdown.text);
        Click(Btns + "btnKSPP");
        RunUntil(delegate { return Shown(Btns + "btnQXPP"); });
        Click(W + "btn_Close");
        Assert.False(Shown("UIRoot/UIKFBattleField"));
        // One cancel comes from the button and another from closing the window while matching, so
        // the count passes 1.
        Assert.True(Sent("MSGC2S_MSERVERARENA_CANCELMATCH") > 1);
    }

    [Fact]
    public void ArenaTabShowsDanAttemptsAndBuyButton()
    {
        Start(2026, 12);
        // Score 1200 lies in Silver's 1000-1499, and the bar is (1200 - 1000) / 500 = 0.4, with
        // the span taken as 500 wide.
        Assert.Equal("Silver", Text(ZC + "Slider/Reduced_lab"));
        Assert.Equal(0.4f, Bar(), 4);
        // The 5 comes from KFZC_Left in the Arena script.
        Assert.Equal("5", Text(ZC + "Lab_Num"));
        Assert.True(Shown(Btns + "btnAddNum"));
        MSGS2C_INTDATA bought = new MSGS2C_INTDATA();
        bought.data.Add(new IntDataInfo { key = "KFZC_Buy", value = 3 });
        // KFZC_Buy at 3 means all 3 purchases are used, so the buy button hides.
        Receive(bought);
        Assert.False(Shown(Btns + "btnAddNum"));
    }

    [Fact]
    public void MatchingInATeamCountsDownAndShowsTheOpponent()
    {
        // The extra team-info line puts the player in a team, so matching first asks to leave it.
        Start(2026, 12, "connect: MSGS2C_TEAM_INFO {'leaderid': 10002}");
        Click(Btns + "btnKSPP");
        Assert.Equal("You are in a team. Leave it and start matching?", Text(Box + "Label_Text"));
        Assert.Equal(0, Sent("MSGC2S_MSERVERARENA_MATCH"));
        Click(Box + "Btn_OK");
        Assert.Equal(1, Sent("MSGC2S_LEAVETEAM"));
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_MATCH"));
        RunUntil(delegate { return Shown(Match + "playerJia"); });
        Until(Btns + "btnQXPP/Lab1", "Matching... 29s");
        Assert.False(Shown(ZC + "RankList"));

        Receive(new MSGS2C_MSERVERARENA_MATCHRESULT { rolename = "Rival" });
        Assert.Equal("Rival", Text(Match + "player2/Lab_Name"));
        Assert.False(Shown(Match + "playerJia"));
        // After 30 s of game time following the result, one cancel is expected and the start
        // button returns.
        Run(30f);
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_CANCELMATCH"));
        Assert.True(Shown(Btns + "btnKSPP"));
    }

    [Fact]
    public void MatchingRefusedOutsideTheActivityOrWithoutAttempts()
    {
        Start(2026, 12);
        MSGS2C_INTDATA none = new MSGS2C_INTDATA();
        none.data.Add(new IntDataInfo { key = "KFZC_Left", value = 0 });
        Receive(none);
        // With attempts at 0 the attempts tip comes first; state 3 for activity 58 then gives the
        // closed tip, and neither click sends a match request.
        Click(Btns + "btnKSPP");
        Assert.Equal("No attempts left", Tip());
        Receive(new MSGS2C_ACTIVE_STATE { activeid = 58, state = 3 });
        Click(Btns + "btnKSPP");
        Assert.Equal("The arena is not open now", Tip());
        Assert.Equal(0, Sent("MSGC2S_MSERVERARENA_MATCH"));
    }

    [Fact]
    public void BuyingConfirmsUntilTickedAndNeedsGems()
    {
        Start(2026, 12);
        Click(Btns + "btnAddNum");
        // Purchases left is 1 because Arena reports 2 of 3 bought.
        Assert.Equal("Buy 1 attempt for 50 gems? (Purchases left: 1)", Text(Box + "Label_Text"));
        // Ticking the box before OK makes later buys skip the box, as the second click shows.
        Click(Box + "Btn_Check");
        Click(Box + "Btn_OK");
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_BUYCOUNT"));
        Click(Btns + "btnAddNum");
        Assert.False(Shown("UIRoot/UIMessageBox"));
        Assert.Equal(2, Sent("MSGC2S_MSERVERARENA_BUYCOUNT"));
        // 49 gems is below the 50 cost, so the tip shows and no third request goes out.
        GameCurrency.Gem = 49;
        Click(Btns + "btnAddNum");
        Assert.Equal("You have no Gem", Tip());
        Assert.Equal(2, Sent("MSGC2S_MSERVERARENA_BUYCOUNT"));
    }

    [Fact]
    public void RewardsTabSortsGoalsAndShowsHonourAndEndDay()
    {
        Start(2026, 12);
        Click(Tab + "JL");
        Assert.Equal("Honour 600", Text(W + "UIKfbf_JL/Lab_GloryNum"));
        // The end date is the last day of the server-time month, 2026-12-31.
        Assert.Equal("Season ends 2026-12-31", Text(W + "UIKfbf_JL/Lab_Time"));
        AssertHonours("100", "300", "500", "800", "1200", "2000");
    }

    [Fact]
    public void GoalsTabShowsDanGoalsAndMatchHint()
    {
        Start(2026, 12);
        Click(Tab + "MB");
        for (int i = 1; i <= 4; i++)
            Assert.Equal("Dan_" + i, Find(MB + "Panel/Item_MBGlory" + i + "/Sprite_Dan").GetComponent<UISprite>().spriteName);
        Assert.False(Shown(MB + "Panel/Item_MBGlory5"));
        // 6/10 is Arena's WININFO paramcount 6 against the 10 matches the goals need; at 10 the
        // count part drops.
        Assert.Equal("Season-end reward by your dan (matches 6/10 needed)", Text(MB + "Lab_Tip"));
        Receive(new MSGS2C_MSERVERARENA_WININFO { paramcount = 10 });
        Reshow("MB");
        Assert.Equal("Season-end reward by your dan", Text(MB + "Lab_Tip"));
    }

    [Fact]
    public void TopTabRanksRewardsAndClaimsAPastSeason()
    {
        Start(2026, 12);
        Click(Tab + "MRT");
        // Until waits because the top-list reply comes over the network; 2026-12 is season 4.
        Until(MRT + "Lab_SeasonNum", "S4");
        Click(MRT + "Btn_ChoseSeason");
        for (int s = 1; s <= 4; s++)
            Assert.Equal("Season " + s, Text(MRT + "SubclassBtn/Panel/BtnQ_" + s + "/Lab"));
        // 20 is the list reply's paramcount, 1200 its score, and 35% is its 7 wins out of 20
        // matches.
        Assert.Equal("Unranked", Text(MRT + "Lab_MyRank"));
        Assert.Equal("20", Text(MRT + "Lab_MyNum"));
        Assert.Equal("1200", Text(MRT + "Lab_MyInte"));
        Assert.Equal("35%", Text(MRT + "Lab_MyOdds"));
        Assert.Equal("P6", Text(MRT + "Panel/Item_MRTrank6/Label_Name"));
        Scroll(MRT, 160);
        // The rows are reused as the list scrolls, so after a 160 scroll Item_MRTrank2 shows P8.
        Assert.Equal("P8", Text(MRT + "Panel/Item_MRTrank2/Label_Name"));
        // Silver's two goods, no claim in the current season.
        Assert.True(Shown(MRT + "MyInfo/Item_Goods2"));
        Assert.False(Shown(MRT + "MyInfo/Item_Goods3"));
        Assert.False(Shown(MRT + "MyInfo/Btn_Get"));

        // Season 3 is in ALLSEASONSTATE without isget, so its button carries a red dot; season 2
        // has isget 1.
        Assert.True(Shown(MRT + "SubclassBtn/Panel/BtnQ_3/RedTip"));
        Click(MRT + "SubclassBtn/Panel/BtnQ_3");
        Until(MRT + "Lab_SeasonNum", "S3");
        Click(MRT + "MyInfo/Btn_Get");
        RunUntil(delegate { return Shown(MRT + "MyInfo/YesReward"); });
        Assert.False(Shown(MRT + "MyInfo/Btn_Get"));
        Assert.False(Shown(MRT + "Btn_ChoseSeason/RedTip"));
        Assert.False(Shown(Tab + "MRT/RedTip"));
    }

    [Fact]
    public void CurrentSeasonFromTheMonth()
    {
        Start(2027, 1);
        // The server month picks the season: 2027-01 gives 5, 2026-09 gives 1 and 2026-06 gives 0.
        // Each Start stops the previous server before it starts a new one.
        Assert.Equal(5, MyKFBattleFieldInfo.CurrSeason);
        Start(2026, 9);
        Assert.Equal(1, MyKFBattleFieldInfo.CurrSeason);
        Click(Tab + "MRT");
        Until(MRT + "Lab_SeasonNum", "S1");
        // Season 1 has no past season, so the chooser hides; in season 0 the MB tab stays closed.
        Assert.False(Shown(MRT + "Btn_ChoseSeason"));
        Start(2026, 6);
        Assert.Equal(0, MyKFBattleFieldInfo.CurrSeason);
        Click(Tab + "MB");
        Assert.False(Shown(W + "UIKfbf_MB"));
    }

    [Fact]
    public void HonourGoalStateFollowsHonourAndClaims()
    {
        // The extra line answers a claim by echoing its honortargetid.
        Start(2026, 12, "MSGC2S_MSERVERARENA_GETHONORREWARD: MSGS2C_MSERVERARENA_GETHONORREWARD {'honortargetid': $req.honortargetid}\n");
        Click(Tab + "JL");
        // Honour 600 reaches goal 1 (100) but not goal 4 (800).
        Assert.True(Shown(JL + "1/Btn_Get"));
        Assert.True(Shown(JL + "4/Sprite_NotReach"));
        Click(JL + "1/Btn_Get");
        RunUntil(delegate { return Shown(JL + "1/Sprite_Got"); });
        // Id 401 is the 100-honour goal in row 1.
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_GETHONORREWARD {\"honortargetid\":401}"));
        Receive(new MSGS2C_MSERVERARENA_HONORSCORE { score = 1200, honor = 900 });
        Reshow("JL");
        // Claimed goals sort last, so the 100 goal moves to row 6; at 900 honour, row 3, the 800
        // goal, becomes claimable.
        AssertHonours("300", "500", "800", "1200", "2000", "100");
        Assert.True(Shown(JL + "3/Btn_Get"));
    }

    [Fact]
    public void ProgressBarAtTheDanMinimumAndOnTheTopDan()
    {
        Start(2026, 12);
        Receive(new MSGS2C_MSERVERARENA_HONORSCORE { score = 1000 });
        Reshow("ZC");
        // Score 1000 is Silver's minimum, so the bar is 0.
        Assert.Equal(0f, Bar());
        Receive(new MSGS2C_MSERVERARENA_HONORSCORE { score = 2500 });
        Reshow("ZC");
        Assert.Equal("King", Text(ZC + "Slider/Reduced_lab"));
        // On King, 2000-3000, a score of 2500 gives (2500 - 2000) / 1000 = 0.5.
        Assert.Equal(0.5f, Bar(), 4);
    }
}
