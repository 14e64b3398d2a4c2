/*
 * Slide-down panel that lists application notifications, built one page at a time as the list
 * scrolls. initList stores all the notifications, counts the unseen ones for the badge and builds
 * the first page. loadNextPage appends more items when the scroll position nears the end. open and
 * close slide the panel by m_height, and isClicked reports whether a screen point falls on the
 * panel or its button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRWhatsNewWidget : MonoBehaviour {

	public RectTransform m_transform;
	public RectTransform m_transformBtn;
	public ISUIVerticalLayout m_ItemList;
	public GameObject m_btnIconClose;
	public GameObject m_btnIconOpen;
	public GameObject m_numberArea;
	public Text m_number;

	public float m_height = 400f;
	public float m_tweenDuration = 0.2f;
	public int m_pageSize = 10;
	public float m_pageLoadThreshold = 0.1f;

	protected bool __isInit;
	protected List<ISApplicationNotification> __allItems;
	protected List<YRWhatsNewListItem> __items;
	protected List<string> __itemsViewed;
	protected bool __isOpen;
	protected bool __isLoadingItems;

	public YRWhatsNewWidget()
	{
		__items = new List<YRWhatsNewListItem>();
	}
	
	/* ****************************************** */
	// LIST POPULATING
	/* ****************************************** */
	protected void emptyList()
	{
		m_ItemList.emptyLayout(true);
		__items.Clear();
	}
	
	public bool isInit()
	{
		return __isInit;
	}
	
	public void initList(List<ISApplicationNotification> _items, List<string> _userViews)
	{
		__isInit = true;
		__isLoadingItems = true;
		emptyList();
		
		__allItems = _items;
		// updateNew has to run before loadNextPage, because loadNextPage reads __itemsViewed to
		// mark new items.
		updateNew(_userViews);
		loadNextPage();
	}

	public void updateNew(List<string> _userViews)
	{
		__itemsViewed = _userViews;
		int count = 0;
		for (int i = 0; i < __allItems.Count; i++)
		{
			string code = __allItems[i].getCode();
			// An item counts as unseen when its code is missing from the user's viewed list; the
			// count drives the number badge and the button's rotation effect.
			if (!_userViews.Contains(code))
			{
				count++;
			}
		}

		m_transformBtn.GetComponent<YREffectRotation>().enabled = (count > 0);
		m_numberArea.SetActive(count > 0);
		m_number.text = count.ToString();
	}

	public void refreshItems()
	{
		for (int i = 0; i < __items.Count; i++)
		{
			// Re-marks only the items already built, using the viewed list from the last
			// updateNew.
			bool isNew = (!__itemsViewed.Contains(__items[i].getCode()));
			__items[i].setIsNew(isNew);
		}
	}

	protected void loadNextPage()
	{
		if (__allItems == null) { return; }
		if (__allItems.Count == 0) { return; }

		__isLoadingItems = true;

		// Each page starts after the items already built. With 23 notifications and a page size of
		// 10, successive calls add items 0 to 9, then 10 to 19, then 20 to 22, and then none.
		int count = __items.Count;
		for (int i = count; i < count + m_pageSize; i++)
		{
			if (i >= __allItems.Count) { break; }

			GameObject v = YRMaterialFactory.Instance.createGameObject("Prefabs/whatsnew_list_item");
			if (v != null)
			{
				YRWhatsNewListItem item = v.GetComponent<YRWhatsNewListItem>();
				if (item != null)
				{
					__items.Add(item);
					item.setItem(__allItems[i]);
					item.setCallback(onItemClicked);

					bool isNew = (!__itemsViewed.Contains(__allItems[i].getCode()));
					item.setIsNew(isNew);
				}
				
				RectTransform t = v.GetComponent<RectTransform>();
				if (t != null)
				{
					m_ItemList.addItem(t);
				}
			}
		}

		__isLoadingItems = false;
	}

	public void onScrollValueChanged(Vector2 _value)
	{
		// Loads another page once y drops to m_pageLoadThreshold or below, unless a page is still
		// being built.
		if (!__isLoadingItems && _value.y <= m_pageLoadThreshold)
		{
			loadNextPage();
		}
	}

	public void onItemClicked(ISApplicationNotification _item)
	{
		YRJourneyApp.Instance.viewApplicationNotif(_item);
	}
	
	/* ****************************************** */
	// MOVEMENT
	/* ****************************************** */
	public void onToggleVisibility()
	{
		if (__isOpen)
		{
			close();
		}
		else
		{
			open();
		}
	}

	public bool isOpen()
	{
		return __isOpen;
	}

	public void open()
	{
		__isOpen = true;
		toggleBtnIcon();
		// The move is relative to the current position, so open and close must alternate;
		// onToggleVisibility keeps them paired through __isOpen.
		Vector3 p = m_transform.localPosition;
		p.y = p.y - m_height;
		Go.to(m_transform, m_tweenDuration, new GoTweenConfig().localPosition(p));
	}

	public void close()
	{
		__isOpen = false;
		toggleBtnIcon();
		Vector3 p = m_transform.localPosition;
		p.y = p.y + m_height;
		Go.to(m_transform, m_tweenDuration, new GoTweenConfig().localPosition(p));
	}
	
	protected void toggleBtnIcon()
	{
		m_btnIconOpen.SetActive(!__isOpen);
		m_btnIconClose.SetActive(__isOpen);
	}

	/* ****************************************** */
	// USER INPUT
	/* ****************************************** */
	public bool isClicked(Vector2 _pt, Camera _camera)
	{
		Vector2 localPt;
		// The point is tested against the panel's rect first and then the toggle button's rect,
		// each in its own local space.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(m_transform, _pt, _camera, out localPt);
		Rect rect = m_transform.rect;
		if (rect.Contains(localPt)) { return true; }

		RectTransformUtility.ScreenPointToLocalPointInRectangle(m_transformBtn, _pt, _camera, out localPt);
		if (m_transformBtn.rect.Contains(localPt)) { return true; }

		return false;
	}
}
