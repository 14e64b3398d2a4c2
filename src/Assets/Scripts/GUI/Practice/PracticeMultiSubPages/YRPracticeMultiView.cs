/*
 * Shows the practice spot list for the multi practice screen. Rows are made from a prefab and
 * tracked in a list whose positions are their indexes. Each row gets a click handler that sends
 * its spot and wave back to the controller. Selection and score updates are applied by asking
 * every row to check the ids itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRPracticeMultiView : YRScreenViewInterface {
	public ISUIVerticalLayout m_itemList;

	protected YRPracticeMultiController __ctrl;

	/// <summary>
	/// Tracked rows in creation order; emptyList clears this list along with the layout.
	/// </summary>
	protected List<YRPracticeSpotListItem> __items;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPracticeMultiView() : base() {
		__items = new List<YRPracticeSpotListItem> ();
	}

	//---------------------------------------------------------------
	// INTERFACE IMPLEMENTATION
	//---------------------------------------------------------------
	public override void init(YRCanvasControllerInterface _ctrl) {
		__ctrl = _ctrl as YRPracticeMultiController;
	}

	//---------------------------------------------------------------
	// PUBLIC
	//---------------------------------------------------------------

	// LIST

	public void emptyList() {
		m_itemList.emptyLayout (false);
		__items.Clear ();
	}

	public void addSpot(ISSurfAtlasSpot _idSpot, int _idWave, int _score, string _multiType) {
		GameObject go = YRMaterialFactory.Instance.createGameObject ("Prefabs/practice_spot_list_item", false);
		if (go != null) {

			YRPracticeSpotListItem item = go.GetComponent<YRPracticeSpotListItem> ();
			if (item != null) {
				__items.Add (item);
				// The row is added first, so Count - 1 is its own position.
				item.setIndexInList (__items.Count - 1);
				item.init (_idSpot, _idWave, _score, _multiType, onItemClicked);
			}

			RectTransform rt = go.GetComponent<RectTransform> ();
			if (rt != null) {
				m_itemList.addItem (rt, true);
			}
		}
	}

	/// <summary>
	/// Every row receives the ids and the score, so the matching is done by the rows rather than
	/// here.
	/// </summary>
	public void updateSpot(int _idSpot, int _idWave, int _score) {
		for (int i = 0; i < __items.Count; i++) {
			__items [i].updateScore (_idSpot, _idWave, _score);
		}
	}

	/// <summary>
	/// The last row reporting selected is scrolled to when _scroll is true; with no match, nothing
	/// scrolls.
	/// </summary>
	public void selectInList(int _idSpot, int _idWave, bool _scroll = false) {
		GameObject goToScroll = null;
		for (int i = 0; i < __items.Count; i++) {
			bool selected = __items [i].setSelected (_idSpot, _idWave);
			if (selected) {
				goToScroll = __items [i].gameObject;
			}
		}

		if (_scroll && goToScroll != null) {
			m_itemList.scrollToObject (goToScroll);
		}
	}

	// UI

	public void onPractice() {
		__ctrl.onPractice ();
	}

	public void onRanking() {
		__ctrl.onRanking ();
	}

	/// <summary>
	/// Clicks leave the optional scroll argument false, so the list does not jump.
	/// </summary>
	public void onItemClicked(int _idSpot, int _idWave) {
		__ctrl.onItemSelected (_idSpot, _idWave);
	}
		
}
