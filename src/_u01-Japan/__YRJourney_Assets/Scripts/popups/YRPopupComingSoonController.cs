/*
 * Reads a date string from the "date" parameter, parses it and hands the result to the view for
 * display.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class YRPopupComingSoonController : YRPopupControllerInterface
{
    public YRPopupComingSoonController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

	protected YRPopupComingSoonView getView()
	{
		return __view as YRPopupComingSoonView;
	}

	public override string getScreenName()
	{
		return "popup_coming_soon";
	}

	public override void open(Dictionary<string, object> _params = null)
	{
        string date = _params["date"] as string;
        // DateTime.Parse uses the current culture and throws on a missing or unreadable string, so
        // the caller must pass a parsable "date".
        DateTime day = DateTime.Parse(date);
		getView ().showScreen (day);
    }

}
