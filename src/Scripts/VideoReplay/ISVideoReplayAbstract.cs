/*
 * Base for video replay backends. init stores an optional upload callback and runs the subclass
 * setup once. Subclasses report finished uploads through onUploadComplete, which passes the video
 * id on to that callback.
 */
using UnityEngine;

public abstract class ISVideoReplayAbstract 
{
    #region has to be defined in inherited classes!
    protected abstract void initRaw();

	public abstract bool isSupported();

	public abstract void startRecording();
	public abstract void stopRecording();
	public abstract bool isRecordingAvailable();

	public abstract void playRecording();
    #endregion


	protected bool __isInit = false;

	protected System.Action<int> __uploadCompleteCallback;


	public void init(System.Action<int> _uploadCallback = null)
	{
		// Later calls do nothing, so a callback passed to a second init is ignored.
		if (!__isInit)
		{
            __isInit = true;

            __uploadCompleteCallback = _uploadCallback;

			initRaw();
		}
	}


	protected void onUploadComplete(int _videoId)
	{
		if (__uploadCompleteCallback != null)
		{
			__uploadCompleteCallback(_videoId);
		}
	}
};
