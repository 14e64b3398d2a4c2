/*
 * Wraps the AdColony SDK: init configures it with the placement codes registered so far and routes
 * its video-finished event into viewOver.
 */
using System.Collections.Generic;
using UnityEngine;

//AdColony specific provider code
public class ISVideoAdProvider_adcolony : ISVideoAdProvider
{
	public ISVideoAdProvider_adcolony() : base(VIDEOAD_PROVIDER_CODE_ADCOLONY)
	{
	}

    /// <summary>
    /// Call after every addPlacement, since only the placements present now are passed to
    /// Configure; the handler assignment replaces any previous one.
    /// </summary>
    public void init(string _storeDeclaration, string _appId)
    {
		List<string> placements = new List<string>();
		foreach (var pair in __placements)
		{
			placements.Add(pair.Value);			
		}
		AdColony.Configure(_storeDeclaration, _appId, placements.ToArray());
		AdColony.OnVideoFinished = onPlayOver;
    }

	public override bool isVideoAvailable(string _rewardId)
	{
		var placement = getPlacementCode(_rewardId);
        var returnValue = AdColony.IsVideoAvailable(placement);
		return returnValue;
	}
	
	public override string playVideo(string _rewardId, string _userId = "")
	{
		AdColony.SetCustomID(_userId);
        // Stored so the finish callback reports this reward id.
        __rewardId = _rewardId;
		var placement = getPlacementCode(_rewardId);
        AdColony.ShowV4VC( false, placement);
        return __code;
	}

    protected void onPlayOver(bool _adShown)
    {
		viewOver(_adShown);
    }
}
