/*
 * Runs the pre-run screen where the player reviews a run, picks paid boosts and starts the
 * gameplay. YRPreparationController.open validates the run passed in its parameters, fills the
 * view, and shows the screen. The view holds the widgets and forwards every button to the
 * controller. Boost widgets call back on each change, and the controller sums the four widget
 * prices into the displayed cost. onPlay then copies the three tiered selections into the run,
 * asks the run to pay for them, and only then consumes a practice run and launches gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////

public class YRPreparationController : YRScreenControllerInterface
{
	/// <summary>
	/// Run description passed to open under "run_infos". Every later handler reads boosts, practice
	/// state, top-bar data and analytics from it, so handlers assume open succeeded.
	/// </summary>
	protected YRGamePlayRun __runInfos;
	protected ISSurfAtlasRider __rider;
    protected string __tipKey;

     /// <summary>
     /// initPartner resets both fields. The code picks which partner object showPartnerLink
     /// reveals, and both code and URL go to the app when the link is clicked.
     /// </summary>
     protected string __partnerURL;
     protected string __partnerCode;
    ////////////////////////////////////////////////////////////////////////////////////////////

	public YRPreparationController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl)
	{
	}

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void initPartner()
    {
        __partnerCode = string.Empty;
        __partnerURL = string.Empty;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

	protected YRPreparationView getView()
	{
		return __view as YRPreparationView;
	}

	public override string getScreenName()
	{
		return "preparation";
	}

	////////////////////////////////////////////////////////////////////////////////////////////

	public override void open(Dictionary<string, object> _params = null)
	{
		// A missing key or a value that is not a YRGamePlayRun gives null, and the screen backs
		// out to the previous one instead of opening.
		__runInfos = _params.ContainsKey("run_infos") ? _params["run_infos"] as YRGamePlayRun : null;
		if(__runInfos == null)
		{
			__uiCtrl.gotoPreviousScreen();
			return;
		}

		ISSurfAtlasSpot spot = __runInfos.getSpot();
		if(spot == null)
		{
			Debug.LogError("[YRPreparationController] not spot found!");
			__uiCtrl.gotoPreviousScreen();
			return;
		}
		
		// The returned id is used to fetch the rider whose name and picture fill the tip panel,
		// and who is later passed to openTip.
		string riderId = __app.makeSureRiderExists(spot.getLocalRider());
        __rider = __app.getRider(riderId);

        __tipKey = spot.createTipKey();
        ISImgTilesItem image = __app.getImgTile("rider", __rider.getImage());
        getView().updateTip(__rider, image);

        // These two values become the two tier prices of the three tiered boost widgets. The call
        // also resets all four selections to index 0.
        getView().initBoostPrices(2, 3);

        // Extra wave booster
        int extraWavePrice = __runInfos.isBoostUnlocked("extra_wave") ? 2 : 0;
        // The extra wave costs 2 when unlocked and 0 otherwise. A price of 0 hides its widget and
        // leaves it unselected, while 2 preselects it, so its cost enters the total.
        getView().initBoostExtraWave(extraWavePrice);

        // Boost unlocked by current level
        getView().setBoostLocked("boost_tube", __runInfos.isBoostUnlocked("boost_tube"));
        getView().setBoostLocked("boost_trick", __runInfos.isBoostUnlocked("boost_trick"));
        getView().setBoostLocked("boost_trick_timing", __runInfos.isBoostUnlocked("boost_trick_timing"));

        // Computes the first total only after every widget has its price and selection. Widget
        // callbacks only run on later changes.
        onBoostChanged();

        bool show_boosts = __runInfos.isBoostActive();
        getView().showBoosts(show_boosts);

        YRRiderConfiguration config = __app.getRiderConfiguration();
		bool isSpecial = __app.isSpecialOnShopItems();
        getView().updateRider(config, isSpecial);

        bool isPractice = __runInfos.getIsPractice();
        bool ignoreCost = __runInfos.getMustUsePracticeRun();
        // isPractice swaps the play button for the practice button, and ignoreCost independently
        // shows the use-practice-run notice.
        getView().showMustUsePracticeRun(isPractice, ignoreCost);

        initPartner();

        // Shows only the partner object whose name equals the current code, and shows the link
        // itself only if one matched.
        getView().showPartnerLink(__partnerCode);
        
        show();

        // Top bar
        __uiCtrl.showTopBar(__runInfos.getTopBarTitle(),
                            __runInfos.getTopBarSubtitle(),
                            __runInfos.getTopBarUseLives(),
                            __runInfos.getTopBarSubtitle2(),
                            __runInfos.getTopBarUsePractice(),
                            __runInfos.getTopBarUsePlayByPlay());
        __uiCtrl.setTopbarIcon(__runInfos.getTopBarIcon());

        // Analytics
        __app.uiScreenOpen("preparation", __runInfos.getLevelId());
        // Sends the screen-open report plus the run's own preparation event. showAfterPopupClose
        // repeats only the screen-open report.
        __runInfos.sendAnalyticsPrepEvent();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public override void showAfterPopupClose()
    {
        __app.uiScreenOpen("preparation", __runInfos.getLevelId());
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBoostChanged()
    {
        // Widget callbacks can fire while the view is not ready, and this guard keeps them from
        // touching it.
        if (!isViewInit())
        {
            return;
        }

        // Example: tube tier priced 3 plus a preselected extra wave priced 2 gives 5, which
        // setPrice displays as "-5".
        int price = getBoostPrice();
        getView().setPrice(price);
    }

    protected int getBoostPrice()
    {
        int price = 0;

        price += getView().getBoostPrice("boost_tube");
        price += getView().getBoostPrice("boost_trick");
        price += getView().getBoostPrice("boost_trick_timing");
        price += getView().getBoostPrice("extra_wave");

        return price;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onPlay()
    {
        // When the run must consume a practice run and the user has none, this shows a popup and
        // stops before any boost state changes.
        bool ignoreCost = __runInfos.getMustUsePracticeRun();
        if (ignoreCost && __app.getUserNbPractices() == 0)
        {
            __uiCtrl.showPopupNotEnoughPractice();
            return;
        }

        // Clears boosts left from an earlier attempt, then records the three tiered selections by
        // widget index. The extra wave is not passed through useBoost here.
        __runInfos.clearBoosts();
        __runInfos.useBoost("boost_tube", getView().getBoostSelection("boost_tube"));
        __runInfos.useBoost("boost_trick", getView().getBoostSelection("boost_trick"));
        __runInfos.useBoost("boost_trick_timing", getView().getBoostSelection("boost_trick_timing"));

        // If the boosts cannot be used, the player stays on this screen, and no practice run is
        // consumed because that removal comes after.
        bool ok = __runInfos.tryToUseBoosts();
        if (!ok)
            return;

        if (ignoreCost)
        {
            __app.removeUserPractices(__runInfos.getType(), __runInfos.getSpotId(), __runInfos.getWaveId());
        }

        __uiCtrl.showScreen_Gameplay(true, true);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onViewTip()
    {
        __uiCtrl.openTip(__rider, __tipKey);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onShop()
    {
        __uiCtrl.showScreen_Shop();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBoostInfos(string _boostCode)
    {
        // The popup body key is built by suffixing the boost code, for example
        // "preparation_boost_infos_content_boost_trick".
        __uiCtrl.showPopupInformation("preparation_boost_infos_title", "preparation_boost_infos_content_" + _boostCode);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onPartnerClick()
    {
        __app.openPartnerLink(__partnerCode, "spot_preparation", __partnerURL);
    }
}
////////////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////

public class YRPreparationView : YRScreenViewInterface
{
    public YRRiderView m_riderView;
    public Text m_tipRiderName;
    public YRImgTileWidget m_tipRiderPicture;
    public GameObject m_shopSpecial;

    public GameObject m_boosts;
    /// <summary>
    /// getBoostWidget maps the code "boost_tube" to this widget.
    /// </summary>
    public YRBoostWidget m_boostBarrel;
    public YRBoostWidget m_boostTrick;
    public YRBoostWidget m_boostTrickTiming;
    public YRBoostWidget m_boostExtraWave;
    public Text m_priceAmount;
    public GameObject m_price;

    /// <summary>
    /// showMustUsePracticeRun always sets these two buttons to opposite visibility.
    /// </summary>
    public GameObject m_btnPlay;
    public GameObject m_btnPractice;
    public GameObject m_usePracticeRun;

    /// <summary>
    /// Entries are matched by GameObject name against the partner code in showPartnerLink.
    /// </summary>
    public GameObject[] m_partners;
    public GameObject m_partnerLink;
    
    /// <summary>
    /// Set by init. The forwarding handlers dereference it, so init must have run with a
    /// YRPreparationController.
    /// </summary>
    protected YRPreparationController __ctrl;

    ////////////////////////////////////////////////////////////////////////////////////////////

	public override void init(YRCanvasControllerInterface _ctrl)
	{
		__ctrl = _ctrl as YRPreparationController;
	}

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void updateTip(ISSurfAtlasRider _rider, ISImgTilesItem _image)
    {
        m_tipRiderName.text = _rider.getFullName();
        m_tipRiderPicture.setImage(_image, "Riders");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void updateRider(YRRiderConfiguration _config, bool _isSpecial = false)
    {
        m_riderView.updateCustomization(_config);
        m_shopSpecial.SetActive(_isSpecial);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void showBoosts(bool _show)
    {
        m_boosts.SetActive(_show);
    }

    public void initBoostPrices(int _price1, int _price2)
    {
        // Each widget gets a fixed position from 0 to 3 and starts unselected.
        m_boostBarrel.setSelected(0);
        m_boostBarrel.setIndexInList(0);
        m_boostTrick.setSelected(0);
        m_boostTrick.setIndexInList(1);
        m_boostTrickTiming.setSelected(0);
        m_boostTrickTiming.setIndexInList(2);
        m_boostExtraWave.setSelected(0);
        m_boostExtraWave.setIndexInList(3);

        m_boostBarrel.setPrices(_price1, _price2);
        m_boostTrick.setPrices(_price1, _price2);
        m_boostTrickTiming.setPrices(_price1, _price2);
        // Only the three tiered widgets get the change callback here.
        m_boostBarrel.setCallback(onBoostChanged);
        m_boostTrick.setCallback(onBoostChanged);
        m_boostTrickTiming.setCallback(onBoostChanged);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void setBoostLocked(string _boostCode, bool _locked)
    {
        YRBoostWidget widget = getBoostWidget(_boostCode);
        widget.setLocked(_locked);
    }

    public int getBoostSelection(string _boostCode)
    {
        YRBoostWidget widget = getBoostWidget(_boostCode);
        return widget.getSelectedIndex();
    }

    public int getBoostPrice(string _boostCode)
    {
        YRBoostWidget widget = getBoostWidget(_boostCode);
        return widget.getPrice();
    }

    /// <summary>
    /// Callers must pass one of these four codes. Any other code returns null, and the three lookup
    /// methods above dereference the result.
    /// </summary>
    protected YRBoostWidget getBoostWidget(string _boostCode)
    {
        if (_boostCode == "boost_tube") return m_boostBarrel;
        if (_boostCode == "boost_trick") return m_boostTrick;
        if (_boostCode == "boost_trick_timing") return m_boostTrickTiming;
        if (_boostCode == "extra_wave") return m_boostExtraWave;

        return null;
    }

    public void initBoostExtraWave(int _price)
    {
        m_boostExtraWave.setPrices(_price, 0);
        // A priced extra wave starts selected at index 1, an unpriced one at index 0.
        m_boostExtraWave.setSelected(_price > 0 ? 1 : 0);

        m_boostExtraWave.gameObject.SetActive(_price > 0);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void setPrice(int _price)
    {
        // Hides the price block at 0. The amount is shown with a leading minus, so 5 becomes "-5".
        m_price.SetActive(_price > 0);
        m_priceAmount.text = "-" + _price.ToString();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBoostBarrelInfos()
    {
        __ctrl.onBoostInfos("boost_tube");
    }

    public void onBoostTrickInfos()
    {
        __ctrl.onBoostInfos("boost_trick");
    }

    public void onBoostTrickTimingInfos()
    {
        __ctrl.onBoostInfos("boost_trick_timing");
    }

    public void onBoostExtraWaveInfos()
    {
        __ctrl.onBoostInfos("extra_wave");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBoostChanged()
    {
        __ctrl.onBoostChanged();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onPlay()
    {
        __ctrl.onPlay();
    }

    public void onViewTip()
    {
        __ctrl.onViewTip();
    }

    public void onShop()
    {
        __ctrl.onShop();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void showMustUsePracticeRun(bool _show, bool _showUsePracticeRun)
    {
        m_btnPractice.SetActive(_show);
        m_btnPlay.SetActive(!_show);
        m_usePracticeRun.SetActive(_showUsePracticeRun);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void showPartnerLink(string _code)
    {
        bool isActive = false;

        // Each entry is shown only when its name equals the code, and all others are hidden.
        // isActive records whether at least one entry matched.
        for (int i = 0; i < m_partners.Length; i++)
        {
            if (m_partners[i].name == _code)
            {
                m_partners[i].SetActive(true);
                isActive = true;
            }
            else
            {
                m_partners[i].SetActive(false);
            }
        }

        m_partnerLink.SetActive(isActive);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onPartnerClick()
    {
        __ctrl.onPartnerClick();
    }
}
