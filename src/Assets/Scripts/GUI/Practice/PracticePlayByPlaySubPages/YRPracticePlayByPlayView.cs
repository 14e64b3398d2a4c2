/*
 * Shows the play-by-play list for its practice screen, with a label shown when there are no
 * entries. Rows come from a prefab, are tracked in creation order and report clicks by id to the
 * controller. Score updates and selection are sent to every row, which checks the id itself. The
 * practice and view buttons are forwarded to the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRPracticePlayByPlayView : YRScreenViewInterface {
	public ISUIVerticalLayout m_itemList;
	public GameObject m_lblNoPbp;

	protected YRPracticePlayByPlayController __ctrl;

	protected List<YRPracticePlayByPlayListItem> __items;

	//---------------------------------------------------------------
	// CORE
	//---------------------------------------------------------------
	public YRPracticePlayByPlayView() : base() {
		__items = new List<YRPracticePlayByPlayListItem> ();
	}

	//---------------------------------------------------------------
	// INTERFACE IMPLEMENTATION
	//---------------------------------------------------------------
	public override void init(YRCanvasControllerInterface _ctrl) {
		__ctrl = _ctrl as YRPracticePlayByPlayController;
	}

	//---------------------------------------------------------------
	// PUBLIC
	//---------------------------------------------------------------

	// LIST

	public void emptyList() {
		m_itemList.emptyLayout (false);
		__items.Clear ();

		// Clearing also hides the no-entries label; the controller turns it back on through
		// showAlertNoPbp when the list is empty.
		m_lblNoPbp.SetActive (false);
	}

	public void showAlertNoPbp(bool _show) {
		m_lblNoPbp.SetActive (_show);
	}

	public void addPlayByPlay(YREngineRunPlayByPlay _pbp, ISSurfAtlasSpot _spot, int _score) {
		GameObject go = YRMaterialFactory.Instance.createGameObject ("Prefabs/practice_playbyplay_list_item", false);
		if (go != null) {

			YRPracticePlayByPlayListItem item = go.GetComponent<YRPracticePlayByPlayListItem> ();
			if (item != null) {
				__items.Add (item);
				// The row is added before the index is read, so Count - 1 is its position.
				item.setIndexInList (__items.Count - 1);
				item.init (_pbp, _spot, _score, onItemClicked);
			}

			RectTransform rt = go.GetComponent<RectTransform> ();
			if (rt != null) {
				m_itemList.addItem (rt, true);
			}
		}
	}

	/// <summary>
	/// Each row receives the id and the score, so the matching is done by the row.
	/// </summary>
	public void updateScore(string _pbpId, int _score) {
		for (int i = 0; i < __items.Count; i++) {
			__items [i].updateScore(_pbpId, _score);
		}
	}

	/// <summary>
	/// The last row reporting selected is the scroll target. Scrolling happens only when _scroll is
	/// true and a row matched.
	/// </summary>
	public void selectInList(string _pbpId, bool _scroll = false) {
		GameObject goToScroll = null;
		for (int i = 0; i < __items.Count; i++) {
			bool selected = __items [i].setSelected (_pbpId);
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

	public void onViewPlayByPlay() {
		__ctrl.onViewPlayByPlay ();
	}

	/// <summary>
	/// Clicks pass no scroll flag, so the list stays where the user left it.
	/// </summary>
	public void onItemClicked(string _id) {
		__ctrl.onItemSelected (_id);
	}
		
}
