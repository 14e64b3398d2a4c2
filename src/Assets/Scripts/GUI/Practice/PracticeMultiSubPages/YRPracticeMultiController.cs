/*
 * Lists practice spots for the multi-challenge practice screen and tracks which spot and wave is
 * selected. On open it rebuilds the list from challenge spots and then virtual tour events,
 * keeping only the first entry per wave id and skipping spots the app cannot find. The selection
 * stays in fields between opens. The first added spot is chosen when none is set yet, and the
 * selection is reapplied with scrolling after each rebuild. The practice and ranking buttons act
 * on the current spot and wave.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPracticeMultiController : YRScreenControllerInterface {

	/// <summary>
	/// Zero means no selection yet; addSpot then takes the first spot it manages to add.
	/// </summary>
	protected int __currentIdSpot;
	protected int __currentIdWave;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPracticeMultiController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl) {

	}

	protected YRPracticeMultiView getView() {
		return __view as YRPracticeMultiView;
	}

	public override string getScreenName() {
		return "practice_multi";
	}

	//---------------------------------------------------------------
	// INIT
	//---------------------------------------------------------------
	public override void open(Dictionary<string, object> _params = null) {

		// SCREEN VIEWS
		show();

		// LOAD ITEM
		loadSpots();

		// ANALYTICS
		__app.uiScreenOpen("practice_multi", -1);
	}

	protected void loadSpots() {

		// SHOULD NOT BE NECESSARY
		if(!isViewInit()) return;


		getView().emptyList();
		// Wave ids already listed. A wave found in both sources appears once, with the type of the
		// source read first, so challenges come before virtual tours.
		List<int> spots = new List<int> ();

		string type = "challenges";
		List<ISMultiChallengeSpot> challenges = __app.getMultiChallengeSpots();
		for (int i = 0; i < challenges.Count; i++) {
			int idSpot = challenges [i].getIdSpot ();
			int idWave = challenges [i].getIdWave ();

			if (!spots.Contains (idWave)) {
				addSpot (idSpot, idWave, type);
				spots.Add (idWave);
			}
		}

		type = "virtualtour";
		List<ISYRLVirtualTourEvent> vts = __app.getYRLVirtualTourEvents (-1);
		for (int i = 0; i < vts.Count; i++) {
			int idSpot = vts [i].getSpotId ();
			int idWave = vts [i].getWaveId ();

			if (!spots.Contains (idWave)) {
				addSpot (idSpot, idWave, type);
				spots.Add (idWave);
			}
		}

		// Reapplies the stored selection with scrolling; if the stored spot was not added again,
		// no row is selected.
		onItemSelected (__currentIdSpot, __currentIdWave, true);
	}

	protected void addSpot(int _idSpot, int _idWave, string _type) {
		ISSurfAtlasSpot spot = __app.getSpot (_idSpot);
		// Unknown spots are skipped entirely, so they neither show nor become the default
		// selection.
		if (spot != null) {

			int bestScore = __app.getUserPracticeScore (_idSpot, _idWave);
			getView ().addSpot (spot, _idWave, bestScore, _type);

			if (__currentIdSpot == 0) {
				__currentIdSpot = _idSpot;
				__currentIdWave = _idWave;
			}
		}
	}

	//---------------------------------------------------------------
	// UI METHODS
	//---------------------------------------------------------------
	public void onPractice() {
		// The run is set up for the current spot and wave before the top bar setup and the switch
		// to the preparation screen.
		__uiCtrl.initGamePlayRunForPractice (__currentIdSpot, __currentIdWave, YRConstants.PRACTICE_MULTI);
		__uiCtrl.initGamePlayRunTopBarFromActive ();
		__uiCtrl.showScreen_Preparation ();
	}

	public void onRanking() {
		__app.openPracticeRanking (__currentIdSpot, __currentIdWave);
	}

	//---------------------------------------------------------------
	// LIST
	//---------------------------------------------------------------
	public void onItemSelected(int _idSpot, int _idWave, bool _scroll = false) {

		// SHOULD NOT BE NECESSARY
		if(!isViewInit()) return;

		// The pair is stored before highlighting, so the practice and ranking buttons use the row
		// clicked last.
		__currentIdSpot = _idSpot;
		__currentIdWave = _idWave;
		getView().selectInList (__currentIdSpot, __currentIdWave, _scroll);
	}
}
