/*
 * Replay backend whose setup, recording and playback do nothing. It reports itself unsupported and
 * never has a recording available.
 */
using UnityEngine;

public class ISVideoReplayReplayKit : ISVideoReplayAbstract
{
    #region implementations
    protected override void initRaw()
    {
    
    }


    public override bool isSupported()
    {
       return false;
    }


    public override void startRecording()
    {

    }


    public override void stopRecording()
    {

    }


    public override bool isRecordingAvailable()
    {
        return false;
    }


    public override void playRecording()
    {

    }
    #endregion
};
