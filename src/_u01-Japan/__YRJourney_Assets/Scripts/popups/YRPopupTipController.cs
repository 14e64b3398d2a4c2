/*
 * Opens a tip popup for the rider passed as "rider", showing its picture tile, name and the
 * localized "tip" text, then reports the screen as open. The rider is kept so each social button
 * handler can send the app its code, a channel name and the matching link.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPopupTipController : YRPopupControllerInterface
{
    protected ISSurfAtlasRider __rider;

    public YRPopupTipController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

	protected YRPopupTipView getView()
	{
		return __view as YRPopupTipView;
	}

	public override string getScreenName()
	{
		return "popup_tip";
	}

	public override void open(Dictionary<string, object> _params = null)
	{
        // The "rider" entry must be an ISSurfAtlasRider, since its image is read on the next line.
        __rider = _params["rider"] as ISSurfAtlasRider;
        
        ISImgTilesItem condensed = __app.getImgTile("rider", __rider.getImage());

        getView().setRiderInfos(__rider, condensed);

        // Passed on as a localization key; the view localizes it.
        string tip = _params["tip"] as string;
        getView().setContent(tip);
        getView().showScreen();

        __app.uiScreenOpen("popup_tip", -1);
    }


    // ------------ GAME METHOD ----------------
    public void onInstagram()
    {
        // The handlers differ only in the channel string and which link they read from the rider
        // stored in open.
        __app.openRiderLink(__rider.getCode(), "instagram", __rider.getSocialInstagram());
    }
    public void onTwitter()
    {
        __app.openRiderLink(__rider.getCode(), "twitter", __rider.getSocialTwitter());
    }
    public void onFacebook()
    {
        __app.openRiderLink(__rider.getCode(), "facebook", __rider.getSocialFacebook());
    }
    public void onWeb()
    {
        __app.openRiderLink(__rider.getCode(), "web", __rider.getSocialWeb());
    }
}
