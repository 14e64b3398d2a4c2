// Unity engine stand-in, not part of Unity's API: the data folder, where the device's storage (PlayerPrefs, the keychain,
// persistentDataPath) and the game's server stand-in keep their state across starts. Setting YR_DATA_DIR, by default ~/.journey.
using System;
using System.IO;

namespace UnityEngine
{
    public static class DataFolder
    {
        //! A part of the data folder (created), e.g. "device"; the setting is read on each use, so that each test has its own folder.
        public static string get(string part)
        {
            string root = Environment.GetEnvironmentVariable("YR_DATA_DIR") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".journey");
            return Directory.CreateDirectory(Path.Combine(root, part)).FullName;
        }
    }
}
