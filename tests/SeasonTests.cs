using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The season window (UIKFBattleField) and its tabs, from the start against the server stand-in.
/// Scripts use ' for ". Config: season 4 is 2026-12, goals 401-407 need 100..2000 honour, Silver is
/// 1000-1499, King 2000-3000, 10 matches are needed.
/// </summary>
public class SeasonTests
{
    const string W = "UIRoot/UIKFBattleField/";
    const string Tab = W + "Panel_btn/btn_";
    const string ZC = W + "UIKfbf_ZC/";
    const string Btns = ZC + "BtnList/";
    const string Match = ZC + "UIKfbfMatch/";
    const string JL = W + "UIKfbf_JL/Panel/Item_JLGlory";
    const string MRT = W + "UIKfbf_MRT/";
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

    public SeasonTests()
    {
        MyKFBattleFieldInfo.ClearData();
        LocalSetting.SetOnlineSetting("Kfzc_buy", -1);
    }

    static void Start(int year, int month, string extra = "")
    {
        string rows = "{'rank': 1, 'rolename': 'P1'}";
        for (int i = 2; i <= 8; i++)
            rows += ", {'rank': " + i + ", 'rolename': 'P" + i + "'}";
        TestGame.Start(("MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {'playerid': $req.playerid, 'gem': 1200, 'servertime': "
            + new DateTimeOffset(year, month, 10, 0, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds() + "}\n" + Arena + rows + "]}\n" + extra).Replace('\'', '"'));
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFBattleField);
        TestGame.RunUntil(delegate { return MyKFBattleFieldInfo.HonourList.Count > 0; });
    }

    static void Receive(object msg)
    {
        UnitySingleton<NetManager>.Instance.Dispatch(msg, msg.GetType().Name);
        TestGame.Run(0.1f);
    }

    static int Sent(string name)
    {
        TestGame.Run(0.3f);
        lock (TestGame.Server.Received)
            return TestGame.Server.Received.FindAll(delegate(string l) { return l.StartsWith("recv " + name + " "); }).Count;
    }

    // Shows the tab again through another one, so it reads the data that came since.
    static void Reshow(string tab)
    {
        TestGame.Click(Tab + (tab == "MRT" ? "ZC" : "MRT"));
        TestGame.Click(Tab + tab);
    }

    static void Until(string path, string text)
    {
        TestGame.RunUntil(delegate { return TestGame.Shown(path) && TestGame.Text(path) == text; });
    }

    static string Sprite(string path)
    {
        return TestGame.Find(path).GetComponent<UISprite>().spriteName;
    }

    static float Bar()
    {
        return TestGame.Find(ZC + "Slider").GetComponent<UISlider>().value;
    }

    static string Tip()
    {
        return TestGame.Text("UIRoot/UITip/Label_Text");
    }

    static void AssertHonours(params string[] honours)
    {
        for (int i = 0; i < 6; i++)
            Assert.Equal(honours[i], TestGame.Text(JL + (i + 1) + "/Label_Honor"));
    }

    [Fact]
    public void OpenShowsArenaPodiumAndRedDots()
    {
        Start(2026, 12);
        Assert.True(TestGame.Shown(W + "UIKfbf_ZC"));
        Assert.Equal("Ace", TestGame.Text(ZC + "RankList/Item_ZcPodium2/Info/Label_Name"));
        Assert.Equal("Dan_4", Sprite(ZC + "RankList/Item_ZcPodium2/Info/Sprite_Dan"));
        Assert.Equal("Blade", TestGame.Text(ZC + "RankList/Item_ZcPodium1/Info/Label_Name"));
        Assert.True(TestGame.Shown(ZC + "RankList/Item_ZcPodium3/NoOne"));
        Assert.False(TestGame.Shown(ZC + "RankList/Item_ZcPodium3/Info"));
        foreach (string tab in new string[] { "ZC", "JL", "MRT" })
            Assert.True(TestGame.Shown(Tab + tab + "/RedTip"));
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_HONORREWARD_LIST"));
    }

    [Fact]
    public void TabsShowOneAndCloseCancelsMatching()
    {
        Start(2026, 12);
        string[] tabs = { "ZC", "JL", "MB", "MRT" };
        foreach (string tab in tabs)
        {
            TestGame.Click(Tab + tab);
            foreach (string other in tabs)
                Assert.Equal(other == tab, TestGame.Shown(W + "UIKfbf_" + other));
            Assert.True(TestGame.Shown(Tab + tab + "/Check"));
        }
        TestGame.Click(Tab + "JL");
        TestGame.Find(W + "UIKfbf_JL/Panel").GetComponent<UIScrollView>().Scroll(130);
        TestGame.Click(Tab + "JL");
        Assert.Equal("200", TestGame.Text(JL + "1/Label_Honor"));

        TestGame.Click(Tab + "ZC");
        TestGame.Click(Btns + "btnKSPP");
        TestGame.RunUntil(delegate { return TestGame.Shown(Btns + "btnQXPP"); });
        TestGame.Click(W + "btn_Close");
        Assert.False(TestGame.Shown("UIRoot/UIKFBattleField"));
        Assert.True(Sent("MSGC2S_MSERVERARENA_CANCELMATCH") > 0);
    }

    [Fact]
    public void ArenaTabShowsDanAttemptsAndBuyButton()
    {
        Start(2026, 12);
        Assert.Equal("Silver", TestGame.Text(ZC + "Slider/Reduced_lab"));
        Assert.Equal("Score 1200", TestGame.Text(ZC + "Slider/Reduced_value"));
        Assert.Equal(0.4f, Bar(), 4);
        Assert.Equal("5", TestGame.Text(ZC + "Lab_Num"));
        Assert.True(TestGame.Shown(Btns + "btnAddNum"));
        MSGS2C_INTDATA bought = new MSGS2C_INTDATA();
        bought.data.Add(new IntDataInfo { key = "KFZC_Buy", value = 3 });
        Receive(bought);
        Assert.False(TestGame.Shown(Btns + "btnAddNum"));
    }

    [Fact]
    public void MatchingInATeamCountsDownAndShowsTheOpponent()
    {
        Start(2026, 12, "connect: MSGS2C_TEAM_INFO {'leaderid': 10002}");
        TestGame.Click(Btns + "btnKSPP");
        Assert.Equal("You are in a team. Leave it and start matching?", TestGame.Text(Box + "Label_Text"));
        Assert.Equal(0, Sent("MSGC2S_MSERVERARENA_MATCH"));
        TestGame.Click(Box + "Btn_OK");
        Assert.Equal(1, Sent("MSGC2S_LEAVETEAM"));
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_MATCH"));
        TestGame.RunUntil(delegate { return TestGame.Shown(Match + "playerJia"); });
        Until(Btns + "btnQXPP/Lab1", "Matching... 29s");
        Assert.False(TestGame.Shown(ZC + "RankList"));

        Receive(new MSGS2C_MSERVERARENA_MATCHRESULT { rolename = "Rival" });
        Assert.Equal("Rival", TestGame.Text(Match + "player2/Lab_Name"));
        Assert.False(TestGame.Shown(Match + "playerJia"));
        TestGame.Run(30f);
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_CANCELMATCH"));
        Assert.True(TestGame.Shown(Btns + "btnKSPP"));
    }

    [Fact]
    public void MatchingRefusedOutsideTheActivityOrWithoutAttempts()
    {
        Start(2026, 12);
        MSGS2C_INTDATA none = new MSGS2C_INTDATA();
        none.data.Add(new IntDataInfo { key = "KFZC_Left", value = 0 });
        Receive(none);
        TestGame.Click(Btns + "btnKSPP");
        Assert.Equal("No attempts left", Tip());
        Receive(new MSGS2C_ACTIVE_STATE { activeid = 58, state = 3 });
        TestGame.Click(Btns + "btnKSPP");
        Assert.Equal("The arena is not open now", Tip());
        Assert.Equal(0, Sent("MSGC2S_MSERVERARENA_MATCH"));
    }

    [Fact]
    public void BuyingConfirmsUntilTickedAndNeedsGems()
    {
        Start(2026, 12);
        TestGame.Click(Btns + "btnAddNum");
        Assert.Equal("Buy 1 attempt for 50 gems? (Bought so far: 2)", TestGame.Text(Box + "Label_Text"));
        TestGame.Click(Box + "Btn_Check");
        TestGame.Click(Box + "Btn_OK");
        Assert.Equal(1, Sent("MSGC2S_MSERVERARENA_BUYCOUNT"));
        TestGame.Click(Btns + "btnAddNum");
        Assert.False(TestGame.Shown("UIRoot/UIMessageBox"));
        Assert.Equal(2, Sent("MSGC2S_MSERVERARENA_BUYCOUNT"));
        GameCurrency.Gem = 49;
        TestGame.Click(Btns + "btnAddNum");
        Assert.Equal("You have no Gem", Tip());
        Assert.Equal(2, Sent("MSGC2S_MSERVERARENA_BUYCOUNT"));
    }

    [Fact]
    public void RewardsTabSortsGoalsAndShowsHonourAndEndDay()
    {
        Start(2026, 12);
        TestGame.Click(Tab + "JL");
        Assert.Equal("Honour 600", TestGame.Text(W + "UIKfbf_JL/Lab_GloryNum"));
        Assert.Equal("Season ends 2026-12-31", TestGame.Text(W + "UIKfbf_JL/Lab_Time"));
        AssertHonours("100", "300", "500", "800", "1200", "2000");
        TestGame.Find(W + "UIKfbf_JL/Panel").GetComponent<UIScrollView>().Scroll(130);
        Assert.Equal("200", TestGame.Text(JL + "1/Label_Honor"));
    }

    [Fact]
    public void GoalsTabShowsDanGoalsAndMatchHint()
    {
        Start(2026, 12);
        TestGame.Click(Tab + "MB");
        for (int i = 1; i <= 4; i++)
            Assert.Equal("Dan_" + i, Sprite(W + "UIKfbf_MB/Panel/Item_MBGlory" + i + "/Sprite_Dan"));
        Assert.False(TestGame.Shown(W + "UIKfbf_MB/Panel/Item_MBGlory5"));
        Assert.Equal("Season-end reward by your dan (matches 6/10 needed)", TestGame.Text(W + "UIKfbf_MB/Lab_Tip"));
        Receive(new MSGS2C_MSERVERARENA_WININFO { paramcount = 10 });
        Reshow("MB");
        Assert.Equal("Season-end reward by your dan", TestGame.Text(W + "UIKfbf_MB/Lab_Tip"));
    }

    [Fact]
    public void TopTabRanksRewardsAndClaimsAPastSeason()
    {
        Start(2026, 12);
        TestGame.Click(Tab + "MRT");
        Until(MRT + "Lab_SeasonNum", "S4");
        TestGame.Click(MRT + "Btn_ChoseSeason");
        for (int s = 1; s <= 4; s++)
            Assert.Equal("Season " + s, TestGame.Text(MRT + "SubclassBtn/Panel/BtnQ_" + s + "/Lab"));
        Assert.Equal("Unranked", TestGame.Text(MRT + "Lab_MyRank"));
        Assert.Equal("20", TestGame.Text(MRT + "Lab_MyNum"));
        Assert.Equal("1200", TestGame.Text(MRT + "Lab_MyInte"));
        Assert.Equal("35%", TestGame.Text(MRT + "Lab_MyOdds"));
        Assert.Equal("P6", TestGame.Text(MRT + "Panel/Item_MRTrank6/Label_Name"));
        TestGame.Find(MRT + "Panel").GetComponent<UIScrollView>().Scroll(160);
        Assert.Equal("P8", TestGame.Text(MRT + "Panel/Item_MRTrank2/Label_Name"));
        // Score 1200 is Silver: its two goods, and no claim in the current season.
        Assert.Equal("Icon_Gold", Sprite(MRT + "MyInfo/Item_Goods1/Sprite_Icon"));
        Assert.True(TestGame.Shown(MRT + "MyInfo/Item_Goods2"));
        Assert.False(TestGame.Shown(MRT + "MyInfo/Item_Goods3"));
        Assert.False(TestGame.Shown(MRT + "MyInfo/Btn_Get"));

        Assert.True(TestGame.Shown(MRT + "SubclassBtn/Panel/BtnQ_3/RedTip"));
        TestGame.Click(MRT + "SubclassBtn/Panel/BtnQ_3");
        Until(MRT + "Lab_SeasonNum", "S3");
        TestGame.Click(MRT + "MyInfo/Btn_Get");
        TestGame.RunUntil(delegate { return TestGame.Shown(MRT + "MyInfo/YesReward"); });
        Assert.Equal(1, MyKFBattleFieldInfo.GetSeasonRewardInfo(3));
        Assert.False(TestGame.Shown(MRT + "MyInfo/Btn_Get"));
        Assert.False(TestGame.Shown(MRT + "Btn_ChoseSeason/RedTip"));
        Assert.False(TestGame.Shown(Tab + "MRT/RedTip"));
    }

    [Fact]
    public void CurrentSeasonFromTheMonth()
    {
        Start(2027, 1);
        Assert.Equal(5, MyKFBattleFieldInfo.CurrSeason);
        Start(2026, 9);
        Assert.Equal(1, MyKFBattleFieldInfo.CurrSeason);
        TestGame.Click(Tab + "MRT");
        Until(MRT + "Lab_SeasonNum", "S1");
        Assert.False(TestGame.Shown(MRT + "Btn_ChoseSeason"));
        Start(2026, 6);
        Assert.Equal(0, MyKFBattleFieldInfo.CurrSeason);
        TestGame.Click(Tab + "MB");
        Assert.False(TestGame.Shown(W + "UIKfbf_MB"));
    }

    [Fact]
    public void HonourGoalStateFollowsHonourAndClaims()
    {
        Start(2026, 12);
        TestGame.Click(Tab + "JL");
        Assert.True(TestGame.Shown(JL + "1/Btn_Get"));
        Assert.True(TestGame.Shown(JL + "4/Sprite_NotReach"));
        Receive(new MSGS2C_MSERVERARENA_GETHONORREWARD { honortargetid = 401 });
        Assert.True(TestGame.Shown(JL + "1/Sprite_Got"));
        Receive(new MSGS2C_MSERVERARENA_HONORSCORE { score = 1200, honor = 900 });
        Reshow("JL");
        AssertHonours("300", "500", "800", "1200", "2000", "100");
        Assert.True(TestGame.Shown(JL + "3/Btn_Get"));
    }

    [Fact]
    public void ProgressBarAtTheDanMinimumAndOnTheTopDan()
    {
        Start(2026, 12);
        Receive(new MSGS2C_MSERVERARENA_HONORSCORE { score = 1000 });
        Reshow("ZC");
        Assert.Equal(0f, Bar());
        Receive(new MSGS2C_MSERVERARENA_HONORSCORE { score = 2500 });
        Reshow("ZC");
        Assert.Equal("King", TestGame.Text(ZC + "Slider/Reduced_lab"));
        Assert.Equal(0.5f, Bar(), 4);
    }
}
