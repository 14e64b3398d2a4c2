/*
 * Builds and manages the world map's region widgets and the surrounding UIScreenWorldMap screen
 * for YRWorldMapController. The first time initContent runs, it instantiates one widget prefab per
 * region and stores it under its region code in __regionWidgets. The status, selection, highlight
 * and special-event methods look widgets up by that code and skip codes they do not know. Region
 * clicks and the screen's account buttons are forwarded to the controller set by Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRWorldMapView : MonoBehaviour 
{
    public GameObject							m_Panel;
    public UIScreenWorldMap                     m_worldMap;

    protected YRWorldMapController				            __ctrl;
    /// <summary>
    /// Null until initContent runs; every method that looks up widgets needs it to be set.
    /// </summary>
    protected Dictionary<string, YRWorldMapRegionWidget>	__regionWidgets;

    void Awake()
    {
        m_worldMap.setCallbacks(onUserAccountWarning, onUserAccountExit);
    }

    protected void onUserAccountExit()
    {
        __ctrl.onUserAccountExit();
    }

    protected void onUserAccountWarning()
    {
        __ctrl.onUserAccountWarning();
    }

	public void	Init(YRWorldMapController _ctrl)
	{
		__ctrl = _ctrl;
	}

    #region SHOP EVENT

    public void showSpecial(List<string> _regions, bool _show=true)
    {
        for(int i = 0; i<_regions.Count; i++)
        {
            string regionCode = _regions[i];
            // Listed regions without a widget are skipped. Markers are only turned on here;
            // updateStatus is what turns them off.
            if (__regionWidgets.ContainsKey(regionCode))
            {
                __regionWidgets[regionCode].showSpecialEvent();
            }
        }

        m_worldMap.showSpecialOnShop(_show);
    }
    #endregion

    public void     hideScreen()
    {
        gameObject.SetActive(false);
    }

    public void     initContent(Dictionary<string, ISJourneyRegion> _regionInfos)
    {
        // Widgets are built only once; later calls return immediately, even with different region
        // data.
        if (__regionWidgets != null)
        {
            return;
        }
            
        __regionWidgets = new Dictionary<string, YRWorldMapRegionWidget>();

		GameObject regionWidget = Resources.Load("Prefabs/WorldMap/WorldMapRegionWidget") as GameObject;
		if (regionWidget == null)
		{
			Debug.LogError("[YRWorldMapView] Can't load the prefab 'WorldMapRegionWidget'");
			// At this point __regionWidgets is already non-null, so later calls return early and
			// the prefab load is not attempted again.
			return;
		}

        foreach (KeyValuePair<string, ISJourneyRegion> data in _regionInfos)
        {
            ISJourneyRegion region = data.Value;

			GameObject prefabInstance = GameObject.Instantiate(regionWidget) as GameObject;
			if (prefabInstance != null)
			{
				// Names use the one-based index, e.g. index 0 gives region_1.
				prefabInstance.name = "region_" + (region.getIndex() + 1).ToString();
				prefabInstance.transform.parent = m_Panel.transform;
				prefabInstance.transform.localScale = Vector3.one;

				YRWorldMapRegionWidget widget = prefabInstance.GetComponent<YRWorldMapRegionWidget>();
				widget.init(this, region);

				__regionWidgets.Add(data.Key, widget);
			}
        }
    }

    public void     updateRegionStatus(string _regionCode, bool _isUnlocked, int _nbLevelsDone, int _nbStars)
    {
        if (__regionWidgets.ContainsKey(_regionCode))
        {
            __regionWidgets[_regionCode].updateStatus(_isUnlocked, _nbLevelsDone, _nbStars);
        }
    }

    public void ShowScreen(bool _userIncognito)
    {
        gameObject.SetActive(true);

        updateIncognitoIcon(_userIncognito);
    }

    public void updateIncognitoIcon(bool _userIncognito)
    {
        m_worldMap.showUserAccountBtn(_userIncognito);
    }

    public void     selectRegion(string _region)
    {
        YRWorldMapRegionWidget selectedWidget = null;

        // update the widgets selected status
        foreach (KeyValuePair<string, YRWorldMapRegionWidget> data in __regionWidgets)
        {
            bool isSelected = data.Key == _region;

            if (isSelected)
            {
                selectedWidget = data.Value;
            }

            data.Value.updateSelectedStatus(isSelected);
        }

        // focus on the widget
        if (selectedWidget != null)
        {
            // The camera moves only when a widget matched the code.
            UICameraAnimator.Instance.GoToRegion(selectedWidget.getCenter());
        }
    }

    public void     onRegionClicked(string _regionCode)
    {
        __ctrl.onRegionClicked(_regionCode);
    }

    public bool     isRegionHighlighted(string _regionCode)
    {
        if (__regionWidgets.ContainsKey(_regionCode))
        {
            return __regionWidgets[_regionCode].isHighlighted();
        }
        return false;
    }

    public void     highlightRegion(string _regionCode, bool _show = true)
    {
        if (__regionWidgets.ContainsKey(_regionCode))
        {
            __regionWidgets[_regionCode].highlight(_show);
        }
        else
        {
            Debug.LogError("[YRWorldMapView] can't highlight region '" + _regionCode + "' because it doesn't exist!");
        }
    }
}
