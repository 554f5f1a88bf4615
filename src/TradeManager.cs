using System.Collections.Generic;

/// <summary>
/// The trade league war: what the server sends about it, and its fight times by grade.
/// </summary>
public class TradeManager : UnitySingleton<TradeManager>
{
    /// <summary>
    /// Null while the player has no place in the war.
    /// </summary>
    public MyTradeLWInfo myTradeLWInfo;

    /// <summary>
    /// The war's state at the current time, as the server sends it (3: the war is on).
    /// </summary>
    public int nTimeLeagueState;

    public List<TradeLeagueWarInfo> tradeLeagueList = new List<TradeLeagueWarInfo>();

    public int GetCurrTimeLeagueState()
    {
        return nTimeLeagueState;
    }

    public KFGHZFightTimeInfo GetKFZFightTimeInfoByID(int grade)
    {
        return UnitySingleton<DataManager>.Instance.GetKFGHZFightTimeInfo(grade);
    }

    public TradeLeagueWarInfo GetTradeLeagueInfoByID(int unionId)
    {
        for (int i = 0; i < tradeLeagueList.Count; i++)
        {
            if (tradeLeagueList[i].nUnionID == unionId)
            {
                return tradeLeagueList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The guild name of a player whose info this client holds; empty otherwise.
    /// </summary>
    public string GetTradeNameByPlayerID(uint playerId)
    {
        Player main = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        Player check = UnitySingleton<PlayerManager>.Instance.CheckPlayer;
        if (main != null && main.ID == playerId)
        {
            return main.TradeName;
        }
        if (check != null && check.ID == playerId)
        {
            return check.TradeName;
        }
        return string.Empty;
    }
}
