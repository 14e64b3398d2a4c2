/*
 * Draws the region map from a fixed pool of spot widgets, created once from a prefab. On each
 * ShowScreen it hides all widgets, swaps the background texture for the region and fills one
 * widget per level, in order. Camera centering goes to the camera controller, either by pool
 * position or by level id. Spot clicks come up from the widgets, stop camera movement here, and go
 * on to the controller, which decides what happens next.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * Screen with the map of oceans and spots
 */
public class YRRegionMapView : MonoBehaviour {

    public GameObject                                   m_Panel;
    public GameObject                                   m_Background;
    public YRRegionMapCamera                            m_CameraCtrl;
    public UIScreenWorldMap                             m_worldMap;

    protected YRRegionMapController                     __ctrl;
    /// <summary>
    /// Widget i always shows level i of the current region. Widgets beyond the region's level count
    /// stay hidden.
    /// </summary>
    protected List<YRRegionMapSpotWidget>               __levelWidgets;

    // Methods --------------------------------------------------------

    public void  Init(YRRegionMapController _ctrl, int _nbWidgets = 16)
    {
        __ctrl = _ctrl;
        // The pool size caps how many levels a region can display, because displayLevels indexes
        // the pool directly.
        CreateSpotPool(_nbWidgets);
    }

    #region Methods
    public void showSpecial(bool _show = true)
    {
        m_worldMap.showSpecialOnShop(_show);
    }
    #endregion

    protected void CreateSpotPool(int _nbWidgets)
    {
        __levelWidgets = new List<YRRegionMapSpotWidget>();        
        GameObject prefabSpot = Resources.Load("Prefabs/WorldMap/RegionMapSpotWidget") as GameObject;
        
        // If the load fails, the pool stays empty and any later index into it throws.
        if (prefabSpot == null)
        {
            Debug.LogError("[YRRegionMapView] Can't load the prefab 'RegionMapSpotWidget'");
            return;
        }

        for (int i = 0; i < _nbWidgets; ++i)
        {
            GameObject instanceSpot = Instantiate(prefabSpot) as GameObject;
            if(instanceSpot != null)
            {
                // Names are 1-based, so the default pool runs from spot_1 to spot_16.
                instanceSpot.name = "spot_" + (i + 1);
                instanceSpot.transform.parent = m_Panel.transform;
                instanceSpot.transform.localScale = Vector3.one;

                YRRegionMapSpotWidget spotWidget = instanceSpot.GetComponent<YRRegionMapSpotWidget>();
                spotWidget.Init(this);
                __levelWidgets.Add(spotWidget);
            }
        }
    }

    public void hideScreen()
    {
        m_CameraCtrl.resetMovement();
        gameObject.SetActive(false);
    }

    public void ShowScreen(ISJourneyRegion _region, List<int> _levelStatus, List<int> _levelsWithEvent, bool _userIncognito)
    {

        gameObject.SetActive(true);

        updateIncognitoIcon(_userIncognito);
        changeBackground(_region.getCode());
        displayLevels(_region.getLevels(), _levelStatus, _levelsWithEvent);
    }

    public void updateIncognitoIcon(bool _userIncognito)
    {
        m_worldMap.showUserAccountBtn(_userIncognito);
    }

    /// <summary>
    /// _levelIndex is a position in the pool, not a level id, and it must be below the pool size.
    /// </summary>
    public void centerViewOnLevel(int _levelIndex, bool _useTween = true)
    {
        centerViewOnWidget(__levelWidgets[_levelIndex], _useTween);
    }

    /// <summary>
    /// Does nothing when no widget has that id. Hidden widgets keep their old ids and can still
    /// match.
    /// </summary>
    public void centerViewOnLevelById(int _levelId, bool _useTween = true)
    {
        for (int i = 0; i < __levelWidgets.Count; i++)
        {
            if (__levelWidgets[i].getId() == _levelId)
            {
                centerViewOnWidget(__levelWidgets[i], _useTween);
                return;
            }
        }
    }

    protected void centerViewOnWidget(YRRegionMapSpotWidget _widget, bool _useTween = true)
    {
        if (_useTween)
        {
            m_CameraCtrl.moveToPoint(_widget.getPosition());
        }
        else
        {
            m_CameraCtrl.moveToPointNoTween(_widget.getPosition());
        }
    }

    protected void changeBackground(string _regionName)
    {
        Renderer rend = m_Background.GetComponent<Renderer>();
        // Loads the texture named after the region code under Regions/. Reading .material gives
        // this renderer its own material instance. A resource that is not a Texture2D sets the
        // texture to null.
        rend.material.mainTexture = YRMaterialFactory.Instance.getResource("Regions/" + _regionName, false) as Texture2D;
    }

    /// <summary>
    /// _levelStatus needs an entry for every level, and the pool needs at least as many widgets as
    /// there are levels, since both are indexed by i. The labels are 1-based positions, not level
    /// ids.
    /// </summary>
    protected void displayLevels(List<ISJourneyLevel> _levels, List<int> _levelStatus, List<int> _levelsWithEvent)
    {
        hideAllLevels();
        for (int i = 0; i < _levels.Count; i++)
        {
            ISJourneyLevel level = _levels[i];

            int x = coordToLocal(level.getPinX());
            int y = coordToLocal(level.getPinY());
            int x2 = coordToLocal(level.getPtX());
            int y2 = coordToLocal(level.getPtY());

            __levelWidgets[i].setInfos(level.getId(), (i+1).ToString(), x, y, _levelStatus[i], level.isBoss());
            __levelWidgets[i].Show();
            // Boss spots never get a line. Every other spot draws one from its converted pin to
            // its converted point.
            if (!level.isBoss())
            {
                __levelWidgets[i].showLine(x2, y2, x, y);
            }
            else
            {
                __levelWidgets[i].hideLine();
            }

            if (_levelsWithEvent.Contains(level.getId()))
            {
                __levelWidgets[i].showSpecialEvent();
            }
        }
    }

    /// <summary>
    /// Doubles the stored coordinate and shifts it by 2048. For example, 1024 gives 0, 0 gives
    /// -2048 and 2048 gives 2048.
    /// </summary>
    protected int coordToLocal(int _coord)
    {
        return _coord * 2 - 2048;
    }

    protected void hideAllLevels()
    {
        for (int i = 0; i < __levelWidgets.Count; i++)
        { 
            __levelWidgets[i].Hide();
        }
    }

    //Events on the screen

    /*
     * Callback of the YRRegionMapSpotWidget
     * 
     * Have to forward the call to the controller to return to the main UI controller
     */
    public void OnSpotClicked(int _idSpot)
    {
        m_CameraCtrl.resetMovement();
        __ctrl.OnSpotClicked(_idSpot);
    }

    /// <summary>
    /// Searches linearly and returns the first widget with the id, or null if there is none.
    /// </summary>
    public YRRegionMapSpotWidget findSpotWidget(int _levelId)
    {
        for (int i = 0; i < __levelWidgets.Count; i++) 
        { 
            if (__levelWidgets[i].getId() == _levelId)
            { 
                return __levelWidgets[i]; 
            } 
        }

        return null;
    }
}
