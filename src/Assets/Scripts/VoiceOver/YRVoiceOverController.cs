/*
 * Turns engine run events into voice-over cues by picking a named event for
 * YRVoiceOverManager.PlayEvent from fixed thresholds on wave height, barrel score and maneuver
 * timing. onEvent sends each event type to a handler, and onUpdate advances a timer that delays
 * the tube-in cue. The barrel fields are shared state: barrel_in starts the timer, the timer
 * firing unlocks the depth callouts, and barrel_out or a fall cancels a pending cue.
 */
using UnityEngine;

public class YRVoiceOverController : YREngineRunListener
{
    /// <summary>
    /// Every threshold is compared with &gt;=, so a value equal to a limit gets the higher cue.
    /// </summary>
    public static float WAVE_BIG_MIN_SIZE = 3.0f;
    public static float WAVE_HUGE_MIN_SIZE = 5.0f;
    public static float TUBE_IN_MIN_DT = 1.0f;
    public static float TUBE_OUT_AMAZING_MIN_SCORE = 15000;
    public static float TUBE_OUT_GOOD_MIN_SCORE = 5000;
    public static float MANEUVER_DONE_AMAZING_MIN_TIMING = 0.8f;
    public static float MANEUVER_DONE_GOOD_MIN_TIMING = 0.4f;

	protected YREngineRunScore __scoreMgr;

    /// <summary>
    /// Set by barrel_in and cleared when tube_in plays, on barrel_out or on a fall; while it is
    /// set, onUpdate adds frame time to __barrelDt.
    /// </summary>
    protected bool  __barrelWaiting;
    protected float __barrelDt;
    /// <summary>
    /// Both flags block the depth callouts. They stay true from barrel_in until tube_in plays, so
    /// depth changes in the first TUBE_IN_MIN_DT seconds, or in a barrel left early, say nothing,
    /// and each callout then plays at most once per barrel.
    /// </summary>
    protected bool  __barrelSuperDeepUsed;
    protected bool  __barrelDeepUsed;

    public YRVoiceOverController(YREngineRunScore _scoreMgr)
	{
		__scoreMgr = _scoreMgr;
	}

    public override void onEvent(YREngineRunEvent _event)
    {
        switch(_event.getType())
        {
            case "paddling":
                break;

            case "takeoff":
                takeoff(_event);
                break;

            case "barrel_in":
                barrelIn(_event);
                break;

            case "barrel_depth":
                barrelDepth(_event);
                break;

            case "barrel_out":
                barrelOut(_event);
                break;

            case "trick_done":
                trickDone(_event);
                break;

            case "turn_done":
                // Invalid turns produce no cue.
                if(_event.turn_isValid())
                {
                    turnDone(_event);
                }
                break;

            case "whitewash_in":
                break;

            case "whitewash_out":
                break;

            case "fall":
                fall(_event);                
                break;
        }
    }

    public override void onUpdate(float _dt)
    {
        if(__barrelWaiting)
        {
            __barrelDt += _dt;
            // With TUBE_IN_MIN_DT at 1, a barrel held for a full second plays tube_in; leaving
            // earlier clears the wait first, so the cue is skipped.
            if(__barrelDt >= TUBE_IN_MIN_DT)
            {
                YRVoiceOverManager.PlayEvent("tube_in");
                __barrelWaiting       = false;
                __barrelSuperDeepUsed = false;
                __barrelDeepUsed      = false;
            }
        }
    }

    public override void onUpdateBarrel(float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim)
	{
	}

	public override void onUpdateTurn(float _progression, bool _goingLeft)
    {
    }
    
    protected void takeoff(YREngineRunEvent _event)
    {
        float size = _event.takingoff_getWaveHeight();
        // Huge is checked first because any huge wave also passes the big limit; for example 4.0
        // gives wave_big, and anything below 3.0 plays nothing.
        if(size>=WAVE_HUGE_MIN_SIZE)
        {
            YRVoiceOverManager.PlayEvent("wave_huge");
        } else if(size>=WAVE_BIG_MIN_SIZE)
        {
            YRVoiceOverManager.PlayEvent("wave_big");
        }
    }

    protected void fall(YREngineRunEvent _event)
    {
        // Cancels a pending tube_in so it cannot play after the fall; of the fall types, only
        // takeoff_nocmd has a voice cue.
        __barrelWaiting = false;

        string type = _event.fall_getType();
        switch (type)
        {
            case "takeoff_nocmd":
                YRVoiceOverManager.PlayEvent("fall_dumb");
                break;
        }
    }

    protected void barrelIn(YREngineRunEvent _event)
    {
        __barrelWaiting       = true;
        __barrelDt            = 0.0f;
        __barrelSuperDeepUsed = true;
        __barrelDeepUsed      = true;
    }

    protected void barrelDepth(YREngineRunEvent _event)
    {
        int depth = _event.barrel_getDepth();
        // Only depths 3 and 2 trigger a cue. The superdeep cue does not mark deep as used, so a
        // later depth of 2 can still play the deep cue.
        if(!__barrelSuperDeepUsed && depth==3)
        {
            __barrelSuperDeepUsed = true;
            YRVoiceOverManager.PlayEvent("tube_getting_superdeep");
        } else if(!__barrelDeepUsed && depth==2)
        {
            __barrelDeepUsed = true;
            YRVoiceOverManager.PlayEvent("tube_getting_deep");
        }
    }

    protected void barrelOut(YREngineRunEvent _event)
    {
        __barrelWaiting = false;
        // The int total is compared with float thresholds: 15000 gives tube_out_amazing, 5000
        // gives tube_out_good and 4999 gives tube_out_ok.
        int score = __scoreMgr.getLastBarrelTotalPts();
        if(score>=TUBE_OUT_AMAZING_MIN_SCORE)
        {
            YRVoiceOverManager.PlayEvent("tube_out_amazing");
        } else if(score>=TUBE_OUT_GOOD_MIN_SCORE)
        {
            YRVoiceOverManager.PlayEvent("tube_out_good");
        } else
        {
            YRVoiceOverManager.PlayEvent("tube_out_ok");
        }
    }

    protected void trickDone(YREngineRunEvent _event)
    {
        float timing = _event.trick_getTiming();
        trickOver(timing);
    }

    protected void turnDone(YREngineRunEvent _event)
    {
        float timing = _event.turn_getTiming();
        trickOver(timing);
    }

    /// <summary>
    /// Shared grading for tricks and turns: a timing of 0.8 or more is amazing, 0.4 up to just
    /// under 0.8 is good, and anything lower, negatives included, is ok.
    /// </summary>
    protected void trickOver(float _timing)
    {
        if(_timing>=MANEUVER_DONE_AMAZING_MIN_TIMING)
        {
            YRVoiceOverManager.PlayEvent("maneuver_done_amazing");
        } else if(_timing>=MANEUVER_DONE_GOOD_MIN_TIMING)
        {
            YRVoiceOverManager.PlayEvent("maneuver_done_good");
        } else
        {
            YRVoiceOverManager.PlayEvent("maneuver_done_ok");
        }
    }
}
