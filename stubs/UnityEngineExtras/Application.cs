// Stand-in for Unity's UnityEngine.Application (engine): a player that is always playing, on a device with no other apps.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        static Application()
        {
            Engine.Resetting += () =>
            {
                HasQuit = false;
                targetFrameRate = -1;
            };
        }

        public static bool isPlaying => true;
        public static bool isEditor => false;

        public static int targetFrameRate { get; set; } = -1;

        // Host only: true once the game has called Quit (cleared by Engine.Reset).
        public static bool HasQuit { get; private set; }

        public static void Quit()
        {
            Console.Out.WriteLine("[app] quit");
            HasQuit = true;
        }

        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("[url] " + url);
        }

        // The MAKE7_DATA setting, or ./make7-data; made if missing.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("MAKE7_DATA");
                if (string.IsNullOrEmpty(dir)) dir = "make7-data";
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
