// Stand-in for UnityEngine.Application: paths set by the host, the platform this runs as, quitting and the log callback.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static string dataPath { get; internal set; } = Path.GetFullPath("Assets");

        public static string streamingAssetsPath { get; internal set; } = Path.GetFullPath(Path.Combine("Assets", "StreamingAssets"));

        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine-standin");

        public static string temporaryCachePath { get; internal set; } = Path.Combine(Path.GetTempPath(), "engine-standin", "Cache");

        /// <summary>
        /// Settable, unlike Unity's read-only platform; isEditor and isMobilePlatform follow it.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxEditor;

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.LinuxEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; }
        }

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        /// <summary>
        /// Always true, whereas Unity gives false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isFocused { get; internal set; } = true;

        public static string version { get; set; } = "1.0.0";

        public static string unityVersion
        {
            get { return "standin"; }
        }

        public static string identifier { get; set; } = "com.standin.game";

        public static string productName { get; set; } = "Game";

        public static string companyName { get; set; } = "Company";

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static event LogCallback logMessageReceived;

        internal static void Logged(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        /// <summary>
        /// Broadcasts OnApplicationQuit even on an editor platform, where Unity ignores Quit.
        /// </summary>
        public static void Quit()
        {
            if (!EngineLoop.QuitRequested)
            {
                EngineLoop.QuitRequested = true;
                EngineLoop.Broadcast("OnApplicationQuit");
            }
        }

        /// <summary>
        /// Only logs; Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }
}
