/*
 * Connects Unity Ads to the ISVideoAdProvider base class. Availability checks and playback both
 * map the reward id to a placement code with getPlacementCode. playVideo stores the reward id in
 * base-class state before showing the ad. The show callback then reports the outcome through
 * viewOver.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ISVideoAdProvider_unityads : ISVideoAdProvider
{
	public ISVideoAdProvider_unityads() : base("unityads")
	{
    }

	/// <summary>
	/// On an unsupported platform this only logs an error, so the SDK is never initialized.
	/// </summary>
	public void init(string _appId)
	{
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(_appId);
        }
        else
        {
            Debug.LogError("Can't init UnityAds: platform not supported");
        }
    }

    public override bool isVideoAvailable(string _rewardId)
    {
        return Advertisement.IsReady(getPlacementCode(_rewardId));
    }

    public override string playVideo(string _rewardId, string _userId = "")
    {
        __rewardId = _rewardId;

        string placementCode = getPlacementCode(_rewardId);

        // The result arrives later through onPlayOver, so playVideo returns __code without waiting
        // for the ad to end.
        Advertisement.Show(placementCode, new ShowOptions() { resultCallback = this.onPlayOver });
        return __code;
    }

    protected void onPlayOver(ShowResult _result)
    {
        // Only Finished counts as a completed view; Skipped and Failed both report false.
        if (_result == ShowResult.Finished)
        {
            viewOver(true);
        }
        else
        {
            viewOver(false);
        }
    }
}
