/*
 * Drives a username entry popup. open stores the callbacks and the current name, fills the input,
 * clears the error and hides the loading marker. Saving an unchanged name counts as a cancel. A
 * new name is sent to the app for validation while the loading marker shows. The result arrives in
 * saveUsername_back, which either shows a localized error or closes the popup and hands the new
 * name to the success callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class YRPopupInputUsernameController : YRPopupControllerInterface {

	/// <summary>
	/// The name the popup opened with; saving this same value counts as a cancel.
	/// </summary>
	protected string __value;
	/// <summary>
	/// Candidate name held while validation runs, so the callback can report it on success.
	/// </summary>
	protected string __valueToSave;

	// callbacks
	protected Action<string> __callbackSuccess;
	protected Action __callbackCancel;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPopupInputUsernameController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl) {

	}

	protected YRPopupInputUsernameView getView() {
		return __view as YRPopupInputUsernameView;
	}

	public override string getScreenName() {
		return "popup_input_username";
	}

	public override void onClose() {
		__uiCtrl.closePopup (false);

		// Callback
		if (__callbackCancel != null) {
			__callbackCancel ();
		}
	}

	public override void open(Dictionary<string, object> _params = null) {
		__callbackSuccess = (_params.ContainsKey("cb_success")) ? (_params["cb_success"] as Action<string>) : null;
		__callbackCancel = (_params.ContainsKey("cb_cancel")) ? (_params["cb_cancel"] as Action) : null;
		__value = (_params.ContainsKey("value")) ? (_params["value"] as string) : "aa";

		getView ().setValue (__value);
		getView ().setError (string.Empty);
		getView ().hideLoading ();

		__view.showScreen ();
	}

	//---------------------------------------------------------------
	// UI
	//---------------------------------------------------------------
	public void saveUsername(string _username) {
		if (_username != __value) {
			__valueToSave = _username;

			getView ().setError (string.Empty);
			getView ().showLoading ();
			YRJourneyApp.Instance.validateUsername (__valueToSave, saveUsername_back);
		} else {
			// Unchanged name: this goes through onClose, so the cancel callback runs rather than
			// the success one.
			onClose ();
		}
	}

	public void saveUsername_back(int _idError) {
		getView ().hideLoading ();

		// A non-zero id picks the error key by appending the number, so 3 gives
		// "common_popup_input_username_error_3". The popup stays open for another try.
		if (_idError != 0) {
			getView ().setError ("common_popup_input_username_error_" + _idError);
		} else {

			__uiCtrl.closePopup (false);

			if (__callbackSuccess != null) {
				__callbackSuccess (__valueToSave);
			}
		}
	}
}
