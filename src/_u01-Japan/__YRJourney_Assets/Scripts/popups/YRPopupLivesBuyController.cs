/*
 * Drives a four-pack purchase popup. open reads a title, four package ids, an icon and a reward id
 * from the parameters, asks the app whether a video ad exists for that reward id, and passes
 * everything to the view. The reward id and the extra integer are kept so onWatchAd can send them
 * with the ad request. onBuy routes a package id to one of four purchase calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPopupLivesBuyController : YRPopupControllerInterface
{
    public YRPopupLivesBuyController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

	protected YRPopupLivesBuyView getView()
	{
		return __view as YRPopupLivesBuyView;
	}

	public override string getScreenName()
	{
		return "popup_lives_buy";
	}

    /// <summary>
    /// Set in open and read by onWatchAd, so open must run before the ad button is used.
    /// </summary>
    protected string __rewardId;
    protected int __moreParam1 = 0;

    public override void open(Dictionary<string, object> _params = null)
	{
        // This value must be a boxed int or the cast throws. Every other key read below is
        // required, because a missing key makes the dictionary indexer throw.
        __moreParam1 = _params.ContainsKey("more_params_1") ? (int)_params["more_params_1"] : 0;

        string title = _params["title"] as string;
        string pack1 = _params["pack_1"] as string;
        string pack2 = _params["pack_2"] as string;
        string pack3 = _params["pack_3"] as string;
        string pack4 = _params["pack_4"] as string;
        Sprite icon = _params["image"] as Sprite;
        string screen = _params["screen"] as string;
        __rewardId = _params["reward_id"] as string;

        bool videoAdsAvailabe = __app.isVideoAdAvailable(__rewardId);
		getView ().setInfos (title, pack1, pack2, pack3, pack4, icon, videoAdsAvailabe);
		__view.showScreen ();

		__app.uiScreenOpen (screen, -1);
    }


    // ------------ GAME METHODS ----------------

    public void onWatchAd()
    {
        __uiCtrl.closePopup(false);
        //show ad
        __app.playVideoAd(__rewardId, __moreParam1);
    }

    public void onBuy(string _package)
    {
		// The popup closes before any purchase, even for a null or unknown package.
		onClose ();

        if (_package != null)
        {
            // Maps each known package id to a purchase group: 0 for buyLives, 1 for buyPractices,
            // 2 for buyBoosts and 3 for buyPlayByPlay.
            Dictionary<string, int> retMap = new Dictionary<string, int>()
            {
                { "lives_1", 0 },
                { "lives_10", 0 },
                { "lives_25", 0 },
                { "lives_100", 0 },

                { "practice_1", 1 },
                { "practice_10", 1 },
                { "practice_25", 1 },
                { "practice_100", 1 },

                { "boost_1", 2 },
                { "boost_10", 2 },
                { "boost_25", 2 },
                { "boost_100", 2 },

                { "pbp_1", 3 },
                { "pbp_10", 3 },
                { "pbp_25", 3 },
                { "pbp_100", 3 },
            };

            int bIdx;
            // An id not in the map is ignored. For example, "boost_25" maps to 2 and calls
            // buyBoosts("boost_25"), so the full package id is passed on, not the group.
            if (retMap.TryGetValue(_package, out bIdx)) {
                switch (bIdx)
                {
                    case 0:
                        __app.buyLives(_package);
                        break;

                    case 1:
                        __app.buyPractices(_package);
                        break;

                    case 2:
                        __app.buyBoosts(_package);
                        break;

                    case 3:
                        __app.buyPlayByPlay(_package);
                        break;
                    default:
                        break;
                }
            }

        }
    }
}
