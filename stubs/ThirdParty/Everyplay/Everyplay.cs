// Everyplay SDK stand-in: this device does not support recording, so nothing is ever recorded or uploaded.
public static class Everyplay
{
    public delegate void UploadDidCompleteDelegate(int videoId);
    public static event UploadDidCompleteDelegate UploadDidComplete;

    public static void Initialize() { }
    public static void SetDisableSingleCoreDevices(bool disable) { }
    public static bool IsSupported() { return false; }
    public static bool IsRecordingSupported() { return false; }
    public static bool IsRecording() { return false; }
    public static void StartRecording() { }
    public static void StopRecording() { }
    public static void PlayLastRecording() { }
}
