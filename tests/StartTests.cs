/*
 * Starts the game with only a player-info reply and waits for the HUD's top-right buttons. It then
 * checks the main player's name, that one player-info request carried the configured RoleID, and
 * that the mail window opens.
 */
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
        // Sent matches "NAME {json}" exactly, so the JSON has no space after the colon.
        Assert.Equal(1, TestGame.Sent("MSGC2S_PLAYER_INFO {\"playerid\":" + GameSetting.Load().RoleID + "}"));

        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMail);
        TestGame.Run(0.1f);
        Assert.True(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMail));
    }
}
