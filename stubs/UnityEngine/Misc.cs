// Stand-in for Unity's Time, Debug, Application, RuntimePlatform, SendMessageOptions and Texture (Unity engine).
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time in seconds since the start (advanced by GameLoop.Tick).</summary>
        public static float time { get; internal set; }

        /// <summary>The frame's length; inside FixedUpdate the fixed step.</summary>
        public static float deltaTime { get; internal set; }

        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public static class Application
    {
        /// <summary>The folder holding Resources/ and Config/: the program's own folder.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory;

        /// <summary>The player's platform; the host or a test may set it.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    }

    public class Texture : Object
    {
    }
}
