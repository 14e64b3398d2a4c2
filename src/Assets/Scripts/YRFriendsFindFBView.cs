/*
 * Shows a paged list of players and forwards clicks and button presses to the controller given in
 * init. initList stores the full player list, clears the built items, toggles the follow-all
 * button and builds the first page. onScrollValueChanged builds further pages of m_pageSize
 * entries as the scroll value falls to the threshold. Entries are created from a prefab through
 * the material factory and kept in __items, whose count marks where the next page starts.
 * emptyList, also run on cleanUp, drops both the built items and the stored list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRFriendsFindFBView : YRScreenViewInterface
{
	public GameObject		m_loadingIcon;
	public GameObject		m_btnInvite;
	public GameObject		m_btnFollowAll;
	public YRPlayerInfosWidget m_playerInfo;
	public ISUIVerticalLayout m_itemList;
	public int				m_pageSize = 10;
	public float			m_pageLoadThreshold = 0.1f;

	protected YRFriendsFindFBController __ctrl;
	protected List<ISPlayerInfos> __allItems;
	protected List<YRPlayerFBListItem> __items;
	protected bool			__isLoadingItems;

	//===============================================

	public YRFriendsFindFBView() : base()
	{
		__items = new List<YRPlayerFBListItem>();
	}
	

	public override void init(YRCanvasControllerInterface _ctrl)
	{
		__ctrl = _ctrl as YRFriendsFindFBController;
	}
	
	protected override void cleanUp()
	{
		emptyList();
	}
	
	//==============================================
	public		void	showBtnInvite(bool _show)
	{
		m_btnInvite.SetActive(_show);
	}

	public		void	showLoading()
	{
		m_loadingIcon.SetActive(true);
	}

	public		void	hideLoading()
	{
		m_loadingIcon.SetActive(false);
	}

	public		void	emptyList()
	{
		m_itemList.emptyLayout(true);
		__items.Clear();
		__allItems = null;
	}

	public		void	initList(List<ISPlayerInfos> _items)
	{
		__isLoadingItems = true;

		emptyList();
		
		__allItems = _items;
		bool followAll = true;
		if(__allItems != null)
		{
			// The follow-all button shows only for a non-empty list; a null list counts as empty.
			followAll = __allItems.Count == 0;
		}
		m_btnFollowAll.SetActive(!followAll);

		// Load first page
		loadNextPage();
	}

	protected	void	loadNextPage()
	{
		if(__allItems == null)
			return;
		if(__allItems.Count == 0)
			return;

		__isLoadingItems = true;

		int loaded1 = __items.Count;
		
		// Builds items from index __items.Count for up to m_pageSize more, stopping at the end of
		// the list. With 25 players and page size 10, successive calls build 10, 10 and 5 items,
		// and any later call builds none.
		int	step = loaded1 + m_pageSize;
		
		for(int i = loaded1; i < step; ++i)
		{
			if(i >= __allItems.Count)
				break;
			
			GameObject m = YRMaterialFactory.Instance.createGameObject("Prefabs/player_fb_list_item");
			if(m != null)
			{
				YRPlayerFBListItem item = m.GetComponent<YRPlayerFBListItem>();
				if(item != null)
				{
					__items.Add(item);
					item.setIndexInList(i);
					item.setPlayer(__allItems[i]);
					item.setCallback( onPlayerClicked );
				}

				// Add to list layout
				RectTransform rect = m.GetComponent<RectTransform>();
				if(rect != null)
				{
					m_itemList.addItem(rect);
				}
			}
		}
		
		__isLoadingItems = false;
	}
	
	public		void	onScrollValueChanged(Vector2 _value)
	{
		// Load next page
		if(!__isLoadingItems && _value.y <= m_pageLoadThreshold)
		{
			loadNextPage();
		}
	}

	public		void	selectInList(string _yrid)
	{
		for(int i = 0; i < __items.Count; ++i)
		{
			// Every built item receives the id and sets its own selection from it.
			__items[i].setSelected(_yrid);
		}
	}

	public		void	resetPlayerInfos()
	{
		m_playerInfo.resetPlayerInfos();
	}
	
	public		void	displayPlayerInfos(ISPlayerInfos _player)
	{
		m_playerInfo.displayPlayerInfos(_player);
	}

	//==============================================
	// Events

	public		void	onPlayerClicked(ISPlayerInfos _player)
	{
		__ctrl.onPlayerClicked(_player);
	}
	
	public		void	onBtnFollowAll()
	{
		if(__allItems == null)
			return;

		List<string> ids = new List<string>();

		for(int i = 0; i < __allItems.Count; ++i)
		{
			// Collects ids from the whole stored list, including entries not yet built into items.
			ids.Add( __allItems[i].getYRID() );
		}

		__ctrl.onBtnFollowAll(ids);
	}

	public		void	onBtnInvite()
	{
		__ctrl.onBtnInvite();
	}
}
