/*
 * Drives a ranking filter popup that holds three values: a country code, a level and an
 * only-friends flag. open takes the callbacks and starting values from the parameters, fills the
 * country list if it is empty, pushes the three values into the view and shows it. Edits made in
 * the view come back through the on...Changed methods and are stored here. The select button
 * closes the popup and passes all three values to the success callback, while closing runs the
 * cancel callback instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class YRPopupInputRankingFilterController : YRPopupControllerInterface {

	/// <summary>
	/// Defaults to an empty string, which matches the "all countries" row the view puts first.
	/// </summary>
	protected string __filterCountry;
	/// <summary>
	/// -1 means no level filter; the view shows it as slider position 4.
	/// </summary>
	protected int __filterLevel;
	protected bool __filterOnlyFriends;

	// callbacks
	protected Action<string, int, bool> __callbackSuccess;
	protected Action __callbackCancel;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPopupInputRankingFilterController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl) {

	}

	protected YRPopupInputRankingFilterView getView() {
		return __view as YRPopupInputRankingFilterView;
	}

	public override string getScreenName() {
		return "popup_input_rankingfilter";
	}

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

		// Country list
		if (getView().isListEmpty()) {
			Dictionary<string, string> countries = __app.getCountries ();
			getView ().initList (countries);
		}
	}

	public override void open(Dictionary<string, object> _params = null) {
		__callbackSuccess = (_params.ContainsKey("cb_success")) ? (_params["cb_success"] as Action<string, int, bool>) : null;
		__callbackCancel = (_params.ContainsKey("cb_cancel")) ? (_params["cb_cancel"] as Action) : null;

		__filterCountry = (_params.ContainsKey("filter_country")) ? (_params["filter_country"] as string) : string.Empty;
		// filter_level and filter_friends are unboxed with casts, so when present they must hold
		// an int and a bool.
		__filterLevel = (_params.ContainsKey("filter_level")) ? ((int) _params["filter_level"]) : -1;
		__filterOnlyFriends = (_params.ContainsKey("filter_friends")) ? ((bool) _params["filter_friends"]) : false;

		init();

		// The values are pushed after init so the country rows exist before the selection is
		// applied.
		getView().selectInList (__filterCountry);
		getView ().setLevel (__filterLevel);
		getView ().setFriendsOnly (__filterOnlyFriends);

		__view.showScreen ();
	}

	//---------------------------------------------------------------
	// UI
	//---------------------------------------------------------------
	public void onCountrySelected(string _code) {
		__filterCountry = _code;

		getView ().selectInList (__filterCountry);
	}

	public void onLevelChanged(int _level) {
		__filterLevel = _level;

		// Sending the level back refreshes the label for the new value; -1 is shown at position 4
		// again.
		getView ().setLevel (_level);
	}

	public void onFriendsChanged(bool _onlyFriends) {
		// The toggle already shows its new state, so only the stored flag changes.
		__filterOnlyFriends = _onlyFriends;
	}

	public void onBtnSelect() {
		__uiCtrl.closePopup (false);

		// Callback
		if (__callbackSuccess != null) {
			__callbackSuccess (__filterCountry, __filterLevel, __filterOnlyFriends);
		}
	}
}
