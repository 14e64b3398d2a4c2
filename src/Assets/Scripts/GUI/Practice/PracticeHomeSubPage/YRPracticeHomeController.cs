/*
 * Opens the practice home screen: it shows the screen, sets up the feature tiles through the view
 * and reports the open to analytics. Tile clicks come back with a code that picks which practice
 * screen to open.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPracticeHomeController : YRScreenControllerInterface {
	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPracticeHomeController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl) {

	}

	protected YRPracticeHomeView getView() {
		return __view as YRPracticeHomeView;
	}

	public override string getScreenName() {
		return "practice_home";
	}

	//---------------------------------------------------------------
	// INIT
	//---------------------------------------------------------------
	public override void open(Dictionary<string, object> _params = null) {

		// SCREEN VIEWS
		show();

		// FEATURES LIST
		getView().initFeatures();

		// ANALYTICS
		__app.uiScreenOpen ("practice_home", -1);
	}

	//---------------------------------------------------------------
	// UI METHODS
	//---------------------------------------------------------------
	public void onFeatureClicked(string _code) {
		// The known codes are "tricks", "challenges" and "playbyplay"; any other code does
		// nothing. Tricks opens with an empty string argument and play-by-play with false.
		switch(_code) {
		case "tricks" : __uiCtrl.showScreen_PracticeTricks(string.Empty); break;
		case "challenges" : __uiCtrl.showScreen_PracticeMulti(); break;
		case "playbyplay" : __uiCtrl.showScreen_PracticePlayByPlay(false); break;
		}
	}

}
