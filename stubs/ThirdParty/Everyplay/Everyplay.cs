// Everyplay SDK stand-in: this device (an Android phone) records the screen while the game asks it to (start, stop), keeps
// the last recording (its length in game seconds and the metadata set on it) and plays it as a line on the console. Nothing is uploaded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Everyplay
{
    public delegate void UploadDidCompleteDelegate(int videoId);
    public static event UploadDidCompleteDelegate UploadDidComplete;

    static float s_startTime = -1f;
    static float s_lastLength = -1f;
    static readonly Dictionary<string, object> s_metadata = new Dictionary<string, object>();

    public static void Initialize() { }
    public static void SetDisableSingleCoreDevices(bool disable) { }
    /// <summary>
    /// Always true here, unlike Everyplay, which checks the device.
    /// </summary>
    public static bool IsSupported() { return true; }
    public static bool IsRecordingSupported() { return true; }
    public static bool IsRecording() { return s_startTime >= 0f; }

    //! A new recording: the last one and its metadata are dropped.
    public static void StartRecording()
    {
        s_startTime = Time.time;
        s_metadata.Clear();
    }

    public static void StopRecording()
    {
        if (!IsRecording()) return;
        s_lastLength = Time.time - s_startTime;
        s_startTime = -1f;
    }

    //! Metadata of the recording being made, or of the last one.
    public static void SetMetadata(string key, object val) { s_metadata[key] = val; }

    public static void PlayLastRecording()
    {
        if (s_lastLength < 0f) return;
        // Logs only; Everyplay plays the video.
        Debug.Log("[Everyplay] playing the last recording: " + s_lastLength.ToString("0.0") + " s, " + string.Join(", ", s_metadata.Select(m => m.Key + "=" + m.Value)));
    }
}
