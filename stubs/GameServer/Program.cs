// Stand-in for the game server (not a game server): `GameServer <script file>` on the port of Config/Setting.xml.
using System;
using System.IO;
using System.Threading;

internal static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: GameServer <script file>");
            return 1;
        }
        int port = GameSetting.Load().ServerPort;
        GameServerStub server = new GameServerStub(File.ReadAllText(args[0]));
        server.Start(port);
        Console.WriteLine("listening on 127.0.0.1:" + port);
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
