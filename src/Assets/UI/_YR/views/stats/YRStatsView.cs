/*
 * Rebuilds the stats list on each load, adding overall stats first and then every trick entry of
 * each field, each as a prefab row in a vertical layout. Rows get consecutive indices, and their
 * ranking buttons route through this view to the controller.
 */
using UnityEngine;
using ISL.Universe;
using System.Collections.Generic;

public class YRStatsView : YRScreenViewInterface
{
    /* PUBLIC FIELDS */
	public ISUIVerticalLayout m_itemList;
	public Sprite m_rankingImgBg;

	protected YRStatsController __ctrl = null;
	
    /* PUBLIC METHODS */
    public YRStatsView() : base() { }

	public override void init(YRCanvasControllerInterface _ctrl)
	{
		__ctrl = _ctrl as YRStatsController;
	}

	public void loadStats (Dictionary < ISSurfEngineUserStatsField, int > _stats, Dictionary < ISSurfEngineUserStatsField, Dictionary < string, int > > _tricks)
	{
		m_itemList.emptyLayout (true);

		int index = 0;

		// Overall
		foreach (KeyValuePair < ISSurfEngineUserStatsField, int > item in _stats) {
			GameObject inst = createItem (item.Key, index, item.Value);
			// The index advances only when the prefab was created, so rows stay numbered 0, 1, 2
			// without gaps even if one creation fails.
			if (inst != null) index++;
		}

		// Tricks
		foreach(KeyValuePair < ISSurfEngineUserStatsField, Dictionary < string, int > > st in _tricks) {
			foreach(KeyValuePair < string, int > item in st.Value) {
				// Trick rows carry their group's field plus the trick code and display name, which
				// the row's ranking button passes back.
				string name = __ctrl.getTrickName (item.Key);
				GameObject inst = createItem (st.Key, index, item.Value, name, item.Key);
				if (inst != null) index++;
			}
		}
	}
	
	protected GameObject createItem (ISSurfEngineUserStatsField _field, int _index, int _value, string _trickName = "", string _trickCode = "")
	{
		GameObject inst = YRMaterialFactory.Instance.createGameObject ("Prefabs/stats_list_item", false);
		if (inst != null) {
			YRStatsListItem item = inst.GetComponent < YRStatsListItem > ();
			if(item != null) {
				item.setIndexInList (_index);
				item.setCallback (onBtnRankingClicked);
				item.init (_field, _value, _trickName, _trickCode);
			}
			
			// A created object without a RectTransform is not added to the layout but is still
			// returned and counted.
			RectTransform rt = inst.GetComponent < RectTransform > ();
			if(rt != null) {
				m_itemList.addItem (rt);
			}
		}
		
		return inst;
	}

	public void onBtnRankingClicked (ISSurfEngineUserStatsField _field, string _trickCode)
	{
		__ctrl.onBtnRankingClicked (_field, _trickCode);
	}

	public void onBtnFriendsClicked ()
	{
		__ctrl.onBtnFriendsClicked ();
	}
}
