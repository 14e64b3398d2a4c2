/*
 * Shows the coming-soon popup with a localized message naming the day it receives.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class YRPopupComingSoonView : YRPopupViewInterface 
{
    public Text m_lblDate;
 
    protected YRPopupComingSoonController __ctrl = null;

	public override void init(YRCanvasControllerInterface _ctrl)
	{
        __ctrl = _ctrl as YRPopupComingSoonController;
	}

    public void showScreen(DateTime _date)
    {
        showScreen();
        // The "m" format gives the month-and-day pattern of the culture from
        // GameConfig.GetTRCode(), and that text replaces %N in the localized message.
        string nDay = _date.ToString("m", CultureInfo.CreateSpecificCulture(GameConfig.GetTRCode()));
        m_lblDate.text = Localization.Localize("worldmap_popup_comingsoon_content").Replace("%N", nDay);
    }

    public override void onClose()
    {
        __ctrl.onClose();
    }
}
