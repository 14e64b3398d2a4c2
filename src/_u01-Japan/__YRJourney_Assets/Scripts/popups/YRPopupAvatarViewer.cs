/*
 * Shows a rider's customization beside a vertical list of shop rows built from a prefab, one row
 * per item. Each row's buy click goes back to the controller. The scripts of the created rows are
 * tracked in a list. emptyItems clears both that list and the layout, so it should run before
 * updateList refills the list, since updateList only appends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRPopupAvatarViewerView : YRPopupViewInterface
{
	public Text m_subTitle;
    public YRRiderView m_riderViewLeft;
    public ISUIVerticalLayout m_itemList;

    protected YRPopupAvatarViewerController __ctrl = null;
    /// <summary>
    /// Row scripts created by addItem. Only emptyItems clears this list. A row whose prefab has no
    /// YRShopListItem is still shown but is not tracked here.
    /// </summary>
    protected List<YRShopListItem> __items;

    public YRPopupAvatarViewerView()
    {
        __items = new List<YRShopListItem>();
    }


    public override void onClose()
    {
        __ctrl.onClose();
    }

    public override void init(YRCanvasControllerInterface _ctrl)
    {
        __ctrl = _ctrl as YRPopupAvatarViewerController;
     }


    public void setSubTitle(string _title)
    {
        m_subTitle.text = _title;
    }
    public void setCustomization(YRRiderConfiguration _custo)
    {
        // A null configuration leaves the rider view as it was.
        if (_custo != null)
            m_riderViewLeft.updateCustomization(_custo);
    }
    public void emptyItems()
    {
        __items.Clear();
        m_itemList.emptyLayout(true);
    }
    /// <summary>
    /// Entries are paired by index, so _unlockInfos must hold at least as many entries as _items.
    /// Rows are appended after any already in the list.
    /// </summary>
    public void updateList(List<ISShopItem> _items, List<ISPermissionItem> _unlockInfos)
    {
        for (int i = 0; i < _items.Count; i++)
            addItem(_items[i], _unlockInfos[i]);
    }
    protected void addItem(ISShopItem _item, ISPermissionItem _unlockInfos = null)
    {
        // Only quiver items get a row; any other item is logged and skipped.
        if (_item.isQuiverItem())
        {
            GameObject newItem = YRMaterialFactory.Instance.createGameObject("Prefabs/shop_list_item", false);
            if (newItem != null)
            {
                YRShopListItem itemScript = newItem.GetComponent<YRShopListItem>();
                if (itemScript != null)
                {
                    // The row's buy callback is wired before setItem fills its content.
                    itemScript.initBuyOnly(onBuy);
                    __items.Add(itemScript);
                    itemScript.setItem(_item, _unlockInfos);
                }
                RectTransform newItemRT = newItem.GetComponent<RectTransform>();
                if (newItemRT != null)
                {
                    m_itemList.addItem(newItemRT, true);
                }

            }
            else
            {
                Debug.LogError("Problem getting Shop Item script of instantiated prefab");
            }

        }
        else
            Debug.LogError("Item is not a quiver item!");
    }
    public void onBuy(string _item)
    {
        __ctrl.onBuy(_item);
    }
}
