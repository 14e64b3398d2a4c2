// iOS keychain plug-in stand-in (KeyChainBinding): the keychain is the data folder's device/keychain.json (DataFolder), kept across starts.
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class KeyChainBinding
{
    static string file() { return Path.Combine(DataFolder.get("device"), "keychain.json"); }

    public static void GetKeyChainData(out string userId, out string uuid)
    {
        string[] data = File.Exists(file()) ? JsonSerializer.Deserialize<string[]>(File.ReadAllText(file())) : new string[2];
        userId = data[0]; uuid = data[1];
    }

    public static void SetKeyChainData(string userId, string uuid) { File.WriteAllText(file(), JsonSerializer.Serialize(new[] { userId, uuid })); }
}
