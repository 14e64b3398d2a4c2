/*
 * Boom provider that stores an app id but never reports a video as available.
 */
using UnityEngine;

//Boom specific provider code
public class ISVideoAdProvider_boom : ISVideoAdProvider
{
	protected string __appId;
	
	public ISVideoAdProvider_boom() : base(VIDEOAD_PROVIDER_CODE_BOOM)
	{
	}

	public void init(string _appId)
	{
		__appId = _appId;
	}

	override public bool isVideoAvailable(string _rewardId)
	{
		return false;
	}

	public override string playVideo(string _rewardId, string _userId = "")
	{
		// Playing reports a failed view through the callback at once, with this reward id.
		__rewardId = _rewardId;
		viewOver(false);
        return __code;
	}
}
