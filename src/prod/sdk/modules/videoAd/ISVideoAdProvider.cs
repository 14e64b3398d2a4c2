/*
 * Base for rewarded video ad providers, each identified by one of the code constants. Subclasses
 * answer availability and start playback per reward id, then report the result through viewOver.
 * viewOver passes success, the provider code, the last reward id and __payout to the callback set
 * by setCallback. Placements map reward ids to provider-specific codes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ISVideoAdProvider
{	
	public const string VIDEOAD_PROVIDER_CODE_NONE = "";
	public const string VIDEOAD_PROVIDER_CODE_MGR = "mgr";
	public const string VIDEOAD_PROVIDER_CODE_UNITYADS = "unityads";
	public const string VIDEOAD_PROVIDER_CODE_ADCOLONY = "adcolony";
	public const string VIDEOAD_PROVIDER_CODE_VIDCOIN = "vidcoin";
	public const string VIDEOAD_PROVIDER_CODE_BOOM = "boom";
	public const string VIDEOAD_PROVIDER_CODE_FYBER = "fyber";
		
	protected string __code;
	protected string __rewardId;

	protected Action<bool, string, string, float> __viewCallback;
	protected Dictionary<string, string> __placements;

	/// <summary>
	/// Payout reported with each view result.
	/// </summary>
	protected float __payout = 0.001f;
		
	public ISVideoAdProvider(string _code)
	{
		__code = _code;
		__placements = new Dictionary<string, string>();
	}
		
	public string getCode()
	{
		return __code;
	}

	public void setCallback(Action<bool, string, string, float> _cb)
	{
		__viewCallback = _cb;
	}

	public abstract bool isVideoAvailable(string _rewardId);
	public abstract string playVideo(string _rewardId, string _userId = "");

	protected void viewOver(bool _success)
	{
		if (__viewCallback != null)
		{
			__viewCallback(_success, __code, __rewardId, __payout);
		}
	}

	public void addPlacement(string _rewardId, string _code)
	{
		// Dictionary.Add throws if the reward id already has a placement.
		__placements.Add(_rewardId, _code);
	}

	protected string getPlacementCode(string _rewardId)
	{
		if (__placements.ContainsKey(_rewardId))
		{
			return __placements[_rewardId];
		}
		// Unknown reward ids give null.
		return null;
	}
}
