// Stand-in for UnityEngine's Application, RuntimePlatform, Screen and SleepTimeout (engine not available here).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        static string strDataPath;

        public static int targetFrameRate = -1;
        public static bool isQuitting;

        // The game's data folder: env var GAME_DATA_PATH, else StreamingAssets beside the assembly; tests may set it.
        public static string streamingAssetsPath
        {
            get { return strDataPath ?? Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
            set { strDataPath = value; }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        // No process exit here: the host stops its loop; OnApplicationQuit is sent and PlayerPrefs saved.
        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            Debug.Log("Application.Quit");
            EngineLoop.Quit();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }
}
