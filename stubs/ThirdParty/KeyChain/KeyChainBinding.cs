// iOS keychain plug-in stand-in (KeyChainBinding): the keychain is an in-memory store for the process's life.
public static class KeyChainBinding
{
    static string s_userId, s_uuid;

    public static void GetKeyChainData(out string userId, out string uuid) { userId = s_userId; uuid = s_uuid; }
    public static void SetKeyChainData(string userId, string uuid) { s_userId = userId; s_uuid = uuid; }
}
