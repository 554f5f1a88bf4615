/*
 * Tests the cross-server quiz window and its ranking window against a scripted server. Open starts
 * a session whose script answers the player-info request with the server time, adds the given
 * rules and opens a window by id. Question builds a pushed question, Support builds per-answer
 * vote counts and Ranks builds a ranking list of count rows. Selects reads back the select
 * requests the server recorded, so a test can check exactly which answers went out.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// The cross-server quiz window and the quiz ranking, from the start against the server stand-in.
/// </summary>
public class QuizTests
{
    private const string W = "UIRoot/UIKFQY_QA/";
    private const string A = W + "AnswerBtnList/A_";
    private const string R = "UIRoot/UIKFQY_Rank/";
    /// <summary>
    /// Every Open answers player info with servertime $now, the same clock that the end times in
    /// Question are built from.
    /// </summary>
    private const string Player = "MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {'playerid': $req.playerid, 'servertime': $now}\n";
    private const string Select = "MSGC2S_MSERVERANSWER_SELECT: MSGS2C_MSERVERANSWER_SELECT {'select': $req.select}\n";

    private static string Question(int seq, int seconds)
    {
        // endtime is a number of seconds after now. The question and answer ids are the same in
        // every test, so the asserted texts come from those ids.
        return "connect: MSGS2C_MSERVERANSWER_QUESTION {'seq': " + seq + ", 'endtime': $now+" + seconds
            + ", 'questionid': 540201, 'answer1': 540202, 'answer2': 540203, 'answer3': 540204, 'answer4': 540205}\n";
    }

    private static string Support(int seq, string counts)
    {
        // counts must hold four comma-separated numbers, one per answer. Fewer numbers throw
        // IndexOutOfRangeException.
        string[] c = counts.Split(',');
        return "MSGS2C_MSERVERANSWER_SUPPORT {'seq': " + seq + ", 'support1': " + c[0] + ", 'support2': " + c[1]
            + ", 'support3': " + c[2] + ", 'support4': " + c[3] + "}\n";
    }

    private static string Ranks(int type, string name, int count)
    {
        List<string> rows = new List<string>();
        for (int i = 1; i <= count; i++)
        {
            // Row i gets rank i, the name followed by i, and lucky 100 - i. For name P and a count
            // of 3, that gives P1, P2 and P3 with lucky 99, 98 and 97.
            rows.Add("{'rank': " + i + ", 'rolename': '" + name + i + "', 'occ': 1, 'lucky': " + (100 - i) + "}");
        }
        return "connect: MSGS2C_MSERVERANSWER_RANKLIST {'type': " + type + ", 'num': " + count + ", 'data': [" + string.Join(",", rows) + "]}\n";
    }

    private static void Open(string script, UI_ID_NAME id = UI_ID_NAME.UIKFQY_QA)
    {
        Start((Player + script).Replace('\'', '"'));
        UnitySingleton<UIManager>.Instance.Open(id);
        Run(0.2f);
    }

    private static string Selects()
    {
        // The lock keeps the list from changing while FindAll walks it.
        lock (Server.Received)
        {
            // Keeps only the select requests and strips the message name, leaving their JSON
            // bodies joined by spaces, as in {"select":2} {"select":4}.
            return string.Join(" ", Server.Received.FindAll(delegate(string s) { return s.Contains("ANSWER_SELECT"); }))
                .Replace("recv MSGC2S_MSERVERANSWER_SELECT ", "");
        }
    }

    private static void AssertSent(string selects)
    {
        // This waits rather than reading once, because a request may not have reached the server
        // yet.
        RunUntil(delegate { return Selects() == selects; });
    }

    private static void AssertMarkOn(int answer)
    {
        // The mark counts as being on an answer when it shares that button's world position.
        RunUntil(delegate { return Shown(W + "Frame/CheckMark")
            && Find(A + answer).transform.position.Equals(Find(W + "Frame/CheckMark").transform.position); });
    }

    [Fact]
    public void OpenNeedsConfigShowsGoldAndWaitingAndRedrawsOnReopen()
    {
        // A copy of the data without the quiz config table.
        UseFreePort();
        // The config files are copied without KFQY_Active_Config.xml, and Resources is linked, so
        // the window's failure to open is down to that one table.
        string real = Application.dataPath;
        string dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "Config"));
        foreach (string f in Directory.GetFiles(Path.Combine(real, "Config")))
        {
            if (!f.EndsWith("KFQY_Active_Config.xml"))
                File.Copy(f, Path.Combine(dir, "Config", Path.GetFileName(f)));
        }
        Directory.CreateSymbolicLink(Path.Combine(dir, "Resources"), Path.Combine(real, "Resources"));
        Application.dataPath = dir;
        try
        {
            Open("");
            Assert.False(Shown("UIRoot/UIKFQY_QA"));
        }
        finally
        {
            // dataPath is restored in finally, so the later Opens see the full data even if the
            // assert fails.
            Application.dataPath = real;
            Directory.Delete(dir, true);
        }

        Open("");
        Assert.Equal("Quiz gold: 0", Text(W + "Frame/labGold"));
        Assert.Equal("Waiting for the next question", Text(W + "Frame/labQDesc"));

        // SELFINFO sets gold to 1200. After answer 2 is chosen and the window closed, reopening
        // must redraw the gold, the question and the mark.
        Open(Question(1, 30) + "connect: MSGS2C_MSERVERANSWER_SELFINFO {'selfgold': 1200}\n" + Select);
        Click(A + "2");
        Click(W + "Btn_Close");
        Assert.False(Shown("UIRoot/UIKFQY_QA"));
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKFQY_QA);
        Run(0.2f);
        Assert.Equal("Quiz gold: 1200", Text(W + "Frame/labGold"));
        Assert.Equal("Which planet is the largest?", Text(W + "Frame/labQDesc"));
        AssertMarkOn(2);
    }

    [Fact]
    public void QuestionShowsCountTextAnswersAndTimeInBandColours()
    {
        Open("");
        // The question comes while the window is open.
        MSGS2C_MSERVERANSWER_QUESTION q = new MSGS2C_MSERVERANSWER_QUESTION { seq = 3, endtime = Global.ServerTimeForSecond + 20,
            questionid = 540201, answer1 = 540202, answer2 = 540203, answer3 = 540204, answer4 = 540205 };
        // Sent while the window is open, the question redraws at once, with its end 20 s away.
        Receive(q);

        Assert.Equal("Question 3 of 10", Text(W + "Frame/labQCount"));
        Assert.Equal("Which planet is the largest?", Text(W + "Frame/labQDesc"));
        Assert.Equal("[ffdc96]A.[-] Mars", Text(A + "0/answerLab"));
        Assert.Equal("[ffdc96]D.[-] Earth", Text(A + "3/answerLab"));
        // The time colour follows the seconds left: green near 20, yellow after 6 s with 13 or 14
        // left, and red after 16 s with 3 or 4 left. Each regex accepts two values to allow a
        // second of drift.
        Assert.Matches(@"^Time left: \[00ff00\]00:(19|20)\[-\]$", Text(W + "Frame/labTime"));
        Run(6);
        Assert.Matches(@"^Time left: \[ffff00\]00:1[34]\[-\]$", Text(W + "Frame/labTime"));
        Run(10);
        Assert.Matches(@"^Time left: \[ff0000\]00:0[34]\[-\]$", Text(W + "Frame/labTime"));
    }

    [Fact]
    public void ClickSendsTheAnswerAndTheReplyMarksIt()
    {
        Open(Question(1, 30) + Select);
        // Buttons are zero-based and select is one-based, so clicking A_1 sends select 2.
        Click(A + "1");
        AssertSent("{\"select\":2}");
        AssertMarkOn(1);
        Click(A + "3");
        AssertSent("{\"select\":2} {\"select\":4}");
        AssertMarkOn(3);
    }

    [Fact]
    public void AnswerChangeBands()
    {
        Open(Question(1, 20) + Select);
        // On a 20 s question the first two clicks fall while changes are free. After 6 s the tip
        // allows one more change: A_2 uses it and A_3 is refused, so three selects go out and the
        // mark stays on 2.
        Click(A + "0");
        Click(A + "1");
        Run(6);
        Assert.Equal("Time is nearly up: an answer can now be changed only once", Text("UIRoot/UITip/Label_Text"));
        Click(A + "2");
        Click(A + "3");
        AssertSent("{\"select\":1} {\"select\":2} {\"select\":3}");
        AssertMarkOn(2);
        Assert.Equal("Your answer is locked", Text("UIRoot/UITip/Label_Text"));
        // After 3.2 s the tip is back to the one-change message.
        Run(3.2f);
        Assert.Equal("Time is nearly up: an answer can now be changed only once", Text("UIRoot/UITip/Label_Text"));

        // Opened in the last statTime seconds: no change at all.
        Open(Question(1, 4) + Select);
        Click(A + "0");
        Assert.Equal("", Selects());
        Assert.Equal("Your answer is locked", Text("UIRoot/UITip/Label_Text"));
    }

    [Fact]
    public void SupportRatesOfTheShownQuestionOnly()
    {
        // Support for seq 2 arrives at connect and is ignored while question 1 shows. The select
        // reply brings seq 1's counts of 1,1,1,0, so rates appear only after the click.
        Open(Question(1, 30) + "connect: " + Support(2, "5,0,0,0") + Select
            + "MSGC2S_MSERVERANSWER_SELECT: " + Support(1, "1,1,1,0"));
        Assert.False(Shown(A + "0/supportRate"));
        Click(A + "0");
        RunUntil(delegate { return Shown(A + "0/supportRate"); });
        // One vote of three is 33%, and A_3's 0% is the lowest, so it shows red.
        Assert.Equal("[ffff00]33%[-]", Text(A + "0/supportRate"));
        Assert.Equal("[ffff00]33%[-]", Text(A + "2/supportRate"));
        Assert.Equal("[ff0000]0%[-]", Text(A + "3/supportRate"));
    }

    [Fact]
    public void LowestRateAndItsTiesInRed()
    {
        // 4,1,1,4 out of 10 gives 40, 10, 10 and 40%. Both 10% answers tie for lowest, and both
        // show red.
        Open(Question(1, 30) + "connect: " + Support(1, "4,1,1,4"));
        Assert.Equal("[ffff00]40%[-]", Text(A + "0/supportRate"));
        Assert.Equal("[ff0000]10%[-]", Text(A + "1/supportRate"));
        Assert.Equal("[ff0000]10%[-]", Text(A + "2/supportRate"));
        Assert.Equal("[ffff00]40%[-]", Text(A + "3/supportRate"));
    }

    [Fact]
    public void TheWindowClearsWhenTheQuestionTimerRunsOut()
    {
        // Question 9 of 10 comes before the window was ever opened: the quiz has 30 s more than
        // its 20, and the time shows in the select colour.
        Open(Question(9, 20));
        Assert.StartsWith("Time left: [00ff00]", Text(W + "Frame/labTime"));
        // At 25 s the answers still show, past the question's own 20 s, and the window clears
        // within a further 30 s.
        Run(25);
        Assert.True(Shown(A + "0"));
        RunUntil(delegate { return !Shown(A + "0"); }, 30);
        Assert.Equal("", Text(W + "Frame/labTime"));
        Assert.Equal("", Text(W + "Frame/labQCount"));
        Assert.Equal("Waiting for the next question", Text(W + "Frame/labQDesc"));
    }

    [Fact]
    public void RankingListsAndWindow()
    {
        // This sends 50 rows of type 0, 3 of type 1 and 60 of type 2, and the panel lists the type
        // 2 rows 88 units apart.
        Open(Ranks(0, "P", 50) + Ranks(1, "S", 3) + Ranks(2, "Q", 60)
            + "connect: MSGS2C_MSERVERANSWER_SELFINFO {'selfrank': 3}\n", UI_ID_NAME.UIKFQY_Rank);
        // leftRankData holds 3 entries here, but 10 when only the type 0 list arrives.
        Assert.Equal(3, UIKFQY_Rank.leftRankData.Length);
        Assert.True(UIKFQY_Rank.canOpen);
        Assert.Equal("My rank: 3", Text(R + "Frame/Lab_MyRank"));
        Assert.Equal("Q1", Text(R + "Panel/Item_Player0/Label_Name"));
        Assert.Equal("Q7", Text(R + "Panel/Item_Player6/Label_Name"));
        Assert.Equal(-88 * 6, Find(R + "Panel/Item_Player6").transform.localPosition.y);
        // The results fit rows being reused in a ring of seven items, with rank r in
        // Item_Player((r-1) mod 7). After a three-row scroll, rank 10 is in item 2, and at the end
        // rank 60 is in item 3.
        Find(R + "Panel").GetComponent<UIScrollView>().Scroll(88 * 3);
        Assert.Equal("10", Text(R + "Panel/Item_Player2/Label_Rank"));
        // Scrolled to the end of the type 2 list: rank 60 is the last row.
        Find(R + "Panel").GetComponent<UIScrollView>().Scroll(88 * 56);
        Assert.Equal("60", Text(R + "Panel/Item_Player3/Label_Rank"));
    }

    [Fact]
    public void RankListsCutToTheConfiguredLengths()
    {
        Open(Ranks(0, "P", 50), UI_ID_NAME.UIKFQY_Rank);
        // The type 0 list of 50 is cut to 10 in leftRankData, and with no SELFINFO the player
        // shows as not ranked.
        Assert.Equal(10, UIKFQY_Rank.leftRankData.Length);
        Assert.Equal("P10", UIKFQY_Rank.leftRankData[9].rolename);
        Assert.Equal("My rank: Not ranked", Text(R + "Frame/Lab_MyRank"));
        // Scrolled to the end: rank 50 is the last row.
        Find(R + "Panel").GetComponent<UIScrollView>().Scroll(88 * 44);
        // Rank 50 lands in item 0, since 49 mod 7 is 0. Item 1 would hold rank 51, which does not
        // exist, so it hides.
        Assert.Equal("50", Text(R + "Panel/Item_Player0/Label_Rank"));
        Assert.False(Shown(R + "Panel/Item_Player1"));
    }
}
