using UnityEngine;
using System.Collections.Generic;

//! Records the runs through the device's replay tool (Everyplay, or ReplayKit) when the player has enabled it,
//! with the metadata of the last run.
public class ISVideoReplayMgr
{
	protected const string PREFS_KEY_ENABLED = "VideoReplayActivated";

	protected ISVideoReplayAbstract __replay;
	protected Dictionary<string, object> __metadata = new Dictionary<string, object>();

	public void init(System.Action<int> _uploadCallback, bool _useReplayKit = false)
	{
		__replay = _useReplayKit ? (ISVideoReplayAbstract)new ISVideoReplayReplayKit() : new ISVideoReplayEveryplay();
		__replay.init(_uploadCallback);
	}

	//! Kept here (read back for analytics) and given to the recorder (Everyplay keeps it with its recording).
	public void setMetadata(string _key, object _value)
	{
		__metadata[_key] = _value;
		if (__replay is ISVideoReplayEveryplay)
			Everyplay.SetMetadata(_key, _value);
	}

	public string getMetadataToString(string _key)
	{
		return __metadata.ContainsKey(_key) ? __metadata[_key].ToString() : string.Empty;
	}

	public bool isEnabled()
	{
		return PlayerPrefs.GetInt(PREFS_KEY_ENABLED, 0) == 1;
	}

	public void enableRecording(bool _enable)
	{
		PlayerPrefs.SetInt(PREFS_KEY_ENABLED, _enable ? 1 : 0);
		PlayerPrefs.Save();
	}

	public bool isSupported()
	{
		return __replay.isSupported();
	}

	public void startRecording()
	{
		if (isEnabled() && isSupported())
		{
			__replay.startRecording();
		}
	}

	public void stopRecording()
	{
		if (isEnabled() && isSupported())
		{
			__replay.stopRecording();
		}
	}

	public bool isReplayAvailable()
	{
		return isEnabled() && isSupported() && __replay.isRecordingAvailable();
	}

	public void playRecording()
	{
		__replay.playRecording();
	}
}
