/*
 * Implements the replay base on the Everyplay plugin and keeps a flag that tells whether a
 * finished recording exists.
 */
using UnityEngine;

public class ISVideoReplayEveryplay : ISVideoReplayAbstract
{
	protected bool __isReplayAvailable;


	#region implementations
	protected override void initRaw()
	{	
		Everyplay.Initialize();

		// Plugin upload completions reach the callback given to init through the base class.
		Everyplay.UploadDidComplete += onUploadComplete;
	}


	public override bool isSupported()
	{
		if (!Everyplay.IsSupported()) return false;
		if (!Everyplay.IsRecordingSupported()) return false;
		return true;
	}


	public override void startRecording()
	{
		__isReplayAvailable = false;
		Everyplay.StartRecording();
	}

	
	public override void stopRecording()
	{
		if (Everyplay.IsRecording())
		{
			Everyplay.StopRecording();
			// This is set only when a recording was running, so stopping without starting leaves
			// it false.
			__isReplayAvailable = true;
		}
	}


	public override bool isRecordingAvailable()
	{
		return __isReplayAvailable;
	}

	
	public override void playRecording()
	{
		Everyplay.PlayLastRecording();
	}
	#endregion
};
