using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// Starts the program as the host does, against the server stand-in in-process, and drives it.
/// </summary>
public static class TestGame
{
    public static GameServerStub Server;

    public static void Start(string script)
    {
        if (Server != null)
        {
            Server.Stop();
        }
        GameLoop.Reset();
        Server = new GameServerStub(script);
        Server.Start(GameSetting.Load().ServerPort);
        new GameObject("App").AddComponent<App>();
        RunUntil(delegate { return UnitySingleton<PlayerManager>.Instance.MainPlayer != null; });
    }

    /// <summary>
    /// Runs the loop in game time, giving the network a moment each frame.
    /// </summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.02f)
        {
            GameLoop.Tick(0.02f);
            Thread.Sleep(1);
        }
    }

    public static void RunUntil(Func<bool> done, float maxSeconds = 5f)
    {
        for (float t = 0; t < maxSeconds && !done(); t += 0.02f)
        {
            Run(0.02f);
        }
        if (!done())
        {
            throw new TimeoutException("the game did not get there in " + maxSeconds + " s");
        }
        Run(0.1f);
        Settle();
    }

    /// <summary>
    /// Waits until the server has read what the game sent.
    /// </summary>
    private static void Settle()
    {
        int count;
        do
        {
            count = Server.Received.Count;
            Thread.Sleep(10);
        }
        while (count != Server.Received.Count);
    }

    public static void Click(string path)
    {
        Find(path).GetComponent<UIButton>().Click();
        Run(0.1f);
        Settle();
    }

    public static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            throw new ArgumentException("no object at " + path);
        }
        return go;
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    public static bool Shown(string path)
    {
        GameObject go = GameObject.Find(path);
        return go != null && go.activeInHierarchy;
    }
}
