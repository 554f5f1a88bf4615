using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start: App loads the config, connects, gets the main player and opens the HUD.
/// </summary>
public class StartTests
{
    private const string Script =
        "MSGC2S_PLAYER_INFO: MSGS2C_PLAYER_INFO {\"playerid\": $req.playerid, \"rolename\": \"Hero\", \"level\": 80, \"servertime\": $now}";

    [Fact]
    public void MainPlayerArrivesAndTheHudOpens()
    {
        TestGame.Start(Script);
        TestGame.RunUntil(delegate { return TestGame.Shown("UIRoot/UIMainHUD/UITopRight_Btn"); });

        Player main = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        Assert.Equal("Hero", main.DisName);
        Assert.Contains("recv MSGC2S_PLAYER_INFO {\"playerid\":" + GameSetting.Load().RoleID + "}", TestGame.Server.Received);

        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMail);
        TestGame.Run(0.1f);
        Assert.True(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMail));
    }

    [Fact]
    public void AnotherPlayersReplyFillsCheckPlayer()
    {
        TestGame.Start(Script);
        UIOtherInfo.CheckInfo(777);
        TestGame.RunUntil(delegate { return UnitySingleton<PlayerManager>.Instance.CheckPlayer != null; });

        Assert.Equal(777u, UnitySingleton<PlayerManager>.Instance.CheckPlayer.ID);
        Assert.Equal((uint)GameSetting.Load().RoleID, UnitySingleton<PlayerManager>.Instance.MainPlayer.ID);
    }

    [Fact]
    public void AWindowWithoutAViewIsNotOpened()
    {
        TestGame.Start(Script);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRank);
        TestGame.Run(0.1f);
        Assert.Null(UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRank));
    }
}
