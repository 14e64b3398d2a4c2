/*
 * Opens a popup listing a YREngineRunPlayByPlay's actions. Its buy section is shown only when the
 * user does not already own that play-by-play. Buying uses the same object kept from open.
 */
using System.Collections.Generic;

public class YRPopupPlayByPlayController : YRPopupControllerInterface
{
    protected YREngineRunPlayByPlay __pbp;

    public YRPopupPlayByPlayController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

    protected YRPopupPlayByPlayView getView()
    {
        return __view as YRPopupPlayByPlayView;
    }

    public override string getScreenName()
    {
        return "popup_playbyplay";
    }

    public override void open(Dictionary<string, object> _params = null)
    {
        __pbp = _params.ContainsKey("pbp") ? _params["pbp"] as YREngineRunPlayByPlay : null;
        // Without a "pbp" entry of that type, the error is logged and the popup is not shown.
        if (__pbp == null)
        {
            UnityEngine.Debug.LogError("Can't find play by play!!");
            return;
        }

        bool fromUser = _params.ContainsKey("from_user") && (bool)_params["from_user"];
        bool pbpOwned = false;
        string pbpID = __pbp.getId();

        pbpOwned = __app.isUserOwnPlayByPlay(pbpID);


        // The buy section is shown when the user does not own it; 2 is written into its value
        // label.
        getView().showBuy(!pbpOwned, 2);
        getView().setPlayByPlay(__pbp);
        __view.showScreen();

        AnalyticsManager.Instance.NavPopupPlayByPlay(pbpOwned);
    }


    // ------------ GAME METHODS ----------------
    public void onBuy()
    {
        // The loading screen is hidden in the callback whatever the result. The buy section is
        // hidden only on success, and only if the view is still initialized.
        __uiCtrl.showLoadingScreen();

        __app.tryToBuyPlayByPlay(__pbp, (bool _ret) =>
        {
            if (_ret && this.isViewInit())
            {
                getView().showBuy(false, 2);
            }

            __uiCtrl.hideLoadingScreen();
        });
    }
}
