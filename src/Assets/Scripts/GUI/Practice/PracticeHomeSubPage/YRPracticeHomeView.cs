/*
 * Holds the three practice feature tiles and links them to the home controller. Each tile reports
 * clicks to onFeatureClicked, which forwards the code unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRPracticeHomeView : YRScreenViewInterface {

	public YRMultiHomeFeatureWidget m_tricks;
	public YRMultiHomeFeatureWidget m_challenges;
	public YRMultiHomeFeatureWidget m_playbyplay;

	protected YRPracticeHomeController __ctrl;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPracticeHomeView() {
	}

	//---------------------------------------------------------------
	// INTERFACE IMPLEMENTATION
	//---------------------------------------------------------------
	public override void init(YRCanvasControllerInterface _ctrl) {
		__ctrl = _ctrl as YRPracticeHomeController;
	}

	//---------------------------------------------------------------
	// PUBLIC METHODS
	//---------------------------------------------------------------

	public new void showScreen() {
		// Declared with new, so it hides the base method instead of overriding it; calls through a
		// base-typed reference skip it. It only forwards to the base.
		base.showScreen ();
	}

	public void initFeatures() {
		// All three tiles share the "practice_home_" prefix, the same two false flags and the same
		// click handler.
		m_tricks.init (onFeatureClicked, "practice_home_", false, false);
		m_challenges.init (onFeatureClicked, "practice_home_", false, false);
		m_playbyplay.init (onFeatureClicked, "practice_home_", false, false);
	}

	//---------------------------------------------------------------
	// UI METHODS
	//---------------------------------------------------------------
	public void onFeatureClicked(string _code) {
		__ctrl.onFeatureClicked (_code);
	}
}
