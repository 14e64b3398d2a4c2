// AdColony SDK stand-in: no video ad is ever available; a video asked for anyway ends at once as not shown.
using UnityEngine;

public static class AdColony
{
    public static System.Action<bool> OnVideoFinished;

    public static void Configure(string appVersion, string appId, params string[] zoneIds) { Debug.Log("[AdColony] configured " + appId + " zones " + string.Join(",", zoneIds)); }
    /// <summary>
    /// Always false here; the SDK answers true when a video is ready in the zone.
    /// </summary>
    public static bool IsVideoAvailable(string zoneId) { return false; }
    public static void SetCustomID(string customId) { }
    public static bool ShowV4VC(bool popup, string zoneId)
    {
        OnVideoFinished?.Invoke(false);
        return false;
    }
}
