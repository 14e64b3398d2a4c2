/*
 * Slide-up panel that lists spots, built page by page as the user scrolls, with filter toggles and
 * a toggle button. The controller given to init receives clicks, filter changes and visibility
 * requests. initList takes the full item list, and loadNextPage then creates item objects for the
 * next m_pageSize entries and adds them to the layout. open and close move the panel by m_height
 * with a tween and swap the button icons, and isClicked tests a screen point against the panel and
 * its button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YRSpotListView: YRCanvasViewInterface
{

    // PUBLIC MEMBERS

    public float m_height = 400f;
    public float m_tweenDuration = 0.2f;
	public Toggle m_filterLvl2;
	public Toggle m_filterFreeride;
	public Toggle m_filterFavorites;
    /// <summary>
    /// Number of item objects created per page.
    /// </summary>
    public int m_pageSize = 10;
    /// <summary>
    /// Scroll y value at or below which the next page loads.
    /// </summary>
    public float m_pageLoadThreshold = 0.1f;
    public RectTransform m_transform;
    public RectTransform m_transformBtn;
    public ISUIVerticalLayout m_ItemList;
    public GameObject m_btnIconClose;
    public GameObject m_btnIconOpen;

    // PROTECTED MEMBERS

    protected YRSpotListController __ctrl;
    /// <summary>
    /// Full item data for the list; __items holds only the item widgets created so far.
    /// </summary>
    protected List<YRSpotListItemInfos> __allItems;
    protected List<YRSpotListItem> __items;
    protected bool __isOpen = false;
    protected bool __isLoadingItems = false;

    // BUILT-IN

    public YRSpotListView()
    {
        __items = new List<YRSpotListItem>();
    }

    public override void init(YRCanvasControllerInterface _ctrl)
    {
        // __ctrl stays null if the controller is not a YRSpotListController.
        __ctrl = _ctrl as YRSpotListController;
    }

    // LIST

    protected void emptyList()
    {
        m_ItemList.emptyLayout();
        __items.Clear();
    }

    public bool getFilterLvl2() {
		return m_filterLvl2.isOn;
	}

	public bool getFilterFreeride() {
		return m_filterFreeride.isOn;
	}

    public bool getFilterFavorites() {
        return m_filterFavorites.isOn;
    }

	public void initList(List<YRSpotListItemInfos> _items)
    {
        __isLoadingItems = true;
        // Old widgets are cleared first so that paging starts at index 0 of the new list.
        emptyList();
        __allItems = _items;
        loadNextPage();
    }

    protected void loadNextPage()
    {
        if(__allItems == null) return;
        if(__allItems.Count == 0) return;
        __isLoadingItems = true;

        // The next page starts right after the widgets already made: with 25 entries and a page
        // size of 10, pages cover 0-9, 10-19 and 20-24, and later calls create nothing.
        int currSize = __items.Count;
        for(int i=currSize; i<currSize+m_pageSize; i++) {
            if(i >= __allItems.Count) break;

            GameObject itemGo = YRMaterialFactory.Instance.createGameObject("Prefabs/spot_list_item", false);
            if(itemGo != null) {
                YRSpotListItem item = itemGo.GetComponent<YRSpotListItem>();
                if(item != null) {
                    __items.Add(item);
                    // Each item gets its data and reports clicks back through onItemClicked.
                    item.setItem(__allItems[i]);
                    item.setCallback(onItemClicked);
                }

                RectTransform rectTr = itemGo.GetComponent<RectTransform>();
                if(rectTr != null) {
                    // The layout entry is added whether or not the item component was found.
                    m_ItemList.addItem(rectTr);
                }
            }
        }    

        __isLoadingItems = false;
    }

    public void onScrollValueChanged(Vector2 _value)
    {
        // Scroll events that arrive while a page is being built are ignored.
        if(__isLoadingItems) return;
        if(_value.y <= m_pageLoadThreshold) {
            loadNextPage();
        }
    }

    public void onItemClicked(YRSpotListItemInfos _item)
    {
        __ctrl.onSpotClicked(_item);
    }

    // BUTTON

    public void onToggleVisibility()
    {
        __ctrl.onToggleVisibility();
    }

    // OPEN & CLOSE

    public bool isOpen()
    {
        return __isOpen;
    }

    public void open()
    {
        __isOpen = true;
        
        // The icons follow __isOpen, so the flag is set before toggling them.
        toggleBtnIcon();

        Vector3 localPos = m_transform.localPosition;
        // The target is relative to the current position, so open and close must alternate: two
        // opens in a row move the panel by 2 * m_height.
        localPos.y += m_height;
        GoTweenConfig tweenCfg = new GoTweenConfig();
        tweenCfg.localPosition(localPos);
        Go.to(m_transform, m_tweenDuration, tweenCfg);
    }

    public void close()
    {
        __isOpen = false;
        
        toggleBtnIcon();

        Vector3 localPos = m_transform.localPosition;
        localPos.y -= m_height;
        GoTweenConfig tweenCfg = new GoTweenConfig();
        tweenCfg.localPosition(localPos);
        Go.to(m_transform, m_tweenDuration, tweenCfg);
    }

    protected void toggleBtnIcon()
    {
        m_btnIconOpen.SetActive(!__isOpen);
        m_btnIconClose.SetActive(__isOpen);
    }

    // TOUCHES HITS

    public bool isClicked(Vector2 _pt, Camera _camera)
    {
        Vector2 localPoint;
        // Tests the panel rect first and then the button rect; a point in either one counts as a
        // click.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_transform, _pt, _camera, out localPoint);
        Rect visibleRect = m_transform.rect;
        if(visibleRect.Contains(localPoint)) return true;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_transformBtn, _pt, _camera, out localPoint);
        Rect visibleRect2 = m_transformBtn.rect;
        if(visibleRect2.Contains(localPoint)) return true;

        return false;   
    }

	// FILTER

	public void onFilterChanged()
    {	
        __ctrl.onFilterChanged();
	}
}
