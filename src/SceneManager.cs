using System.Collections.Generic;

/// <summary>
/// The scene the player is in, as the server reports it.
/// </summary>
public class SceneManager : UnitySingleton<SceneManager>
{
    public static uint CurMapID;

    public static ServerSceneType CurServerSceneType;

    /// <summary>
    /// Values of the current scene's region scripts, by script name.
    /// </summary>
    public static Dictionary<string, long> RegionValues = new Dictionary<string, long>();

    /// <summary>
    /// In the cross-server trade league war.
    /// </summary>
    public static bool IsKFTradeWarType
    {
        get { return CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR; }
    }

    /// <summary>
    /// In the cross-server battlefield (arena).
    /// </summary>
    public static bool NowInCrossBattlefield
    {
        get { return CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA; }
    }

    /// <summary>
    /// 0 for a script the server has not reported.
    /// </summary>
    public static long GetSceneRegionValue(string regionScript)
    {
        long value;
        RegionValues.TryGetValue(regionScript, out value);
        return value;
    }

    public int GetMapRoomOutTipDes(int mapId)
    {
        MapInfo info = UnitySingleton<DataManager>.Instance.GetMapInfo(mapId);
        return info != null ? info.RoomOutTipDes : 0;
    }
}
