/*
 * Drives the shop screen's widgets and forwards every user action to the YRShopController given to
 * init. Awake wires the close, equip, buy, take-off and get-it buttons and the four category
 * selectors to handlers that only call the controller, so init must run before any of them fires.
 * updateList rebuilds the scrolling table of ShopItem prefabs separated by delimiters and keeps
 * the created items in __items. setEquippedItem and selectInList then pass a code to every one of
 * those items. setActions decides which single ownership action is visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRShopView : MonoBehaviour {

    public const string SUFFIX_PACKAGING = "_package";

	public SimpleButton 			m_btnClose;
	public QuiverPartSelector		m_btnAvatarBoard; 
    public QuiverPartSelector       m_btnAvatarWetsuit;
	public QuiverPartSelector		m_btnAvatarFins;
    public QuiverPartSelector       m_btnAvatarTShirt;
    public YRRiderOutfitHandler     m_riderOutfit;
	public UILocalize				m_categoryName;
	public UILabel					m_categoryCount; 
	public UIDraggablePanel 		m_tableContainer;
	public UITable					m_table;
	public SimpleButton 			m_btnEquip;
    public SimpleButton             m_btnBuy;
	public SimpleButton				m_btnTakeoff;
    public GameObject               m_txtEquipped;
    public SimpleButton             m_btnGetIt;
	public GameObject 				m_loading;
	
    /// <summary>
    /// Must be set by init before any button or item handler runs, since each handler calls it
    /// directly.
    /// </summary>
    protected YRShopController						__ctrl;
    /// <summary>
    /// ShopItem scripts created by addItem, in table order; emptyList clears it together with the
    /// table.
    /// </summary>
    protected List<ShopItem>                        __items = new List<ShopItem>();
    /// <summary>
    /// Lets the first repositionTable keep the panel's scroll position, while every later rebuild
    /// resets it.
    /// </summary>
    protected bool                                  __firstTime = true;

	////////////////////////////////////////////////////
	// GENRAL /////
	
	private void 					Awake()
	{
		m_btnClose.setCallback(onClose);
		m_btnEquip.setCallback(onEquip);
        m_btnBuy.setCallback(onBuy);
		m_btnTakeoff.setCallback(onTakeoff);
        m_btnGetIt.setCallback(onGetIt);

        // These category strings must match the ones in getCategorySelector, or showSpecial will
        // not find the selector.
        m_btnAvatarBoard.setCallback("bodyboard", onCategoryClick);
        m_btnAvatarWetsuit.setCallback("wetsuit", onCategoryClick);
        m_btnAvatarFins.setCallback("bodyboard_fins", onCategoryClick);
        m_btnAvatarTShirt.setCallback("tshirt", onCategoryClick);


		// The loading indicator stays hidden until startLoading is called.
		stopLoading ();
	} 
		
	/////////////////////////////////////////////////////
	// API /////
	
    public void                     init(YRShopController _ctrl)
    {
        __ctrl = _ctrl;
    }

    public void                     hideScreen()
    {
        gameObject.SetActive(false);
    }
    
    public void                     showScreen()
    {
        gameObject.SetActive(true);
    }

	public void showSpecial(string _category, bool _show = true)
	{
		QuiverPartSelector selector = getCategorySelector(_category);
		if( selector != null)
		{
			selector.showSpecial(_show);
		}
	}

	/// <summary>
	/// Any code other than the four categories yields null, which showSpecial ignores.
	/// </summary>
	protected QuiverPartSelector	getCategorySelector(string _category)
	{
		if (_category == "bodyboard")
		{
			return m_btnAvatarBoard;
		}
		else if (_category == "wetsuit")
		{
			return m_btnAvatarWetsuit;
		}
		else if (_category == "bodyboard_fins")
		{
			return m_btnAvatarFins;
		}
        else if (_category == "tshirt")
        {
            return m_btnAvatarTShirt;
        }
		return null;
	}

	public void onItemSelected(string _code)
	{
        __ctrl.onItemSelected(_code);
	}
	
	public void onCategoryClick(string _category)
	{
        __ctrl.onCategoryClick(_category);
	}
	
	public void onClose ()
	{
		__ctrl.onClose();
	}
	
	public void onEquip ()
	{
		__ctrl.onEquip();
	}

    public void onBuy()
    {
        __ctrl.onBuy();
    }

	public void onTakeoff ()
	{
		__ctrl.onTakeoff();
	}

    public void onGetIt()
    {
        __ctrl.onGetIt();
    }

	public void	updateCustomization(YRRiderConfiguration _customization)
	{
        m_riderOutfit.Equip(_customization);
	}
		
	public void	setCategory( string _code, int _nbItems )
	{
		// The localization key is the code with a fixed prefix, e.g. wetsuit gives
		// shop_category_wetsuit.
		m_categoryName.key = "shop_category_" + _code;
		m_categoryName.Localize ();
		m_categoryCount.text = _nbItems.ToString();
	}
	
	protected void			emptyList()
	{
		__items.Clear();
		// Destroy is deferred to the end of the frame, so these children are still under the table
		// until then.
		foreach (Transform child in m_table.transform) 
		{
			GameObject.Destroy(child.gameObject);
		}
	}

    protected void			addDelimiter()
    {
        YRMaterialFactory.Instance.createGameObjectAndAdd("Shop Delimiter", m_table.gameObject, false, false, false, false);
    }
	
    protected void			addItem(ISShopItem _item, ISPermissionItem _unlockInfos = null, bool _equipped = false)
	{
        // An instance without a ShopItem component stays in the table but is not tracked in
        // __items, so it gets no equipped or selected updates.
        GameObject prefabInstance = YRMaterialFactory.Instance.createGameObjectAndAdd("Shop Item Prefab", m_table.gameObject, false, false, false, false);

        if (prefabInstance != null)
        {
            UIDragPanelContents panelContent = prefabInstance.GetComponent<UIDragPanelContents>();
            if (panelContent != null)
            {
                // Attaching the item to the draggable panel lets a drag that starts on the item
                // scroll the list.
                panelContent.draggablePanel = m_tableContainer;
            }
            ShopItem shopItemScript = prefabInstance.GetComponent<ShopItem>();
            if (shopItemScript != null)
            {
                shopItemScript.setItem(_item, _unlockInfos, _equipped);
                shopItemScript.setCallback(onItemSelected);
                __items.Add(shopItemScript);
            }
        }
        else
        {
            Debug.LogError("Problem getting Shop Item script of instantiated prefab");
        }
	}
	
	public void			updateList(List<ISShopItem> _items, List<ISPermissionItem> _unlockInfos, string _equippedItem = "")
	{
		// The table stays hidden while it is rebuilt and is shown again in repositionTable.
		m_table.gameObject.SetActive (false);
		
		emptyList();

        addDelimiter();

		// _unlockInfos is read at the same index, so it must have at least as many entries as
		// _items. With n items the table gets n+1 delimiters: one before each item and one after
		// the last.
		for (int i = 0; i < _items.Count; ++i)
		{
            bool equipped = (_equippedItem == _items[i].getCode());
            addItem(_items[i], _unlockInfos[i], equipped);
            addDelimiter();
		}
		
		// Delaying Reposition past this frame lets the destroyed children leave the table first,
		// so the layout covers only the new rows.
		Invoke("repositionTable", Time.deltaTime);
	}

    public void setEquippedItem(string _code)
    {
        for (int i = 0; i < __items.Count; ++i)
        {
            __items[i].setEquipped(_code);
        }
    }

    public void selectInList(string _code)
    {
        for (int i = 0; i < __items.Count; ++i)
        {
            __items[i].setSelected(_code);
        }
    }
	
	public void 		startLoading()
	{
		m_loading.SetActive(true);
	}
	
	public void			stopLoading()
	{
		m_loading.SetActive(false);
	}

    public void activateBtnBuy(bool _activate = true)
    {
        m_btnBuy.gameObject.SetActive(_activate);
    }
	
	/// <summary>
	/// Only one of buy, equip, take-off or the equipped label is shown, in that priority order. For
	/// example, owned and equipped with _canTakeoff false shows just the equipped label. The get-it
	/// button depends on _showUrl alone.
	/// </summary>
	public void 		setActions(bool _owned, bool _equipped, bool _canTakeoff = false, bool _showUrl = false)
	{
		bool showBuy = false;
		bool showEquip = false;
		bool showTakeoff = false;
        bool showEquipped = false;

		if (!_owned)
		{
            showBuy = true;
		}
		else if (!_equipped)
		{
			showEquip = true;
		}
		else if (_canTakeoff)
		{
			showTakeoff = true;
		}
        else
        {
            showEquipped = true;
        }

        m_btnBuy.gameObject.SetActive(showBuy);
        m_btnEquip.gameObject.SetActive(showEquip);
        m_btnTakeoff.gameObject.SetActive(showTakeoff);
        m_txtEquipped.SetActive(showEquipped);
        m_btnGetIt.gameObject.SetActive(_showUrl);
	}

    protected void repositionTable()
    {
        m_table.gameObject.SetActive(true);
        m_table.Reposition();
        // The first call leaves the panel where it is; every later call resets the panel's
        // position after the relayout.
        if (__firstTime)
        {
            __firstTime = false;
        }
        else
        {
            m_tableContainer.ResetPosition();
        }
    }
}
