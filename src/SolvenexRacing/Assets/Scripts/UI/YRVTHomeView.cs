/*
 * View for the virtual tour home screen: builds one list row per event, marks the selected row by
 * event code, shows the current year and the event details, and forwards clicks to the controller
 * set in init. The controller calls initList before selectInList, since selection walks the rows
 * built last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YRVTHomeView: YRScreenViewInterface
{
    // PUBLIC MEMBERS

    public YRVTEventInfos m_eventInfos;
    public ISUIVerticalLayout m_itemList;
    public Text m_lblYear;

    // PROTECTED MEMBERS

    protected YRVTHomeController __ctrl;
    protected List<YREventListItem> __items;
    protected int __currentYear;

    public YRVTHomeView(): base()
    {
        // The list exists from construction, so emptyList works before any initList.
        __items = new List<YREventListItem>();
    }

    public override void init(YRCanvasControllerInterface _ctrl)
    {
        __ctrl = _ctrl as YRVTHomeController;
    }

    public void setEvent(ISYRLVirtualTourEvent _event)
    {
        m_eventInfos.setEvent(_event);
        // The status is applied right after the event so the detail panel matches it.
        m_eventInfos.updateEventStatus(_event.getStatus());
    }

	// LIST

	protected void emptyList()
    {
        // Clears the layout and the tracked rows together so they stay in step.
        m_itemList.emptyLayout(false);
        __items.Clear();
    }

	public void initList(List<ISYRLVirtualTourEvent> _items)
    {
        emptyList();

        for(int i=0; i<_items.Count; i++) {
            // Each event gets its own row from the prefab; rows with no YREventListItem component
            // are still added to the layout but are not tracked for selection.
            GameObject itemGo = YRMaterialFactory.Instance.createGameObject("Prefabs/vt_event_list_item", false);
            if(itemGo != null) {
                YREventListItem item = itemGo.GetComponent<YREventListItem>();
                if(item != null) {
                    __items.Add(item);
                    // Each row gets its position in the event list as its list index.
                    item.setIndexInList(i);
                    item.setItem(_items[i]);
                    // Row clicks return through onItemClicked to the controller's onItemSelected.
                    item.setCallback(onItemClicked);
                }

                RectTransform rectTr = itemGo.GetComponent<RectTransform>();
                if(rectTr != null) {
                    m_itemList.addItem(rectTr, true);
                }
            }
        }    
    }

    public void selectInList(string _item)
    {
        for(int i=0; i<__items.Count; i++) {
            // Each row compares the code itself, so every row whose event has this code is
            // highlighted and the rest are cleared.
            __items[i].setSelected(_item);
        }
    }

    // BUTTON ACTIONS
    
	public void onPlay()
	{
		__ctrl.onPlay();
	}

	public void onItemClicked(ISYRLVirtualTourEvent _event)
	{
		__ctrl.onItemSelected(_event);
	}

	public void onRulesClicked()
	{
		__ctrl.onRulesClicked();
	}

	public void onYearPreviousClicked()
	{
		__ctrl.onYearPreviousClicked();
	}

	public void onYearNextClicked()
	{
		__ctrl.onYearNextClicked();
	}

	public void setCurrentYear(int _year)
	{
		m_lblYear.text = _year.ToString();
	}
}
