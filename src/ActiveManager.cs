using System.Collections.Generic;

/// <summary>
/// Activity states and end times (server seconds) by activity id, as the server sends them.
/// </summary>
public class ActiveManager : UnitySingleton<ActiveManager>
{
    public Dictionary<int, int> ActiveStates = new Dictionary<int, int>();

    public Dictionary<int, uint> ActiveEndTimes = new Dictionary<int, uint>();

    /// <summary>
    /// Seconds until the activity ends; 0 when it has ended or is unknown.
    /// </summary>
    public int GetActiveEndTime(int activeId)
    {
        uint endTime;
        if (!ActiveEndTimes.TryGetValue(activeId, out endTime) || endTime <= Global.ServerTimeForSecond)
        {
            return 0;
        }
        return (int)(endTime - Global.ServerTimeForSecond);
    }

    /// <summary>
    /// 0 for an activity the server has not reported.
    /// </summary>
    public int GetActiveState(int activeId)
    {
        int state;
        ActiveStates.TryGetValue(activeId, out state);
        return state;
    }
}
