using System;
using UnityEngine;

/// <summary>
/// Values shared by the whole client.
/// </summary>
public class Global
{
    public static int LifeTime;

    public static CreateType MainCreateType;

    private static uint serverTime;
    private static float serverTimeSetAt;
    private static bool bServerTimeSet = false;

    /// <summary>
    /// The server clock in seconds (unix time). It runs on with game time from the last value the
    /// server sent; before the first one it is the local UTC clock.
    /// </summary>
    public static uint ServerTimeForSecond
    {
        get
        {
            if (!bServerTimeSet)
            {
                return (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            }
            return serverTime + (uint)(Time.time - serverTimeSetAt);
        }
        set
        {
            serverTime = value;
            serverTimeSetAt = Time.time;
            bServerTimeSet = true;
        }
    }
}
