/*
 * Drives a country-picker popup. open reads a success callback, a cancel callback and a starting
 * code from the parameters, fills the view's list from the app's country table if it has no rows
 * yet, marks and scrolls to the starting code, then shows the screen. Row clicks come back through
 * the view and replace the held code. The select button closes the popup and hands the code to the
 * success callback; closing runs the cancel callback instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class YRPopupInputCountryController : YRPopupControllerInterface {

	/// <summary>
	/// Currently chosen country code. It starts as the value passed to open, or "aa" when none is
	/// given, and is what the success callback receives.
	/// </summary>
	protected string __value;

	// callbacks
	protected Action<string> __callbackSuccess;
	protected Action __callbackCancel;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPopupInputCountryController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl) {

	}

	protected YRPopupInputCountryView getView() {
		return __view as YRPopupInputCountryView;
	}

	public override string getScreenName() {
		return "popup_input_country";
	}

	/// <summary>
	/// Cancel path: the popup is closed first, then the caller is told if it supplied a cancel
	/// callback.
	/// </summary>
	public override void onClose() {
		__uiCtrl.closePopup (false);

		// Callback
		if (__callbackCancel != null) {
			__callbackCancel ();
		}
	}

	//---------------------------------------------------------------
	// INIT
	//---------------------------------------------------------------
	protected void init() {

		Debug.Log ("Country init");

		// Country list
		if (getView().isListEmpty()) {
			// Runs only when the view has no rows, so a reopened popup reuses the rows built on
			// the first open.
			Dictionary<string, string> countries = __app.getCountries ();
			Debug.Log ("Country list size = " + countries.Count);
			getView().initList (countries);
		}
	}

	public override void open(Dictionary<string, object> _params = null) {
		__callbackSuccess = (_params.ContainsKey("cb_success")) ? (_params["cb_success"] as Action<string>) : null;
		__callbackCancel = (_params.ContainsKey("cb_cancel")) ? (_params["cb_cancel"] as Action) : null;
		__value = (_params.ContainsKey("value")) ? (_params["value"] as string) : "aa";

		init();

		// The true argument asks the view to scroll to the matching row, so the starting choice is
		// visible.
		getView().selectInList (__value, true);

		__view.showScreen ();
	}

	//---------------------------------------------------------------
	// UI
	//---------------------------------------------------------------
	public void onCountrySelected(string _code) {
		// The click path passes no scroll flag, so the list stays where the user left it.
		__value = _code;

		getView ().selectInList (__value);
	}

	public void onBtnSelect() {
		__uiCtrl.closePopup (false);

		// Callback
		if (__callbackSuccess != null) {
			__callbackSuccess (__value);
		}
	}
}
