/*
 * Backs the stats screen. open loads overall and per-trick stats from the app into the view and
 * reports the screen as opened. A ranking button click builds a localized title and opens the
 * ranking screen, keyed by the field code followed by the trick code.
 */
using UnityEngine;
using System.Collections.Generic;
using ISL.Universe;

public class YRStatsController : YRScreenControllerInterface
{
	/* PUBLIC METHODS */
	public YRStatsController (YRJourneyApp _app, YRUIController _uiCtrl) : base (_app, _uiCtrl) {}

	protected YRStatsView getView () { return __view as YRStatsView; }
	
	public override string getScreenName () { return "stats"; }

	public override void open (Dictionary<string, object> _params = null)
	{
		loadStats ();
		show ();
	
		__app.uiScreenOpen ("stats");
	}

	protected void loadStats ()
	{
		Dictionary < ISSurfEngineUserStatsField, int > stats = __app.getUserStats ();
		Dictionary < ISSurfEngineUserStatsField, Dictionary < string, int > > tricks = __app.getUserTricksStats ();
		getView ().loadStats (stats, tricks);
	}

	public string getTrickName (string _code)
	{
		return __app.getTrickName (_code);
	}

	public void onBtnRankingClicked (ISSurfEngineUserStatsField _field, string _trickCode)
	{
		// Localize title.
		string title = Localization.Localize ("stats_field_" + _field.getCode ());
		if (!string.IsNullOrEmpty (_trickCode)) {
			// Trick stats use their field's title with a [trick] placeholder filled in by the
			// trick's name, while overall stats, which have an empty trick code, keep the title
			// unchanged.
			title = title.Replace ("[trick]", getTrickName (_trickCode));
		}

		__uiCtrl.showScreen_Ranking ("_stats_", _field.getCode () + _trickCode, getView ().m_rankingImgBg, title, _field.isLength ());
	}

	public void onBtnFriendsClicked ()
	{
		__uiCtrl.showScreen_Friends ();
	}
}
