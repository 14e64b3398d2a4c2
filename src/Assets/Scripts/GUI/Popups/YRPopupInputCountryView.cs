/*
 * Shows the country list for the country popup and forwards user actions to its controller.
 * initList clears the layout and builds one row per dictionary entry from a prefab, keeping the
 * row components in a list whose positions match their indexes. selectInList walks that list to
 * set the highlight and can scroll to the match. Row clicks and the select button go straight to
 * the controller set by init, so init must run before these handlers fire.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRPopupInputCountryView : YRPopupViewInterface {
	public ISUIVerticalLayout m_CountryList;

	protected YRPopupInputCountryController __ctrl;

	/// <summary>
	/// Row components in the order they were added. An empty list is what tells the controller the
	/// rows still need building.
	/// </summary>
	protected List<YRCountryListItem> __countries;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPopupInputCountryView() : base() {
		__countries = new List<YRCountryListItem> ();
	}

	//---------------------------------------------------------------
	// INTERFACE IMPLEMENTATION
	//---------------------------------------------------------------
	public override void init(YRCanvasControllerInterface _ctrl) {
		__ctrl = _ctrl as YRPopupInputCountryController;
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
		// The layout and the tracked rows are cleared together so the two stay in step.
		m_CountryList.emptyLayout (true);
		__countries.Clear ();
	}

	public void initList(Dictionary<string, string> _countries) {

		emptyList ();

		// Add countries
		foreach (KeyValuePair<string, string> pair in _countries) {
			
			// Create the game object
			GameObject go = YRMaterialFactory.Instance.createGameObject ("Prefabs/country_list_item", false);

			if (go != null) {

				// Init the country
				YRCountryListItem cli = go.GetComponent<YRCountryListItem> ();
				if (cli != null) {
					// The index is read before Add, so the first row gets 0, the second 1, and so
					// on.
					cli.setIndexInList (__countries.Count);
					cli.setCountry (pair.Key, pair.Value, onCountrySelected);
					__countries.Add (cli);
				}
				// The row joins the layout whenever it has a RectTransform, even without a
				// YRCountryListItem; such a row shows but is not tracked for selection.
				RectTransform rt = go.GetComponent<RectTransform> ();
				if (rt != null) {
					// Add it in the list
					m_CountryList.addItem (rt, true);

				}
			} else {
				Debug.Log ("Can't find the prefab!");
			}
		}
	}

	/// <summary>
	/// Every row checks the code itself. The last row reporting selected becomes the scroll target,
	/// and nothing scrolls when no row matches or _scroll is false.
	/// </summary>
	public void selectInList(string _country, bool _scroll = false) {

		GameObject goToScroll = null;
		for (int i = 0; i < __countries.Count; i++) {
			bool selected = __countries [i].setSelected (_country);
			if (selected) {
				goToScroll = __countries [i].gameObject;
			}
		}

		if (_scroll && goToScroll != null) {
			m_CountryList.scrollToObject (goToScroll);
		}
	}

	public void onCountrySelected(string _code) {
		__ctrl.onCountrySelected (_code);
	}

	public void onBtnSelect() {
		__ctrl.onBtnSelect ();
	}
}
