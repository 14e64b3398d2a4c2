/*
 * Shared base for shop list rows. It fills the name, price and promotion labels from a shop item
 * and its unlock data, and decides which of the buy, equip, equipped and take-off buttons to show.
 * A row is wired either to a shop view through initView, which routes selection, buying, equipping
 * and taking off to that view, or to a single callback through initBuyOnly. Subclasses override
 * setItem, call this version first, then add their own visuals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRShopListItemAbstract : MonoBehaviour
{
	#region --- Members ---

    // general
	public Text m_name;
	public GameObject m_bgSelected;
	public GameObject m_bgNormal;
	public Text m_lblPrice;
	public GameObject m_lblEnds;
	public GameObject m_lblNew;
    public YRLblSale m_lblSale;
	public Button m_btnBuy;
    public Button m_btnEquipped;
	public Button m_btnEquip;
	public Button m_btnTakeOff;
	public GameObject m_isReward;

    /// <summary>
    /// Null when the row is used outside a shop view; the equip-related buttons then stay hidden
    /// unless forced.
    /// </summary>
    protected YRShopView __view;
	protected string __code;
    protected bool __canTakeoff = false;
    protected bool __canEquip = false;
    protected bool __canBuy = false;
	protected bool __isReward = false;

    /// <summary>
    /// When set, onBuy calls this directly and skips the select-then-buy flow.
    /// </summary>
    protected System.Action<string> __buyCallback = null;

	#endregion // Members.
	
	#region --- Public ---

    // -----------------------------------------------
    // initView
    // -----------------------------------------------
    public void initView(YRShopView _view)
    {
        __view = _view;
    }

    // -----------------------------------------------
    // initBuyOnly
    // -----------------------------------------------
    public void initBuyOnly(System.Action<string> _callback)
    {
        __buyCallback = _callback;
    }

    // -----------------------------------------------
    // setItem
    // -----------------------------------------------
    public virtual void setItem(ISShopItem _item, ISPermissionItem _unlockInfos = null, bool _equipped = false)
	{
		// item infos
		__code = _item.getCode();

		// general infos
		if (m_name != null)
        {
            m_name.text = _item.getName();
        }

        // reset big image or layer
		setSelected(string.Empty);

        // reset price
        int price = 0;
        // The row becomes buyable only when unlock data gives a positive price; a zero price or
        // missing unlock data leaves the flag as it was.
        if (_unlockInfos != null)
        {
            price = _unlockInfos.getPrice();
            if (price > 0)
            {
                __canBuy = true;
            }
        }

        // special
        int special = 0;
        if (_unlockInfos != null)
        {
            // The special code is computed for the current game time, so the same item can show
            // different labels at different moments.
            special = _unlockInfos.getSpecial(GameConfig.Now());
        }
        updateSpecial(special, _unlockInfos);

        // reward
        if(m_isReward != null)
        {
	        if (_unlockInfos != null)
	        {
	            __isReward = _unlockInfos.isReward();
	        }
	        m_isReward.SetActive(__isReward);
	    }

        // reset actions
        __canTakeoff = false;
        // Equip-related flags are cleared here; subclasses that allow equipping set them after
        // this call returns.
        __canEquip = false;
        updateAction(_equipped, price);
	}

    // -----------------------------------------------
    // updateSpecial
    // -----------------------------------------------
    protected void updateSpecial(int _special, ISPermissionItem _unlockInfos = null)
    {
        bool isNew = false;
        bool isLimited = false;
        int salePrice = 0;

        // Special codes are 1 new, 2 limited, 3 sale, 4 new and sale, 5 limited and sale; any
        // other value shows no label and a sale price of 0. Codes 3 to 5 read the sale price, so
        // they need non-null unlock data.
        if(_special == 1 || _special == 4)
        {
            isNew = true;
        }
        if(_special == 2 || _special == 5)
        {
            isLimited = true;
        }
        if(_special == 4 || _special == 3 || _special == 5)
        {
            salePrice = _unlockInfos.getSalePrice();
        }

        // apply
        if(m_lblNew != null)
        {
            m_lblNew.SetActive(isNew);
        }
        if(m_lblEnds != null)
        {
            m_lblEnds.SetActive(isLimited);
        }
        if(m_lblSale != null)
        {
            m_lblSale.setPrice(salePrice);
        }
    }

    // -----------------------------------------------
    // updateAction
    // -----------------------------------------------
    protected void updateAction(bool _isEquipped = false, int _price = 0, bool _forceShowBtn = false)
    {
		// buy button
        if(m_btnBuy != null)
        {
            // Rewards are never offered for purchase, even when they carry a price.
            m_btnBuy.gameObject.SetActive(__canBuy && !__isReward);
        }
        
        // reset price if needed
        if (__canBuy && _price > 0 && m_lblPrice != null)
        {
            m_lblPrice.text = _price.ToString();
        }

        // show or hide buttons
        bool showBtns = __view != null;
        if (!showBtns)
        {
            if (_forceShowBtn)
            {
                showBtns = true;
            }
        }

        // default
        if (__canEquip)
        {
            // With equipping allowed, at most one of the three buttons shows. Equip shows for an
            // item that is neither buyable nor equipped, Equipped for an equipped item that cannot
            // be taken off, and Take Off for an equipped item that can. For example, equipped with
            // __canTakeoff true shows only Take Off.
            if (m_btnEquip != null)
            {
                m_btnEquip.gameObject.SetActive(__canBuy || _isEquipped ? false : showBtns);
            }
            if (m_btnEquipped != null)
            {
                m_btnEquipped.gameObject.SetActive(!_isEquipped || __canTakeoff ? false : showBtns);
            }
            if (m_btnTakeOff != null)
            {
                m_btnTakeOff.gameObject.SetActive(!_isEquipped || !__canTakeoff ? false : showBtns);
            }
        }
        else
        {
            if (m_btnEquip != null)
            {
                m_btnEquip.gameObject.SetActive(false);
            }
            if (m_btnEquipped != null)
            {
                m_btnEquipped.gameObject.SetActive(false);
            }
            if (m_btnTakeOff != null)
            {
                m_btnTakeOff.gameObject.SetActive(false);
            }
        }
    }

    // -----------------------------------------------
    // setEquipped
    // -----------------------------------------------
    public bool setEquipped(List<string> _items)
    {
        // Matches this row's code against the list of equipped item codes.
        bool isEquipped = _items.Contains(__code);

        return setEquipped(isEquipped);
    }

    // -----------------------------------------------
    public bool setEquipped(bool _equipped, bool _forceShowBtn = false)
    {
        // An equipped item is owned, so it is no longer offered for sale. The price of 0 passed
        // below leaves the price label untouched.
        if (_equipped)
        {
            __canBuy = false;
        }
        updateAction(_equipped, 0, _forceShowBtn);

        return _equipped;
    }

    // -----------------------------------------------
    // getCode
    // -----------------------------------------------
    public string getCode()
	{
		return __code;
	}

    // -----------------------------------------------
    // setSelected
    // -----------------------------------------------
    public void setSelected(string _codeToSelect)
	{
		// Only the row whose code matches shows the selected background. setItem passes
		// string.Empty, which leaves the row unselected unless its own code is empty.
		bool selected = _codeToSelect == __code;

        // display the good layer
        if (m_bgSelected != null)
        {
            m_bgSelected.SetActive(selected);

        }
        if (m_bgNormal != null)
        {
            m_bgNormal.SetActive(!selected);
        }
	}

    // -----------------------------------------------
    // onSelected
    // -----------------------------------------------
    public void onSelected()
    {
        if (__view != null)
        {
            __view.onItemSelected(__code);
        }
    }

    // -----------------------------------------------
    // onBuy
    // -----------------------------------------------
    public void onBuy()
    {
        // A buy-only callback takes precedence. Otherwise buying needs two taps: the first selects
        // the row through the view, and the second, with the row already selected, asks the view
        // to buy. The view path is skipped entirely when m_bgSelected is null.
        if (__buyCallback != null)
        {
            __buyCallback(__code);
        }
        else if (m_bgSelected != null)
        {
            // if not selected, then open the detail
            if (!m_bgSelected.activeSelf)
            {
                onSelected();
            }
            // else do buy only if previously selected
            else
            {
                if (__view != null)
                {
                    bool done = __view.onBuy();

                    // if buy do update
                    if (done)
                    {
                        // A successful buy clears the buy flag and redraws the buttons as
                        // equipped.
                        __canBuy = false;
                        updateAction(true);
                    }
                }
            }
        }
    }

    // -----------------------------------------------
    // onEquip
    // -----------------------------------------------
    public void onEquip()
	{
        // select if not selected
        if (m_bgSelected != null && !m_bgSelected.activeSelf)
        {
            // Selecting first hands this row's code to the view before onEquip, which takes no
            // item argument.
            onSelected();
        }

        if (__view != null)
        {
            __view.onEquip();
        }
    }

    // -----------------------------------------------
    // onTakeoff
    // -----------------------------------------------
    public void onTakeoff()
    {
        // select if not selected
        if (m_bgSelected != null && !m_bgSelected.activeSelf)
        {
            // Same selection step as in onEquip, done before the view takes the item off.
            onSelected();
        }

        if (__view != null)
        {
            __view.onTakeoff();
        }
    }

    #endregion // Public.
}
