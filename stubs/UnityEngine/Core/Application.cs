// Unity engine stand-in: Application (an Android device), Screen and SystemInfo with fixed plain values; OpenURL only logs the address;
// persistentDataPath is the device's files folder in the data folder (DataFolder), kept across starts.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English = 10, French = 14, German = 15, Japanese = 22, Spanish = 34, Unknown = 42 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isWebPlayer { get { return false; } }
        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "com.journey.standin"; } }
        /// <summary>
        /// This defaults to 30, where Unity's default is -1. Setting it changes no timing here,
        /// because EngineLoop always steps by its fixed delta.
        /// </summary>
        public static int targetFrameRate { get; set; } = 30;
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string persistentDataPath { get { return DataFolder.get(Path.Combine("device", "files")); } }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class Screen
    {
        public static int width { get { return 1334; } }
        public static int height { get { return 750; } }
        public static float dpi { get { return 326f; } }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
        public static string deviceModel { get { return "Stand-in"; } }
    }
}
