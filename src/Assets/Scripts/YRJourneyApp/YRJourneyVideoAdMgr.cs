using UnityEngine;

//! Rewarded video ads of the Journey: the providers are queued in an ISVideoAdManager, the first one having a video plays it.
//! A video watched till the end gives its reward to the user (the reward id is a reward type of the YRJourneyApp).
public class YRJourneyVideoAdMgr
{
	protected const string UNITYADS_APP_ID = "YOUR_UNITYADS_GAME_ID";
	protected const string ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";

	protected YRJourneyApp __app;
	protected ISVideoAdManager __adMgr;

	public YRJourneyVideoAdMgr(YRJourneyApp _app)
	{
		__app = _app;
		__adMgr = new ISVideoAdManager();
	}

	//! creates the providers, in order of preference, with the placement of each reward
	public void init()
	{
		ISVideoAdProvider_unityads unityAds = new ISVideoAdProvider_unityads();
		unityAds.addPlacement(YRJourneyApp.REWARD_TYPE_LIVES, "rewardedVideo");
		unityAds.init(UNITYADS_APP_ID);
		addProvider(unityAds);

		ISVideoAdProvider_vidcoin vidCoin = new ISVideoAdProvider_vidcoin();
		vidCoin.addPlacement(YRJourneyApp.REWARD_TYPE_LIVES, "YOUR_VIDCOIN_PLACEMENT_LIVES");
		vidCoin.init();
		addProvider(vidCoin);

		ISVideoAdProvider_adcolony adColony = new ISVideoAdProvider_adcolony();
		adColony.addPlacement(YRJourneyApp.REWARD_TYPE_LIVES, "YOUR_ADCOLONY_ZONE_LIVES");
		adColony.init("version:" + GameConfig.GetVersionNumber() + ",store:" + GameConfig.GetRealStoreName(), ADCOLONY_APP_ID);
		addProvider(adColony);
	}

	protected void addProvider(ISVideoAdProvider _provider)
	{
		_provider.setCallback(onVideoOver);
		__adMgr.addProvider(_provider);
	}

	public bool isVideoAdAvailable(string _rewardId)
	{
		return __adMgr.isVideoAvailable(_rewardId);
	}

	public void playVideoAd(string _rewardId)
	{
		string provider = __adMgr.playVideo(_rewardId, __app.getUserId());
		if (provider == ISVideoAdProvider.VIDEOAD_PROVIDER_CODE_NONE)
		{
			Debug.LogWarning("[YRJourneyVideoAdMgr] no video ad available for reward " + _rewardId);
			return;
		}
		AnalyticsManager.Instance.IncentiveView(provider, _rewardId);
	}

	//! a video is over: rewarded only if watched till the end
	protected void onVideoOver(bool _success, string _provider, string _rewardId, float _payout)
	{
		if (_success)
		{
			AnalyticsManager.Instance.IncentivePayout(_provider, _rewardId, _payout);
			__app.giveRewardToUser(_rewardId, "1");
		}
	}
}
