/*
 * Drives a Mecanim Animator through bool, float, int and trigger parameters instead of playing
 * clips by name. Callbacks for pre take-off, crash and landing are stored in fields and run after
 * fixed delays through name-based Invoke, not when an animation ends. Meshes are chosen by version
 * from m_meshVersions, and tricks change the Animator's overall speed for a while.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class YRRiderDisplay_mecanim : YRRiderDisplay
{
	public List<YRRiderMesh> m_meshVersions;
	
	protected Action __pretakeoffCB;
	protected Action __crashCB;
	protected Action __landCB;
	
	protected Animator __animator;

	// Use this for initialization
	protected override void initObjects ()
	{
		// These objects are found by name anywhere in the scene, not only under this object.
		__rider3DObject = GameObject.Find ("01_default_fs");

		__falseRider = GameObject.Find ("falseRider");
		__socle = GameObject.Find ("Root");
		__animator = GetComponent<Animator> ();
	}


	public override void setTexturesAndMeshes (YRRiderConfiguration _riderConfig, string _version = "", bool _useLowPoly = true)
	{
		// Only the entry whose getName matches _version is initialised and every other one is
		// hidden, so a version with no match hides them all.
		for (int i =0; i<m_meshVersions.Count; i++) {
			if (m_meshVersions [i].getName () == _version) {
				m_meshVersions [i].init (_riderConfig, _useLowPoly);
			} else {
				m_meshVersions [i].hide ();
			}
		}
	}

	public override void setRidingDirection (bool _goingLeft)
	{
	}


	public override void startPaddling ()
	{
		__animator.Play ("paddling");
	}

	public override void startPreTakeOff (Action _action, bool _takeOffBottom = false)
	{
		__pretakeoffCB = _action;
		
		__animator.SetTrigger("takeoff");
		// The callback runs 0.2 s after the trigger whatever the animation's progress, and the
		// string must match endPreTakeoff.
		Invoke("endPreTakeoff", 0.2f);
	}
	public void endPreTakeoff()
	{
		if(__pretakeoffCB != null)
		{
			__pretakeoffCB.Invoke();
		}
		
	}
	public override void launchLateTakeOff(float _time)
	{
	}
	
	public override void endTakeOff()
	{
	}
	
	public override void startClaim()
	{
		__animator.SetBool("barrel_claim", true);
	}
	public override void stopClaim()
	{
		__animator.SetBool("barrel_claim", false);
	}
	public override void startCrouching()
	{
		__animator.SetBool("must_crouch", true);
	}
	public override void stopCrouching()
	{
		__animator.SetBool("must_crouch", false);
	}
	
	public override void cutBack()
	{
	}
	public override void stopCutBack()
	{}
	
	public override void setCutbackPhase(string phase)
	{}
	
	public override void initAnimState()
	{}
	
	public override void speedUp()
	{
		__animator.SetBool("stall", false);
	}
	public override void slowDown()
	{
		__animator.SetBool("stall", true);
	}
	
	public override void goDown(float _rotationCoef)
	{
		__animator.SetFloat("Blend", -_rotationCoef);
	}
	
	public override void goUp(float _rotationCoef)
	{
		__animator.SetFloat("Blend", _rotationCoef);
	}
	
	public override void crash(string _anim, Action _callback)
	{
		__crashCB = _callback;
		// _anim is not used, and the callback runs 0.5 s later.
		Invoke("endCrash", 0.5f);
	}
	
	public void endCrash()
	{
		if(__crashCB != null)
		{
			__crashCB.Invoke();
		}
	}
	
	public override void updateBarrelDepth(int _barrelDepth)
	{
		__animator.SetInteger("barrel_depth", _barrelDepth);
	}
	
	public override void launchTrick(string _anim, float _time)
	{
		
	//Delta speed between the default duration (1.25s) and _time
		float l_defaultDuration = 1.25f;
		
		// Scales the Animator so a 1.25 s trick fits _time: _time 0.5 gives speed 2.5, which is
		// restored after 0.5 s.
		float l_newSpeed = l_defaultDuration / _time;
		
		changeSpeed(l_newSpeed, _time);
		
		__animator.SetTrigger(_anim);
	}
	
	protected void changeSpeed(float _newSpeed, float _duration)
	{
		// Cancelling a pending restore stops an earlier trick's timer from resetting the speed in
		// the middle of this one.
		CancelInvoke("restoreAnimatorSpeed");
		__animator.speed = _newSpeed;
		Invoke("restoreAnimatorSpeed", _duration);
	}
	
	protected void restoreAnimatorSpeed()
	{
		__animator.speed = 1;
	}
	
	
	
	public override void jump()
	{
	}
	public override void land(string _anim, Action _callback)
	{
		__landCB = _callback;
		Invoke("endLanding", 0.5f);
	}
	
	public void endLanding()
	{
		if(__landCB != null)
		{
			__landCB.Invoke();
		}
	}
}
