/*
 * Fyber provider that reports no videos and answers every play request with an immediate failed
 * view.
 */
using UnityEngine;

//Fyber specific provider code
public class ISVideoAdProvider_fyber : ISVideoAdProvider
{
	public ISVideoAdProvider_fyber() : base(VIDEOAD_PROVIDER_CODE_FYBER)
	{
	}

	public void init()
	{
	}

	override public bool isVideoAvailable(string _rewardId)
	{
		return false;
	}

	public override string playVideo(string _rewardId, string _userId = "")
	{
		__rewardId = _rewardId;
		viewOver(false);
        return __code;
	}
}
