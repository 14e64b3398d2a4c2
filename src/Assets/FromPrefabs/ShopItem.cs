/*
 * Fills one shop list entry from shop item data: the name, a 3D preview prefab with its texture,
 * the brand logo, and either a price or an owned/equipped label, plus new, ending and sale badges.
 * The owning list passes in a callback through setCallback, and a click hands the item's code back
 * to it. The list then calls setSelected and setEquipped with a code so that only the matching
 * entry reacts. setItem must run first, because those calls compare against the code it stores.
 */
using UnityEngine;
using ISShared;
using YRTools.Unity;
using System;
using MelleBex.Shared.Data;

public class ShopItem : MonoBehaviour
{
    public UILabel m_name;
    public GameObject m_selectedBackground;

    public GameObject m_itemMesh;
    public UITexture m_brandLogo;

    // BUTTON - PRICE
    public UILocalize m_txtOwned;
    public GameObject m_price;
    public UILabel m_priceLbl;
    public GameObject m_lblEnds;
    public GameObject m_lblNew;
    public YRLblSale m_lblSale;

    protected string __code;
    protected Action<string> __callback;

    public void setItem(ISShopItem _item, ISPermissionItem _unlockInfos = null, bool _equipped = false)
    {
        __code = _item.getCode();

        m_name.text = _item.getName();

        string __type = _item.getType();
        string __subType = _item.getSubType();

        string __3dPath = YRMaterialFactory.PathToShopPrefab(__type, __subType);
        
        GameObject __item = YRMaterialFactory.Instance.createGameObjectAndAdd(__3dPath, m_itemMesh, false);

        string __texture = _item.getTexture();
        
        // could be a package item, or not
        Texture __tex = null;
        // The "_package" texture variant is tried first, and the plain texture name is the
        // fallback when it is not found.
        __tex = YRMaterialFactory.Instance.getTexture("Shop/Textures", __texture + "_package");
        if (__tex == null)
        {
            __tex = YRMaterialFactory.Instance.getTexture("Shop/Textures", __texture);
        }

        ISUnityUtils.SetTextureOnMesh(__item, __tex);

        m_brandLogo.mainTexture = YRMaterialFactory.Instance.getTexture("Shop/brands", _item.getBrand());

        // A non-null unlock record means the item is still locked, so the price is shown in place
        // of the owned text.
        if (_unlockInfos != null)
        {
            // is locked, display cost
            m_priceLbl.text = _unlockInfos.getPrice().ToString();

            m_txtOwned.gameObject.SetActive(false);
            m_price.SetActive(true);
        }
        else
        {
            // is owned, message depends if equiped
            setEquipped(_equipped);
        }

        // Entries start unselected until the list selects one.
        setSelected(string.Empty);

        // Owned items have no unlock record, so they get special code 0 and show no badges.
        int __special = 0;
        if (_unlockInfos != null)
        {
            __special = _unlockInfos.getSpecial(GameConfig.Now());
        }
        updateSpecial(__special, _unlockInfos);
    }

    protected void updateSpecial(int _special, ISPermissionItem _unlockInfos = null)
    {
        bool __isNew = false;
        bool __isEnding = false;
        int __salePrice = 0;

        // Special codes combine badges: 1 is new, 2 is ending, 3 is sale, 4 is new plus sale and 5
        // is ending plus sale. Any other value clears all three badges.
        if (_special == 1 || _special == 4)
        {
            __isNew = true;
        }
        if (_special == 2 || _special == 5)
        {
            __isEnding = true;
        }
        // Codes 3 to 5 read from _unlockInfos, so it must be non-null for them; setItem only
        // produces a non-zero code when it is.
        if (_special == 4 || _special == 3 || _special == 5)
        {
            __salePrice = _unlockInfos.getSalePrice();
        }

        m_lblNew.SetActive(__isNew);
        m_lblEnds.SetActive(__isEnding);
        m_lblSale.setPrice(__salePrice);
    }

    protected void setEquipped(bool _equipped)
    {
        // message dependes of given information
        string __key = "shop_item_txt_owned";
        if (_equipped)
        {
            __key = "shop_item_txt_equipped";
        }

        m_txtOwned.key = __key;
        m_txtOwned.Localize();
        m_txtOwned.gameObject.SetActive(true);
        m_price.SetActive(false);
    }

    public void setEquipped(string _codeToSelect)
    {
        // Only entries already showing the owned label are refreshed, so locked entries keep their
        // price when another code is equipped.
        if (_codeToSelect == __code)
        {
            setEquipped(true);
        }
        else if (m_txtOwned.gameObject.activeSelf)
        {
            setEquipped(false);
        }
    }

    public void setCallback(Action<string> _select)
    {
        __callback = _select;
    }

    public void setSelected(string _codeToSelect)
    {
        bool __isSelected = _codeToSelect == __code;

        m_selectedBackground.SetActive(__isSelected);
    }

    public void OnClick()
    {
        __callback(__code);
    }

    private void FixedUpdate()
    {
        // Spins the preview by 1.5 degrees about Y on every physics step.
        m_itemMesh.transform.Rotate(0, 1.5f, 0);
    }
}
