/*
 * Presents the ranking filter controls: a country list with an optional leading "all" row, a level
 * slider with its label, and an only-friends toggle. The set methods let the controller push
 * values in, and the on... handlers forward user changes back. Level values are mapped both ways:
 * the controller's -1 is shown as slider value 4, and slider value 4 is reported back as -1. A
 * guard flag stops the slider's change handler from echoing values the controller set itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRPopupInputRankingFilterView : YRPopupViewInterface {
	public ISUIVerticalLayout m_CountryList;
	public Text m_levelName;
	public Slider m_levelSlider;
	public Toggle m_onlyFriends;

	protected YRPopupInputRankingFilterController __ctrl;

	protected List<YRCountryListItem> __countries;

	/// <summary>
	/// True only while setLevel writes to the slider, so onLevelChanged ignores the change event
	/// that assignment may raise.
	/// </summary>
	protected bool __isInit;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPopupInputRankingFilterView() : base() {
		__countries = new List<YRCountryListItem> ();
	}

	//---------------------------------------------------------------
	// INTERFACE IMPLEMENTATION
	//---------------------------------------------------------------
	public override void init(YRCanvasControllerInterface _ctrl) {
		__ctrl = _ctrl as YRPopupInputRankingFilterController;
	}

	public override void onClose() {
		__ctrl.onClose ();
	}

	//---------------------------------------------------------------
	// PUBLIC METHODS
	//---------------------------------------------------------------
	public bool isListEmpty() {
		return __countries.Count == 0;
	}

	protected void emptyList() {
		m_CountryList.emptyLayout (true);
		__countries.Clear ();
	}

	/// <summary>
	/// With _addAll true, the first row has an empty code and a localized label at index 0, and the
	/// real countries start at index 1.
	/// </summary>
	public void initList(Dictionary<string, string> _countries, bool _addAll = true) {

		emptyList ();

		// All countries
		if (_addAll) {
			addCountryInList(string.Empty, Localization.Localize ("common_var_country_all"));
		}

		// Add countries
		foreach (KeyValuePair<string, string> pair in _countries) {
			addCountryInList (pair.Key, pair.Value);
		}
	}

	protected void addCountryInList(string _code, string _name) {

		// Create the game object
		GameObject go = YRMaterialFactory.Instance.createGameObject ("Prefabs/country_list_item", false);

		if (go != null) {

			// Init the country
			YRCountryListItem cli = go.GetComponent<YRCountryListItem> ();
			if (cli != null) {
				// The index is read before Add, so it equals the row's position in __countries.
				cli.setIndexInList (__countries.Count);
				cli.setCountry (_code, _name, onCountrySelected);
				__countries.Add (cli);
			}
			RectTransform rt = go.GetComponent<RectTransform> ();
			if (rt != null) {
				// Add it in the list
				m_CountryList.addItem (rt, true);

			}
		} else {
			Debug.Log ("Can't find the prefab!");
		}
	}

	/// <summary>
	/// Each row sets its own selected state from the code. Unlike the country popup, this list is
	/// never scrolled to the selection.
	/// </summary>
	public void selectInList(string _country) {

		for (int i = 0; i < __countries.Count; i++) {
			__countries [i].setSelected (_country);
		}
	}

	/// <summary>
	/// Example: -1 becomes 4, so the label key ends in 4 and the slider sits at 4; a value of 2
	/// stays 2.
	/// </summary>
	public void setLevel(int _realLevel) {

		__isInit = true;

		if (_realLevel == -1) {
			_realLevel = 4;
		}

		m_levelName.text = Localization.Localize ("common_var_level_category_" + _realLevel);
		m_levelSlider.value = _realLevel;

		__isInit = false;
	}

	public void setFriendsOnly(bool _onlyFriends) {
		m_onlyFriends.isOn = _onlyFriends;
	}

	public void onFriendsChanged(bool _isOn) {
		__ctrl.onFriendsChanged (_isOn);
	}

	/// <summary>
	/// Example: a slider at 4 sends -1 and a slider at 2 sends 2. The cast to int drops any
	/// fraction.
	/// </summary>
	public void onLevelChanged() {
		if (!__isInit) {
			int lvl = (int) m_levelSlider.value;
			if (lvl == 4) {
				lvl = -1;
			}
			__ctrl.onLevelChanged (lvl);
		}
	}

	public void onCountrySelected(string _code) {
		__ctrl.onCountrySelected (_code);
	}

	public void onBtnSelect() {
		__ctrl.onBtnSelect ();
	}
}
