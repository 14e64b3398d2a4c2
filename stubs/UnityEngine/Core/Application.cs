// Unity engine stand-in: Application (an Android device), Screen and SystemInfo with fixed plain values; OpenURL only logs the address;
// persistentDataPath is the device's files folder in the data folder (DataFolder), kept across starts.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English = 10, French = 14, German = 15, Japanese = 22, Spanish = 34, Unknown = 42 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isWebPlayer { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string version { get { return "1.0"; } }
        public static string bundleIdentifier { get { return "com.journey.standin"; } }
        public static string identifier { get { return bundleIdentifier; } }
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string persistentDataPath { get { return DataFolder.get(Path.Combine("device", "files")); } }
        public static string temporaryCachePath { get { return persistentDataPath; } }
        public static bool isQuitting { get; private set; }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void Quit() { isQuitting = true; }
    }

    public static class Screen
    {
        public static int width { get { return 1334; } }
        public static int height { get { return 750; } }
        public static float dpi { get { return 326f; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
        public static string deviceModel { get { return "Stand-in"; } }
        public static string deviceName { get { return "stand-in"; } }
        public static string operatingSystem { get { return "Linux stand-in"; } }
    }
}
