/*
 * Keeps a filterable spot list in step with its view and sends spot clicks to the boss or level
 * info screen. The list is rebuilt from app data only while __updateList is set. The flag starts
 * true and is raised by needToUpdateList or a filter change, so repeated opens reuse the last
 * list. YRSpotListItemInfos wraps a level and a spot for display, with fallbacks when either is
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
using ISL.Universe;

public class YRSpotListController : YRCanvasControllerInterface
{
	/* PRIVATE FIELDS */
	protected bool __updateList = true;

	/* PUBLIC METHODS */
	public YRSpotListController (YRJourneyApp _app, YRUIController _uiCtrl) : base (_app, _uiCtrl) {}
	
	protected YRSpotListView getView () { return __view as YRSpotListView; }
	
	public override void show ()
	{
		__view.showScreen ();

		// The list refreshes only while the panel is open; a closed panel rebuilds on its next
		// open.
		if (getView().isOpen()) {
			initList ();
		}
	}

	public void open ()
	{
		initList ();
		getView ().open ();

		__app.uiScreenOpen ("map_spot_list");
	}
	
	public void close ()
	{
		getView ().close ();
	}

	public void needToUpdateList ()
	{
		__updateList = true;
	}

	protected void initList ()
	{
		if (!__updateList)
			return;

		bool lvl2 = getView().getFilterLvl2();
		bool fr = getView().getFilterFreeride ();
		bool favorites = getView ().getFilterFavorites ();

		List < YRSpotListItemInfos > spots = __app.getAvailableSpots (lvl2, fr, favorites);
		getView().initList (spots);

		// Clearing the flag after a rebuild makes later calls skip the work until something marks
		// the list stale again.
		__updateList = false;
	}

	public void onSpotClicked (YRSpotListItemInfos _item)
	{
		int id = _item.getLevelId ();
		bool isBoss = _item.isBoss ();
		if (isBoss) {
			__uiCtrl.showScreen_LevelBoss (id, false);
		} else {
			__uiCtrl.showScreen_LevelInfos (id, false);
		}
	}

	public void onToggleVisibility ()
	{
		if (getView().isOpen()) {
			close ();
		} else {
			open ();
		}
	}

	public void onFilterChanged ()
	{
		needToUpdateList ();
		initList ();
	}
}

public class YRSpotListItemInfos {
	protected ISJourneyLevel __level = null;
	protected ISSurfAtlasSpot __spot = null;
	protected bool __isFavorite = false;
	protected int __levelStatus = -1;

	public YRSpotListItemInfos (ISJourneyLevel _level, ISSurfAtlasSpot _spot, int _status, bool _isFavorite = false)
	{
		__level = _level;
		__spot = _spot;
		__levelStatus = _status;
		__isFavorite = _isFavorite;
	}
	
	public string getName () { return __spot == null ? "unknown" : __spot.getName (); }
	/// <summary>
	/// With a level this yields the region name, a comma, the localized label and the index within
	/// the region; with no level it yields an empty string.
	/// </summary>
	public string getLocation () { return __level == null ? string.Empty : __level.getRegionName () + ", " + Localization.Localize ("worldmap_spotlist_description_spot") + " " + __level.getIndexInRegion(); }
	public int getLevel () { return __levelStatus; }
	public bool isFavorite () { return __isFavorite; }
	public bool isBoss () { return __level == null ? false : __level.isBoss (); }
	/// <summary>
	/// When no level is attached this returns 0, and onSpotClicked passes that on as the level id.
	/// </summary>
	public int getLevelId () { return __level == null ? 0 : __level.getId (); }
}
