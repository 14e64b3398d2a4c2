/*
 * Drives the play-by-play practice screen. A normal open clears everything, shows the loading
 * screen and asks the app for the user's play-by-plays. The callback keeps those whose spot the
 * app knows, builds the list and hides the loading screen. Opening with after_wave true instead
 * rebuilds the list from the entries already held and refreshes the current entry's best score.
 * The selected id stays between opens, defaults to the first listed entry, and is what the
 * practice and view buttons act on.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPracticePlayByPlayController : YRScreenControllerInterface {

	/// <summary>
	/// Filtered play-by-plays kept between opens, so the after_wave path can rebuild without asking
	/// the app again.
	/// </summary>
	protected List<YREngineRunPlayByPlay> __pbps;
	/// <summary>
	/// Id of the selected play-by-play; null or empty means none yet.
	/// </summary>
	protected string __currentId;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPracticePlayByPlayController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl) {
		__pbps = new List<YREngineRunPlayByPlay> ();
	}

	protected YRPracticePlayByPlayView getView() {
		return __view as YRPracticePlayByPlayView;
	}

	public override string getScreenName() {
		return "practice_playbyplay";
	}

	//---------------------------------------------------------------
	// INIT
	//---------------------------------------------------------------
	public override void open(Dictionary<string, object> _params = null) {

		// When present, after_wave must hold a bool; when it is missing, the screen does a full
		// reload.
		bool afterWave = _params.ContainsKey ("after_wave") && (bool)_params ["after_wave"];

		// SCREEN VIEWS
		show();

		// LOAD ITEM
		if (!afterWave) {
			loadItems ();
		} else {
			// The list is rebuilt first so the row for the current id exists when its score is
			// updated.
			loadView ();
			reloadCurrent ();
		}

		// ANALYTICS
		__app.uiScreenOpen("practice_playbyplay", -1);
	}

	protected void reloadCurrent() {
		YREngineRunPlayByPlay pbp = findPlayByPlay (__currentId);
		if (pbp != null) {
			int score = __app.getUserPracticeScore (pbp.getSpotId (), pbp.getWaveId ());
			getView ().updateScore (__currentId, score);
		}
	}

	protected void loadItems() {
		__uiCtrl.showLoadingScreen ();
		__pbps.Clear ();
		// The view is cleared at once so old rows do not show while the request is pending.
		getView().emptyList();
		__app.getUserPlayByPlays(loadItems_callback);
	}

	protected void loadItems_callback(List<YREngineRunPlayByPlay> _pbps) {

		// A null result is treated like an empty one: the no-entries alert shows and the loading
		// screen still closes.
		if (_pbps != null) {
			for (int i = 0; i < _pbps.Count; i++) {
				ISSurfAtlasSpot spot = __app.getSpot (_pbps [i].getSpotId ());
				if (spot != null) {
					__pbps.Add (_pbps [i]);
				}
			}
		}
		loadView ();
		__uiCtrl.hideLoadingScreen ();

	}

	protected void loadView() {
		getView ().emptyList ();

		// Show an alert when no pbp
		bool noPbp = __pbps.Count == 0;
		getView ().showAlertNoPbp (noPbp);

		for (int i = 0; i < __pbps.Count; i++) {
			addPlayByPlay (__pbps [i]);
		}

		// Reselects the stored id with scrolling; when the list is empty, nothing matches.
		onItemSelected (__currentId, true);
	}

	protected void addPlayByPlay(YREngineRunPlayByPlay _pbp) {
		int idSpot = _pbp.getSpotId();
		int idWave = _pbp.getWaveId();

		ISSurfAtlasSpot spot = __app.getSpot(idSpot);
		if (spot != null) {
			
			int bestScore = __app.getUserPracticeScore(idSpot, idWave);
			getView().addPlayByPlay(_pbp, spot, bestScore);

			// Only the first entry added fills an empty selection; later ones leave it alone.
			if(string.IsNullOrEmpty(__currentId)) {
				__currentId = _pbp.getId();
			}
		}
	}

	//---------------------------------------------------------------
	// UI METHODS
	//---------------------------------------------------------------
	public void onPractice() {
		YREngineRunPlayByPlay pbp = findPlayByPlay (__currentId);
		if (pbp != null) {
			__uiCtrl.initGamePlayRunForPractice (pbp.getSpotId (), pbp.getWaveId (), YRConstants.PRACTICE_PLAYBYPLAY);
			__uiCtrl.initGamePlayRunTopBarFromActive ();
			__uiCtrl.showScreen_Preparation ();
		}
	}

	public void onViewPlayByPlay() {
		YREngineRunPlayByPlay pbp = findPlayByPlay (__currentId);
		if (pbp != null) {
			__app.openPlayByPlayPopup(pbp, false);
		}
	}

	//---------------------------------------------------------------
	// LIST
	//---------------------------------------------------------------
	public void onItemSelected(string  _pbpId, bool _scroll = false) {
		__currentId = _pbpId;
		getView().selectInList (__currentId, _scroll);
	}

	/// <summary>
	/// Linear search by id. An unknown or empty id gives null, which makes the button handlers do
	/// nothing.
	/// </summary>
	protected YREngineRunPlayByPlay findPlayByPlay(string _id) {
		for (int i = 0; i < __pbps.Count; i++) {
			if (__pbps [i].getId () == _id) {
				return __pbps [i];
			}
		}
		return null;
	}

}
