/*
 * Adapts the VidCoin SDK to the rewarded-video provider interface. init has to run before
 * playVideo: it empties both VidCoin callback lists and registers onPlayOver, the only way a
 * played ad reports back through viewOver. playVideo sends the user id, stores the reward id and
 * plays the placement mapped from it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ISVideoAdProvider_vidcoin : ISVideoAdProvider
{
	public ISVideoAdProvider_vidcoin() : base("vidcoin")
	{
	}

	public void init()
	{
		VidCoin.OnViewWillAppear.Clear();
		VidCoin.OnDidValidateView.Clear();

		if (!VidCoin.OnDidValidateView.Contains(this.onPlayOver))
		{
			VidCoin.OnDidValidateView.Add(this.onPlayOver);
		}
	}

	public override bool isVideoAvailable(string _rewardId)
	{
        string placementCode = getPlacementCode(_rewardId);
        return VidCoin.VideoIsAvailableForPlacement(placementCode);
    }

	public override string playVideo(string _rewardId, string _userId = "")
	{
        Dictionary<string, string> userAttributes = new Dictionary<string, string>();
        userAttributes.Add("userGameId", _userId);
        userAttributes.Add("birthYear", string.Empty);
        userAttributes.Add("gender", string.Empty);

        VidCoin.UpdateUserDictionary(userAttributes);

        __rewardId = _rewardId;
        string placementCode = getPlacementCode(_rewardId);

        VidCoin.PlayAdForPlacementCode(placementCode);
        return __code;
    }

    protected void onPlayOver(Dictionary<string, object> _viewInfo)
    {
		// statusCode is unboxed as an int, so a missing key or a value of another type throws; any
		// status other than VIEW_COMPLETE counts as not completed.
		VidCoin.VCStatusCode status = (VidCoin.VCStatusCode)(System.Int32)_viewInfo["statusCode"];

        if (status == VidCoin.VCStatusCode.VIEW_COMPLETE)
        {
            viewOver(true);
        }
        else
        {
            viewOver(false);
        }
    }
}
