/*
 * Drives a rider's legacy Unity Animation component from a per-frame state machine keyed on
 * riderState. Gameplay code calls the public methods (take-off, landing, crash, tricks, cutbacks),
 * which only set flags, timestamps and callbacks. Update then runs one handler per frame for the
 * current state; the handler picks and crossfades clips and moves riderState on once a timed phase
 * has elapsed. Every clip name gets a left_ or right_ prefix from isGoingLeft. Start reads clip
 * lengths, so the left_ pre-take-off, landing and crash clips must exist on riderAnim.
 */
using UnityEngine;
using System;

public class RiderAnimController : MonoBehaviour
{
	// take off
	public float preTakeOffTime;
	/// <summary>
	/// Set by FillParameters from the pre-take-off clip and compared with the time elapsed since
	/// preTakeOffTime.
	/// </summary>
	protected float preTakeOffLength;
	public Action PreTakeOffAction;

	// riding
	public bool isGoingLeft;
	public bool isSpeedingUp;
	public bool isSlowingDown;
	public float verticalFactor;
	/// <summary>
	/// While set, the ON_WAVE handler skips all pose, trick and cutback blending.
	/// </summary>
	protected bool __isClaiming;

	// crash
	protected bool crash;
	protected Action CrashAction;
	protected string crashAnim;
	protected float crashTime;
	protected float crashLength;

	// landing
	protected bool landed;
	protected Action LandingAction;
	protected float landTime;
	protected float landLength;

	// tricks
	protected bool isInTrick;
	protected string landingTrick;

	public Animation riderAnim;
	public YRRiderState riderState;
	/// <summary>
	/// verticalFactor above this selects the _up pose variants, and below verticalFactorToDownAnim
	/// the _down variants.
	/// </summary>
	public float verticalFactorToUpAnim = 0.5f;
	public float verticalFactorToDownAnim = -0.5f;
	/// <summary>
	/// Divides landLength to time the landing callback. With a 1.2 s landing and 2, the callback
	/// fires after 0.6 s, but ON_WAVE resumes only after the full 1.2 s.
	/// </summary>
	public float receptionAnimSpeed = 2f;

	public bool takeOff { get; set; }
	public bool bottomTakeOff { get; set; }
	public bool isInPreTakeOff { get; set; }
	public bool isInTakeOff { get; set; }
	public bool cutback { get; set; }
	public string cutbackPhase { get; set; }
	public bool reverseCutback { get; set; }

	protected void Start()
	{
		FillParameters();
	} // function Start ()

	protected void Update()
	{
		// States without a case leave the animation untouched.
		switch (riderState)
		{
			case YRRiderState.PADDLING:
				UpdatePaddlingState();
				break;
			case YRRiderState.TAKE_OFF:
				UpdateTakeOffState();
				break;
			case YRRiderState.LATE_TAKE_OFF:
				UpdateLateTakeOffState();
				break;
			case YRRiderState.ON_WAVE:
				UpdateOnWaveState();
				break;
			case YRRiderState.IN_AIR:
				UpdateInAirState();
				break;
			case YRRiderState.CRASH:
				UpdateCrashState();
				break;
			default:
				break;
		}
	} // function Update ()

	protected void PlayAnim(string _anim)
	{
		riderAnim.Play(SideAnimation() + _anim, PlayMode.StopAll);
	}

	protected void CrossFadeAnim(string _anim, float fadeTime)
	{
		riderAnim.CrossFade(SideAnimation() + _anim, fadeTime);
	}

	protected void CrossFadeAnim(string _anim, float fadeTime, float duration)
	{
		// fit the clip speed to the requested duration
		string l_sidedAnim = SideAnimation() + _anim;
		AnimationState l_animState = riderAnim[l_sidedAnim];
		// Stretches the clip to last exactly duration seconds. A 1.5 s clip with duration 0.5
		// plays at speed 3, so duration must be positive.
		l_animState.speed = l_animState.length / duration;
		// Every clip is stopped first, so the crossfade brings the target in from rest rather than
		// from the current pose.
		riderAnim.Stop();
		riderAnim.CrossFade(l_sidedAnim, fadeTime);
	}

	protected void BlendAnim(string _anim, float weight)
	{
		riderAnim.Blend(SideAnimation() + _anim, weight);
	}

	protected virtual void UpdatePaddlingState()
	{
		PlayAnim("rame");
		if (takeOff)
		{
			riderState = YRRiderState.TAKE_OFF;
		}
	} // function UpdatePaddlingState ()

	protected virtual void UpdateTakeOffState()
	{
		if (isInPreTakeOff)
		{
			CrossFadeAnim("pre_take_off", 0.2f);
			// The callback runs, then the pre-take-off phase ends and the take-off phase starts,
			// so the next frame runs the isInTakeOff branch.
			if (Time.time - preTakeOffTime > preTakeOffLength)
			{
				if (PreTakeOffAction != null)
				{
					PreTakeOffAction.Invoke();
				}
				EndPreTakeOff();
				StartTakeOff();
			}
		}
		else if (isInTakeOff)
		{
			if (bottomTakeOff)
			{
				CrossFadeAnim("take_off_bottom_in", 0.2f);
			}
			else
			{
				CrossFadeAnim("take_off", 0.2f);
			}
		}
		else
		{
			if (bottomTakeOff)
			{
				PlayAnim("take_off_bottom_out");
			}
			riderState = YRRiderState.ON_WAVE;
		}
	} // function UpdateTakeOffState ()

	protected void UpdateLateTakeOffState()
	{
		if (landed)
		{
			PlayAnim("late_take_off_out");
			float l_outLength = riderAnim.GetClip(SideAnimation() + "late_take_off_out").length;
			// Control returns at 80% of the out clip, so a 1 s clip hands over after 0.8 s.
			if (Time.time - landTime > l_outLength * 0.8f)
			{
				if (LandingAction != null)
				{
					LandingAction.Invoke();
				}
				riderState = YRRiderState.ON_WAVE;
			}
		}
	} // function UpdateLateTakeOffState ()

	protected void UpdateOnWaveState()
	{
		if (__isClaiming)
		{
			// Both fades are issued every frame, and the tube pose is requested last.
			CrossFadeAnim("pose_normal", 1f);
			CrossFadeAnim("pose_tube", 0.3f);
		}
		else if (!isInTrick)
		{
			CrossFadeAnim("pose_normal", 0.5f);
			if (isSpeedingUp)
			{
				if (verticalFactor > verticalFactorToUpAnim)
				{
					// The weight scales with tilt: a verticalFactor of 0.6 gives 12, and -0.6 in
					// the down branch also gives 12.
					BlendAnim("pose_accel_up", verticalFactor * 20f);
				}
				else if (verticalFactor < verticalFactorToDownAnim)
				{
					BlendAnim("pose_accel_down", verticalFactor * -20f);
				}
				else
				{
					BlendAnim("pose_acceleration", 10f);
				}
			}
			else if (isSlowingDown)
			{
				if (verticalFactor > verticalFactorToUpAnim)
				{
					BlendAnim("pose_stall_up", verticalFactor * 20f);
				}
				else if (verticalFactor < verticalFactorToDownAnim)
				{
					BlendAnim("pose_stall_down", verticalFactor * -20f);
				}
				else
				{
					BlendAnim("pose_stall", 10f);
				}
			}
			else if (verticalFactor > verticalFactorToUpAnim)
			{
				BlendAnim("pose_normal_up", verticalFactor * 20f);
			}
			else if (verticalFactor < verticalFactorToDownAnim)
			{
				BlendAnim("pose_normal_down", verticalFactor * -20f);
			}

			if (cutback)
			{
				if (cutbackPhase == "ToTop")
				{
					CrossFadeAnim("pose_cutback_2", 0.1f);
				}
				else if (cutbackPhase == "ToVertical")
				{
					// ToVertical and ToBack share the same pose.
					CrossFadeAnim("pose_cutback_3", 0.1f);
				}
				else if (cutbackPhase == "ToBack")
				{
					CrossFadeAnim("pose_cutback_3", 0.1f);
				}
				else if (cutbackPhase == "ToShortEnd")
				{
					CrossFadeAnim("cutback_short_end", 0.3f);
				}
				else if (cutbackPhase == "ToFullEnd")
				{
					CrossFadeAnim("cutback_full_end", 0.1f);
				}
				else if (cutbackPhase == "ToReverseEnd")
				{
					// Marks a 0.5 s trick, so pose blending is skipped until ReleaseTrick runs.
					isInTrick = true;
					Invoke("ReleaseTrick", 0.5f);
					PlayAnim("cutback_reverse_end");
				}
			}
		}

		// This runs even while claiming or in a trick, so any Jump moves the rider to IN_AIR.
		if (!landed)
		{
			riderState = YRRiderState.IN_AIR;
		}
	} // function UpdateOnWaveState ()

	protected void UpdateInAirState()
	{
		if (landed)
		{
			PlayAnim(landingTrick);
			if (Time.time - landTime > landLength / receptionAnimSpeed)
			{
				if (LandingAction != null)
				{
					LandingAction.Invoke();
					// Clearing the callback makes it fire once, while the state waits for the full
					// landing length.
					LandingAction = null;
				}
				if (Time.time - landTime > landLength)
				{
					riderState = YRRiderState.ON_WAVE;
				}
			}
		}
	} // function UpdateInAirState ()

	protected void UpdateCrashState()
	{
		// Only an empty string triggers the fallback; a null name does not match.
		if (crashAnim == string.Empty)
		{
			crashAnim = "default_crash";
			crashLength = 0.5f;
		}
		CrossFadeAnim(crashAnim, 0.2f);
		if (crash && Time.time - crashTime > crashLength)
		{
			crash = false;
			// Clears the name, so the next Crash must supply a new one.
			crashAnim = null;
			CrashAction.Invoke();
			riderState = YRRiderState.ON_WAVE;
		}
	} // function UpdateCrashState ()

	/// <summary>
	/// landed starts true, so entering ON_WAVE does not jump straight to IN_AIR.
	/// </summary>
	public void InitAnimState()
	{
		riderState = YRRiderState.PADDLING;
		takeOff = false;
		isInPreTakeOff = false;
		isInTakeOff = false;
		isSpeedingUp = false;
		isSlowingDown = false;
		verticalFactor = 0f;
		cutback = false;
		__isClaiming = false;
		crash = false;
		landed = true;
	} // function InitAnimState ()

	/// <summary>
	/// Setting takeOff makes the PADDLING handler switch to TAKE_OFF on the next frame.
	/// </summary>
	public virtual void StartPreTakeOff(Action _action, bool _takeOffBottom = false)
	{
		takeOff = true;
		bottomTakeOff = _takeOffBottom;
		isInPreTakeOff = true;
		preTakeOffTime = Time.time;
		PreTakeOffAction = _action;
	}

	public virtual void EndPreTakeOff()
	{
		isInPreTakeOff = false;
	}

	public virtual void StartTakeOff()
	{
		takeOff = true;
		isInTakeOff = true;
	}

	public void EndTakeOff()
	{
		isInTakeOff = false;
	}

	public void SpeedUp()
	{
		isSpeedingUp = true;
		isSlowingDown = false;
	}

	public void SlowDown()
	{
		isSlowingDown = true;
		isSpeedingUp = false;
	}

	public void GoDown(float rotationCoef)
	{
		// Negated so that a positive coefficient tilts the pose downward.
		verticalFactor = -rotationCoef;
	}

	public void GoUp(float rotationCoef)
	{
		verticalFactor = rotationCoef;
	}

	public void CutBack()
	{
		cutback = true;
	}

	public void SetReverseCutBack()
	{
		reverseCutback = true;
	}

	public void StopCutBack()
	{
		cutback = false;
	}

	public void StartClaim()
	{
		__isClaiming = true;
	}

	public void StopClaim()
	{
		__isClaiming = false;
	}

	public void Jump()
	{
		landed = false;
	}

	public void Land(string _anim, Action _callback)
	{
		landingTrick = _anim;
		landed = true;
		landTime = Time.time;
		LandingAction = _callback;
	}

	public void Crash(string _anim, Action _callback)
	{
		crashAnim = _anim;
		crash = true;
		crashTime = Time.time;
		CrashAction = _callback;
		// Switches state immediately from any state; the crash clip then plays until crashLength
		// has elapsed.
		riderState = YRRiderState.CRASH;
	}

	public void SetCutbackPhase(string phase)
	{
		cutbackPhase = phase;
	}

	public void LaunchLateTakeOff(float time)
	{
		Debug.Log("Launch Late Take Off, duration : " + time);
		riderState = YRRiderState.LATE_TAKE_OFF;
		// IN_AIR-style waiting: the late take-off handler does nothing until Land sets landed.
		landed = false;
		isInTrick = true;
		// Invoke looks ReleaseTrick up by name, so renaming that method silently stops trick
		// release.
		Invoke("ReleaseTrick", time);
		CrossFadeAnim("late_take_off_in", 0.1f, time);
	}

	public void LaunchTrick(string _anim, float time)
	{
		isInTrick = true;
		Invoke("ReleaseTrick", time);
		// The trick clip is stretched to last exactly as long as the isInTrick window.
		CrossFadeAnim(_anim, 0.1f, time);
	}

	private void ReleaseTrick()
	{
		isInTrick = false;
	}

	protected void FillParameters()
	{
		// Only left_ clips are measured; their lengths are used for both sides.
		preTakeOffLength = riderAnim.GetClip("left_pre_take_off").length;
		landLength = riderAnim.GetClip("left_landing").length;
		crashLength = riderAnim.GetClip("left_default_crash").length;
	} // function FillParameters ()

	protected string SideAnimation()
	{
		return isGoingLeft ? "left_" : "right_";
	}
}
