/*
 * Feeds cross-server battlefield messages through TestGame.Receive and checks what
 * MyKFBattleFieldInfo then reports: the top-three slots, the reward state of each season and the
 * honour reward list. That state lives in static members, so the constructor resets the game loop
 * and clears the data before every test.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// MyKFBattleFieldInfo's state as the server's messages set it through NetManager's dispatch.
/// </summary>
public class KFBattleFieldInfoTests
{
    public KFBattleFieldInfoTests()
    {
        GameLoop.Reset();
        MyKFBattleFieldInfo.ClearData();
    }

    [Fact]
    public void TopThreeByRankWithAnEmptySlot()
    {
        KFZCTOP3PlayerInfo info = new KFZCTOP3PlayerInfo();
        info.num1 = 1; info.data1 = new byte[] { 7 }; info.ScoreDan1 = 5;
        // num2 is 0, so slot 2 reports no info, while its dan of 4 still reads back.
        info.num2 = 0; info.data2 = new byte[] { 8 }; info.ScoreDan2 = 4;
        info.num3 = 1; info.data3 = new byte[] { 9 }; info.ScoreDan3 = 3;
        TestGame.Receive(info);

        Assert.Equal(new byte[] { 7 }, MyKFBattleFieldInfo.GetTopThreeInfo(1));
        Assert.Null(MyKFBattleFieldInfo.GetTopThreeInfo(2));
        Assert.Equal(4, MyKFBattleFieldInfo.GetTopThreeDan(2));
        Assert.Equal(3, MyKFBattleFieldInfo.GetTopThreeDan(3));
        // Slot 4 is out of the three, so its info is null and its dan is 0.
        Assert.Null(MyKFBattleFieldInfo.GetTopThreeInfo(4));
        Assert.Equal(0, MyKFBattleFieldInfo.GetTopThreeDan(4));
    }

    [Fact]
    public void SeasonRewardStates()
    {
        MSGS2C_MSERVERARENA_ALLSEASONSTATE all = new MSGS2C_MSERVERARENA_ALLSEASONSTATE();
        all.data = new KFZCSeasonState[] { new KFZCSeasonState { seasonid = 1, isget = 0 }, new KFZCSeasonState { seasonid = 2, isget = 1 } };
        TestGame.Receive(all);
        MSGS2C_MSERVERARENA_WORLDTOP100_REWARD claimed = new MSGS2C_MSERVERARENA_WORLDTOP100_REWARD();
        claimed.seasonid = 1;
        // Season 1 arrives unclaimed (isget 0) and the reward reply for it sets it to 1. Season 3
        // was never sent, so it reads -1.
        TestGame.Receive(claimed);

        Assert.Equal(1, MyKFBattleFieldInfo.GetSeasonRewardInfo(1));
        Assert.Equal(1, MyKFBattleFieldInfo.GetSeasonRewardInfo(2));
        Assert.Equal(-1, MyKFBattleFieldInfo.GetSeasonRewardInfo(3));
    }

    [Fact]
    public void HonourListReplacedThenAppended()
    {
        // 99 is added before the list message and must be gone afterwards, because the list
        // replaces the contents. The single claim, 5, is then appended after 3 and 4.
        MyKFBattleFieldInfo.HonourList.Add(99);
        MSGS2C_MSERVERARENA_HONORREWARD_LIST list = new MSGS2C_MSERVERARENA_HONORREWARD_LIST();
        list.data = new int[] { 3, 4 };
        TestGame.Receive(list);
        MSGS2C_MSERVERARENA_GETHONORREWARD got = new MSGS2C_MSERVERARENA_GETHONORREWARD();
        got.honortargetid = 5;
        TestGame.Receive(got);

        Assert.Equal(new int[] { 3, 4, 5 }, MyKFBattleFieldInfo.HonourList.ToArray());
    }
}
