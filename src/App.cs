using UnityEngine;

/// <summary>
/// The game's start. The host adds it to a GameObject: it loads the config tables, connects to the
/// server named in Config/Setting.xml, asks for the main player and opens the main HUD once it arrives.
/// </summary>
public class App : UnitySingleton<App>
{
    public GameSetting setting;
    private bool bHudOpen = false;

    void Start()
    {
        UnitySingleton<DataManager>.Instance.LoadConfig();
        setting = GameSetting.Load();
        LoginInfo.CurChoseServerName = setting.ServerName;
        UnitySingleton<NetManager>.Instance.Connect(setting.ServerHost, setting.ServerPort);
        MSGC2S_PLAYER_INFO msg = new MSGC2S_PLAYER_INFO();
        msg.playerid = (int)setting.RoleID;
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    void Update()
    {
        if (!bHudOpen && UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            bHudOpen = true;
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMainHUD);
        }
    }
}
