/// <summary>
/// The player's team; teamLeaderID is 0 when the player is in no team.
/// </summary>
public class TeamManager : UnitySingleton<TeamManager>
{
    public long teamLeaderID;
}
