/*
 * Opens the boss-skip popup with its watch-ad choice shown only when a video ad is available for
 * the "boss_bot_wave" id. It then either plays that ad or buys the skip, closing the popup first
 * in both cases.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPopupBossSkipController : YRPopupControllerInterface
{
    public YRPopupBossSkipController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

	protected YRPopupBossSkipView getView()
	{
		return __view as YRPopupBossSkipView;
	}

	public override string getScreenName()
	{
		return "popup_boss_skip";
	}

	public override void open(Dictionary<string, object> _params = null)
	{
		bool canWatchAds = __app.isVideoAdAvailable ("boss_bot_wave");
		getView ().showScreen (canWatchAds);
	}

	// ------------ GAME METHODS ----------------
	public void onWatchAd()
	{
		// Uses the same ad id that open checked for availability.
		__uiCtrl.closePopup (false);
		//show ad
		__app.playVideoAd("boss_bot_wave");
	}

	public void onBuy()
	{
		__uiCtrl.closePopup (false);

		__app.buySkipHeatBossRun ();
	}

}
