/*
 * Shows the support popup with the user id, the id from getUserAWSId and the game version, putting
 * "n/a" in place of an empty id.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPopupSupportController : YRPopupControllerInterface
{
    public YRPopupSupportController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

	protected YRPopupSupportView getView()
	{
		return __view as YRPopupSupportView;
	}

	public override string getScreenName()
	{
		return "popup_support";
	}

	public override void open(Dictionary<string, object> _params = null)
	{
        string yrid = __app.getUserId();
        // Only an exactly empty string is replaced; the version is passed on as returned.
        if (yrid == string.Empty)
            yrid = "n/a";

        string awsid = __app.getUserAWSId();
        if (awsid == string.Empty)
            awsid = "n/a";

        string gameVersion = GameConfig.GetVersionNumber();

		getView ().setValues (yrid, awsid, gameVersion);
		__view.showScreen ();
	}

}
