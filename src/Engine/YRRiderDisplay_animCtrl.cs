/*
 * Forwards the generic rider display calls to the RiderAnimController on the same GameObject, and
 * sends outfit changes to YRRiderOutfitHandler. The paddling, barrel depth and crouching calls do
 * nothing here; paddling is handled inside the controller's own state machine instead.
 */
using UnityEngine;
using System;

public class YRRiderDisplay_animCtrl : YRRiderDisplay
{
	protected RiderAnimController		animCtrl ;
	
	protected YRRiderOutfitHandler		__outfitHandler;

	// Use this for initialization
	protected override void initObjects ()
	{
		base.initObjects ();
		
		// Both components are looked up once on this GameObject, and a missing one is only logged.
		animCtrl = GetComponent<RiderAnimController>();
		if(animCtrl == null)
		{Debug.LogError("Engine/RiderControl::RiderAnimController NOT FOUND");}

		__outfitHandler = GetComponent<YRRiderOutfitHandler>();

		if(__outfitHandler == null)
		{
			Debug.LogError("Engine/RiderControl::YRRiderOutfitHandler NOT FOUND");
		}
	}


	/// <summary>
	/// The version and low-poly arguments are ignored; the outfit handler equips from the
	/// configuration alone.
	/// </summary>
	public override void setTexturesAndMeshes (YRRiderConfiguration _riderConfig, string _version = "", bool _useLowPoly = true)
	{
		__outfitHandler.Equip(_riderConfig);
	}
	public override void setRidingDirection(bool _goingLeft)
	{
		// Sets the left_ or right_ prefix that the controller adds to every clip name.
		animCtrl.isGoingLeft = _goingLeft;
	}
	
	
	public override void startPaddling()
	{
	}
	
	public override void updateBarrelDepth(int _barrelDepth)
	{}
	
	public override void startPreTakeOff (Action _action, bool _takeOffBottom = false)
	{
		animCtrl.StartPreTakeOff(_action, _takeOffBottom);
	}
	public override void launchLateTakeOff(float _time)
	{
		animCtrl.LaunchLateTakeOff(_time);
	
	}
	/// <summary>
	/// Ending take-off lets the controller's next frame leave TAKE_OFF for ON_WAVE.
	/// </summary>
	public override void endTakeOff()
	{
		animCtrl.EndTakeOff();
	}
	
	public override void startClaim()
	{
		animCtrl.StartClaim();
	} // function startClaim ()
	public override void stopClaim()
	{
		animCtrl.StopClaim();
	}
	
	public override void startCrouching()
	{}
	public override void stopCrouching()
	{}
	
	public override void cutBack()
	{
		animCtrl.CutBack();
	}
	public override void stopCutBack()
	{
		animCtrl.StopCutBack();
	}
	public override void setCutbackPhase(string phase)
	{
		animCtrl.SetCutbackPhase(phase);
	}
	public override void initAnimState()
	{
		animCtrl.InitAnimState();
	}
	public override void speedUp()
	{
		animCtrl.SpeedUp();
	}
	public override void slowDown()
	{
		animCtrl.SlowDown();
	}
	
	public override void goDown(float rotationCoef)
	{ 
		animCtrl.GoDown(rotationCoef);
	}
	public override void goUp(float rotationCoef)
	{
		animCtrl.GoUp(rotationCoef);
	}
	
	public override void crash(string _anim, Action _callback)
	{
		// The controller switches to its crash state at once and invokes _callback after the crash
		// clip's length.
		animCtrl.Crash(_anim, _callback);
	}
	
	public override void launchTrick(string _anim, float time)
	{
		animCtrl.LaunchTrick(_anim, time);
	}
	
	public override void jump()
	{
		animCtrl.Jump();
	}
	public override void land(string _anim, Action _callback)
	{
		animCtrl.Land(_anim, _callback);
	}
}
