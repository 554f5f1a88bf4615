/*
 * Holds the player's cross-server arena state in static fields so any screen can read it without
 * an instance. The Update methods copy values from server replies into these fields, and the Get
 * methods read them back with fixed fallbacks for missing keys. The Send methods build request
 * messages and send them over the game connection. Some handlers also reach into other windows:
 * they set their static refresh flags, hide them, or start the round countdown and lock the main
 * player. ClearData returns everything to its empty state.
 */
using System.Collections.Generic;
using table;
using System;
using UnityEngine;



public class MyKFBattleFieldInfo
{
    #region 属性定义

    // 当前积分
    public static int CurrKFIntegral = 0;

    // 当前荣誉值
    public static int CurrKFHonour = 0;

    // 当前排名信息
    public static int CurrRankInfo = 0;

    // 当前场数
    public static int CurrRankAllNum = 0;

    // 当前获胜数
    public static int CurrRankWinNum = 0;

    // 当前连胜场数
    public static int CurrRankWinLSNum = 0;

    // 当前匹配状态
    public static int CurrRankMatchState = 0;

    // 当前开始第几场
    public static int CurrMatchNum = 0;

    // 前三名
    private static Dictionary<int, byte[]> TopThreeInfo = new Dictionary<int, byte[]>();

    //记录赛季奖励领取情况
    private static Dictionary<int, int> SeasonRewardState = new Dictionary<int, int>();

    // 段位
    private static Dictionary<int, int> TopThreeDan = new Dictionary<int, int>();

    // 荣誉列表
    public static List<int> HonourList = new List<int>();

    // 匹配中的数据展示用
    public static MSGS2C_MSERVERARENA_MATCHRESULT CurrMatchInfo = new MSGS2C_MSERVERARENA_MATCHRESULT();

    // 连胜数据展示用
    public static MSGS2C_MSERVERARENA_SUFFERINFO ArenaSufferInfo = new MSGS2C_MSERVERARENA_SUFFERINFO();

    // 战斗结果展示用
    public static MSGS2C_MSERVERARENA_TOTALRESULT CurrResult = new MSGS2C_MSERVERARENA_TOTALRESULT();

    // 本次竞技场详细战报展示用
    public static MSGS2C_MSERVERARENA_ROUNDRESULT CurrRound = new MSGS2C_MSERVERARENA_ROUNDRESULT();

    // 跨服世界战榜展示用
    public static MSGS2C_MSERVERARENA_WORLDTOP100_LIST CurrTopMsg = new MSGS2C_MSERVERARENA_WORLDTOP100_LIST();

    #endregion

    #region 函数接口

    /// <summary>
    /// 数据初始化
    /// </summary>
    public static void ClearData()
    {
        // Counters go back to zero, the tables are emptied, and each message snapshot is replaced
        // by a new empty instance, so code still holding an old snapshot reference keeps seeing
        // the old object.
        CurrKFIntegral = 0;
        CurrKFHonour = 0;
        CurrRankInfo = 0;
        CurrRankAllNum = 0;
        CurrRankWinNum = 0;
        CurrRankWinLSNum = 0;
        CurrRankMatchState = 0;
        CurrMatchNum = 0;
        TopThreeInfo.Clear();
        TopThreeDan.Clear();
        SeasonRewardState.Clear();
        HonourList.Clear();
        CurrMatchInfo = new MSGS2C_MSERVERARENA_MATCHRESULT();
        ArenaSufferInfo = new MSGS2C_MSERVERARENA_SUFFERINFO();
        CurrResult = new MSGS2C_MSERVERARENA_TOTALRESULT();
        CurrRound = new MSGS2C_MSERVERARENA_ROUNDRESULT();
        CurrTopMsg = new MSGS2C_MSERVERARENA_WORLDTOP100_LIST();
        // Also clears the quest panel's static data, and hides the top bar window if it exists, so
        // no match display from before the reset remains.
        UIKfZcQuest.ClearData();
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIKfBattleField_Top) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIKfBattleField_Top).GetComponent<UIKfBattleField_Top>().Hide();
        }
    }

    /// <summary>
    /// 获取当前赛季ID
    /// </summary>
    public static int CurrSeason
    {
        get
        {
            int tcdate = 0;
            // The lookup key is the server UTC year times 100 plus the month, so year Y in month 7
            // gives Y*100+7; if no season row matches that key, the property returns 0.
            DateTime currDate = Helper.GetServerUTCTime();
            tcdate = currDate.Year * 100 + currDate.Month;
            KFSeasonList seasonData = DataManager.Instance.GetKFSeasonInfoByDay(tcdate);
            if (seasonData != null)
            {
                return seasonData.SeasonID;
            }
            return 0;
        }
    }

    /// <summary>
    /// 发送世界排名界面消息
    /// </summary>
    public static void SendTopMsg(int season)
    {
        // Builds a top-list request for one season id, serializes it and sends it on the game
        // connection; no local field changes here.
        MSGC2S_MSERVERARENA_WORLDTOP100_LIST msg = new MSGC2S_MSERVERARENA_WORLDTOP100_LIST();
        msg.seasonid = season;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// 更新赛季奖励的列表数据
    /// </summary>
    public static void UpdateRewardInfo(MSGS2C_MSERVERARENA_ALLSEASONSTATE msg)
    {
        // A null message or payload keeps the previous table. Otherwise the table is rebuilt from
        // scratch, and Dictionary.Add throws if the payload repeats a season id.
        if (msg == null) { return; }
        if (msg.data == null) { return; }
        SeasonRewardState.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            SeasonRewardState.Add(msg.data[i].seasonid, msg.data[i].isget);
        }
    }

    /// <summary>
    /// 获取赛季奖励状态
    /// </summary>
    public static int GetSeasonRewardInfo(int sID)
    {
        // Returns the stored isget value for the season, or -1 when the season is not in the table
        // at all.
        if (SeasonRewardState.ContainsKey(sID))
        {
            return SeasonRewardState[sID];
        }
        return -1;
    }

    /// <summary>
    /// 更新赛季奖励单条数据
    /// </summary>
    public static void UpdateSeasonRewardInfo(MSGS2C_MSERVERARENA_WORLDTOP100_REWARD msg)
    {
        if (msg == null) { return; }
        // One claim reply marks its season with 1, and adds the season if the full list never
        // contained it.
        if (SeasonRewardState.ContainsKey(msg.seasonid))
        {
            SeasonRewardState[msg.seasonid] = 1;
        }
        else
        {
            SeasonRewardState.Add(msg.seasonid, 1);
        }
        // Red-dot flags on the two reward panels are raised only while the battlefield window is
        // open.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
        {
            UIKfzcSystem.bRefurbishRedTip = true;
            UIKfbf_MRT.bRedTip = true;
        }
    }

    /// <summary>
    /// 更新当前荣誉列表
    /// </summary>
    public static void UpdateHonourList(MSGS2C_MSERVERARENA_HONORREWARD_LIST msg)
    {
        if (msg == null) { return; }
        if (msg.data == null) { return; }
        // The whole list is replaced by the server's copy. A null message or data array leaves the
        // old list in place.
        HonourList.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            HonourList.Add(msg.data[i]);
        }
    }

    /// <summary>
    /// 增加列表状态
    /// </summary>
    public static void AddHonourList(MSGS2C_MSERVERARENA_GETHONORREWARD msg)
    {
        if (msg == null) { return; }
        // Appends one claimed honour target without checking for duplicates, then flags the reward
        // panel to redraw.
        HonourList.Add(msg.honortargetid);
        UIKfbf_JL.refresh = true;
    }

    /// <summary>
    /// 更新积分和荣誉值
    /// </summary>
    public static void UpdateHonourValue(MSGS2C_MSERVERARENA_HONORSCORE msg)
    {
        if (msg == null) { return; }
        // Both values are overwritten with the server's totals, not added to.
        CurrKFIntegral = msg.score;
        CurrKFHonour = msg.honor;
    }

    /// <summary>
    /// 刷新参赛数据
    /// </summary>
    public static void UpdateFightInfo(MSGS2C_MSERVERARENA_WININFO msg)
    {
        if (msg == null) { return; }
        // Total matches, wins and current win streak are each replaced by the server's counts.
        CurrRankAllNum = msg.paramcount;
        CurrRankWinNum = msg.wincount;
        CurrRankWinLSNum = msg.conwincount;
    }

    /// <summary>
    /// 刷新前三数据
    /// </summary>
    public static void UpdateTopThreeInfo(KFZCTOP3PlayerInfo info)
    {
        if (info == null) { return; }
        // Leaves exactly keys 1, 2 and 3 in both tables. The tier is stored for every slot. The
        // byte payload is stored only when that slot's count is above zero, otherwise null, so an
        // empty podium slot reads as null.
        TopThreeInfo.Clear();
        TopThreeDan.Clear();
        TopThreeDan.Add(1, info.ScoreDan1);
        if (info.num1 > 0)
        {
            TopThreeInfo.Add(1, info.data1);
        }
        else
        {
            TopThreeInfo.Add(1, null);
        }
        TopThreeDan.Add(2, info.ScoreDan2);
        if (info.num2 > 0)
        {
            TopThreeInfo.Add(2, info.data2);
        }
        else
        {
            TopThreeInfo.Add(2, null);
        }
        TopThreeDan.Add(3, info.ScoreDan3);
        if (info.num3 > 0)
        {
            TopThreeInfo.Add(3, info.data3);
        }
        else
        {
            TopThreeInfo.Add(3, null);
        }
    }

    /// <summary>
    /// 获取前三数据
    /// </summary>
    public static byte[] GetTopThreeInfo(int num)
    {
        // Returns null both for an empty podium slot and for any key other than 1 to 3.
        if (TopThreeInfo.ContainsKey(num))
        {
            return TopThreeInfo[num];
        }
        return null;
    }

    /// <summary>
    /// 获取前三段位
    /// </summary>
    public static int GetTopThreeDan(int num)
    {
        // A slot number outside the table gives tier 0.
        if (TopThreeDan.ContainsKey(num))
        {
            return TopThreeDan[num];
        }
        return 0;
    }

    /// <summary>
    /// 取消匹配消息
    /// </summary>
    public static void SendCancelMatch()
    {
        // The cancel request goes out only when the match state is 1; in any other state this call
        // does nothing.
        if (MyKFBattleFieldInfo.CurrRankMatchState == 1)
        {
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MSERVERARENA_CANCELMATCH()));
        }
    }

    /// <summary>
    /// 修改场次
    /// </summary>
    public static void UpdataCurrMatchNum(MSGS2C_MSERVERARENA_FIGHTCTRL info)
    {
        if (info == null) { return; }
        // Any open round window is hidden first, so it does not overlap the new round's countdown.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKfBattleFRound))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIKfBattleFRound).GetComponent<UIKfBattleFRound>().Hide();
        }
        CurrMatchNum = info.round;
        UIKfBattleField_Top.gameTime = info.remaintime;
        // Round 0 gets a 5 second countdown and every later round gets 2 seconds. These values,
        // and the remaining game time, are static fields that the top bar window reads.
        if (info.round == 0)
        {
            UIKfBattleField_Top.countdownTime = 5.0f;
        }
        else
        {
            UIKfBattleField_Top.countdownTime = 2.0f;
        }
        Debug.LogError("收到的消息时间：" + UIKfBattleField_Top.countdownTime);
        // Only when the top bar window exists is the main player barred from moving and casting
        // and the countdown started. Otherwise the round data is stored but no countdown runs.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKfBattleField_Top))
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanMove();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetBanSkill();
            UIKfBattleField_Top.bstartCountdown = true;
        }
    }
    #endregion
}
