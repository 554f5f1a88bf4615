using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Starts the program as the host does, against the server stand-in in-process, and drives it.
/// </summary>
public static class TestGame
{
    public static GameServerStub Server;

    // No message class of the game has this name: the server logs it and does not answer.
    [ProtoContract]
    private class Probe
    {
    }

    public static void Start(string script)
    {
        if (Server != null)
        {
            Server.Stop();
        }
        GameLoop.Reset();
        UseFreePort();
        Server = new GameServerStub(script);
        Server.Start(GameSetting.Load().ServerPort);
        new GameObject("App").AddComponent<App>();
        RunUntil(delegate { return UnitySingleton<PlayerManager>.Instance.MainPlayer != null; });
    }

    /// <summary>
    /// Points the game at a copy of Config/ whose Setting.xml names a free port, so the tests run
    /// beside a server that holds the configured one.
    /// </summary>
    public static void UseFreePort()
    {
        if (Application.dataPath != AppContext.BaseDirectory)
        {
            return;
        }
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string dir = Directory.CreateTempSubdirectory("game-tests-").FullName;
        Directory.CreateDirectory(Path.Combine(dir, "Config"));
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Config")))
        {
            string text = File.ReadAllText(file);
            if (Path.GetFileName(file) == "Setting.xml")
            {
                text = Regex.Replace(text, "ServerPort=\"\\d+\"", "ServerPort=\"" + port + "\"");
            }
            File.WriteAllText(Path.Combine(dir, "Config", Path.GetFileName(file)), text);
        }
        Directory.CreateSymbolicLink(Path.Combine(dir, "Resources"), Path.Combine(AppContext.BaseDirectory, "Resources"));
        Application.dataPath = dir;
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

    /// <summary>
    /// Runs the loop until done. Replies take real time, so it gives up only when maxSeconds have
    /// passed both in game time and in real time.
    /// </summary>
    public static void RunUntil(Func<bool> done, float maxSeconds = 5f)
    {
        Stopwatch clock = Stopwatch.StartNew();
        float end = Time.time + maxSeconds;
        while (!done())
        {
            if (Time.time >= end && clock.Elapsed.TotalSeconds >= maxSeconds)
            {
                throw new TimeoutException("the game did not get there in " + maxSeconds + " s");
            }
            Run(0.02f);
        }
        Run(0.1f);
        Settle();
    }

    /// <summary>
    /// Waits until the server has read all that the game sent: it reads in order, so a probe sent
    /// last is read last.
    /// </summary>
    private static void Settle()
    {
        UnitySingleton<NetManager>.Instance.SendMsg(new Probe());
        Stopwatch clock = Stopwatch.StartNew();
        while (true)
        {
            lock (Server.Received)
            {
                if (Server.Received.Remove("recv Probe (unknown message)"))
                {
                    return;
                }
            }
            if (clock.Elapsed.TotalSeconds > 5)
            {
                throw new TimeoutException("the server did not read what the game sent");
            }
            Thread.Sleep(1);
        }
    }

    /// <summary>
    /// Hands a message to the game's dispatch as the network does, and runs a few frames.
    /// </summary>
    public static void Receive(object msg)
    {
        UnitySingleton<NetManager>.Instance.Dispatch(msg, msg.GetType().Name);
        Run(0.1f);
    }

    /// <summary>
    /// How many requests the server has read of that name, or that are exactly "NAME {json}".
    /// </summary>
    public static int Sent(string request)
    {
        Settle();
        lock (Server.Received)
        {
            return Server.Received.FindAll(delegate(string l) { return l == "recv " + request || l.StartsWith("recv " + request + " "); }).Count;
        }
    }

    /// <summary>
    /// What the game logs while act runs (a window that has no view logs its opening).
    /// </summary>
    public static string Log(Action act)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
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
