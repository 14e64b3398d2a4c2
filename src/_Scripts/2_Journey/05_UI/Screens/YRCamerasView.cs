using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class YRCamerasView : YRScreenViewInterface
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    // Inspector
    public ISUIVerticalLayout m_ItemList;
    public YRImgTileWidget m_ItemImage;
    public GameObject m_StatusLocked;
    public Text m_itemPrice;

    // References
    protected YRCamerasController __ctrl = null;

    protected List<YRTrickListItem> __items = null;

    public YRCamerasView() : base()
    {
        __items = new List<YRTrickListItem>();
    }

    //----------------------------------------------------------
    // YRIScreenView IMPLEMENTATION
    //----------------------------------------------------------
    /// <summary>
    /// Initialize internal structure
    /// and provide controller reference
    /// </summary>
    /// <param name="_ctrl">Screen controller.</param>
    public override void init(YRCanvasControllerInterface _ctrl)
    {
        __ctrl = _ctrl as YRCamerasController;
    }

    #region LIST
    /// <summary>
    /// Empty the list
    /// </summary>
    protected void emptyList()
    {
        m_ItemList.emptyLayout(true);
        __items.Clear();
    }
    public void initList(List<ISSurfEngineCamera> _items, List<bool> _status)
    {
        // Empty previous list
        emptyList();

        // Add new elements
        int nbElements = _items.Count;
        for (int i = 0; i < nbElements; i++)
        {
            GameObject prefab = YRMaterialFactory.Instance.createGameObject("Prefabs/trick_list_item", false);
            if (prefab != null)
            {
                // Initialize item button
                YRTrickListItem elem = prefab.GetComponent<YRTrickListItem>();
                if (elem != null)
                {
                    string trickName = Localization.Localize("common_camera_pck_" + _items[i].getCode());
                    __items.Add(elem);
                    elem.setItem(_items[i].getCode(), trickName, _status[i]);
                    elem.setCallback(onItemSelected);
                }

                // Add item to the list
                RectTransform itemRect = prefab.GetComponent<RectTransform>();
                if (itemRect != null)
                {
                    m_ItemList.addItem(itemRect, true);
                }
            }
        }
    }

    /// <summary>
    /// Update item selection status
    /// </summary>
    /// <param name="_trick">Code of the game.</param>
    public void selectInList(string _trick)
    {
        int nb = __items.Count;
        for (int i = 0; i < nb; i++)
        {
            __items[i].setSelected(_trick);
        }
    } 
    #endregion

    /// <summary>
    /// Set common trick information for specified game.
    /// </summary>
    /// <param name="_image">Item image data.</param>
    /// <param name="_path">Item image path in resources.</param>
    public void setItemInfos(ISImgTilesItem _image, string _path)
    {
        // Update image
        m_ItemImage.setImage(_image, _path); 
    }

    /// <summary>
    /// Update status item (locked / unlocked)
    /// </summary>
    /// <param name="_isUnlocked">True to show status unlocked, false to show status locked and display the price.</param>
    /// <param name="_price">Is the item is locked, the price is displayed.</param>
    public void setItemUnlock(bool _isUnlocked, int _price)
    {
        m_StatusLocked.SetActive(!_isUnlocked);

        if(!_isUnlocked)
        {
            m_itemPrice.text = _price.ToString();
        }
    }

    //----------------------------------------------------------
    // UI CALLBACKS
    //----------------------------------------------------------
    public void onItemSelected(string _code)
    {
        __ctrl.onItemSelected(_code);
    }

    public void onBuy()
    {
        __ctrl.onBuy();
    }
}
