/*
 * Holds the input field, error label and loading marker of the username popup. The controller sets
 * them, and the save button sends the field's current text to the controller for checking.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRPopupInputUsernameView : YRPopupViewInterface {
	public GameObject m_loading;
	public InputField m_input;
	public Text m_error;

	protected YRPopupInputUsernameController __ctrl;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPopupInputUsernameView() : base() {
	}

	//---------------------------------------------------------------
	// INTERFACE IMPLEMENTATION
	//---------------------------------------------------------------
	public override void init(YRCanvasControllerInterface _ctrl) {
		__ctrl = _ctrl as YRPopupInputUsernameController;
	}

	public override void onClose() {
		__ctrl.onClose ();
	}

	//---------------------------------------------------------------
	// PUBLIC METHODS
	//---------------------------------------------------------------
	public void setValue(string _value) {
		m_input.text = _value;
	}

	/// <summary>
	/// The argument is a localization key; null or empty clears the label instead of being looked
	/// up.
	/// </summary>
	public void setError(string _errorCode) {
		if (string.IsNullOrEmpty (_errorCode)) {
			m_error.text = string.Empty;
		} else {
			m_error.text = Localization.Localize (_errorCode);
		}
	}

	/// <summary>
	/// The raw text is passed on, so the comparison with the old name happens in the controller.
	/// </summary>
	public void onBtnSave() {
		__ctrl.saveUsername (m_input.text);
	}

	public void showLoading() {
		m_loading.SetActive (true);
	}

	public void hideLoading() {
		m_loading.SetActive (false);
	}
}
