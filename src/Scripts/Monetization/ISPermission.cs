/*
 * Fronts the permission plugin: catalogue lookups go to the ISPermissionModel in __model, while
 * ownership, access status, level and the YRC balance go to the ISPermissionUser in __user, both
 * reached through as-casts in getModel and getUser. Buying runs buyItem, then buy or buyMulti,
 * which checks the balance with canBuy, deducts it in makePurchase and reports to
 * AnalyticsManager, then grants the item with addItemToUser. Purchase outcomes come back as
 * PURCHASE_* codes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ISPermission : ISPluginInterface
{
	/// <summary>
	/// Purchase status codes from buy, buyMulti and buyItem; success is 0 and refusals are
	/// negative.
	/// </summary>
	public const int PURCHASE_SUCCESS 				= 0;
	public const int PURCHASE_ERROR_ITEM_NOT_FOUND 	= -1;
	public const int PURCHASE_ERROR_NOT_ENOUGH_CASH	= -2;
	public const int PURCHASE_ERROR_ITEM_ALREADY_OWNED	= -3;
	public const int PURCHASE_ERROR_OTHER			= -4;
	
	/// <summary>
	/// Access codes; userCanAccessItem counts only ACCESS_GRANTED as access, so every negative code
	/// means denied.
	/// </summary>
	public const int ACCESS_GRANTED				= 0;
	public const int ACCESS_DENIED_NOTFOUND		= -1;
	public const int ACCESS_DENIED_LEVEL		= -2;
	public const int ACCESS_DENIED_DATE			= -3;
	
	public static int CONFIG_USER_YRC_DEFAULT = 500;
	public static string CONFIG_USER_YRC_DEFAULT_TRANSACTION = "init";

	public const string PLUGIN_NAME = "permission";
	public const string PLUGIN_SHORT_NAME = "pm";
	
	//--------------------------------------------------------------------------
	// INITIALIZATION
	//--------------------------------------------------------------------------	
	public ISPermission ()
	{
		Debug.Log ("[ISPermission] creation");		
	}	
	
	//--------------------------------------------------------------------------
	// ACCESSORS
	//--------------------------------------------------------------------------	
	protected ISPermissionModel getModel()
	{
		return __model as ISPermissionModel;
	}
	protected ISPermissionUser getUser()
	{
		return __user as ISPermissionUser;		
	}
	
	public override string getName()
	{
		return PLUGIN_NAME;
	}
	
	public override string getShortName()
	{
		return PLUGIN_SHORT_NAME;
	}
	
	protected override void createModel()
	{
		__model = new ISPermissionModel();		
	}
		
	protected override void createUser()
	{
		__user = new ISPermissionUser(this);
	}
	
	/// <summary>
	/// Takes the model's items after its whitelist and avoid list are applied, keeps only those the
	/// user can access when _onlyWithAccess is set, then optionally sorts them ascending by level
	/// id. List.Sort is not stable, so items sharing a level may come out in any order.
	/// </summary>
	public List<ISPermissionItem> getItemsFromType(string _itemType, List<string> _filterIds = null, List<string> _itemsToAvoid = null, bool _orderByLevel = false, bool _onlyWithAccess = true)
	{
		List<ISPermissionItem> items = new List<ISPermissionItem>();
		List<ISPermissionItem> itemsFromModel = getModel ().getItemsFromType (_itemType, _filterIds, _itemsToAvoid);
		for (int i = 0; i < itemsFromModel.Count; i++)
		{
			bool isOk = true;
			if (_onlyWithAccess)
			{
				isOk = userCanAccessItem(itemsFromModel[i]);
			}
			if (isOk)
			{
				items.Add (itemsFromModel[i]);
			}
		}
		if (_orderByLevel)
		{
			items.Sort (delegate(ISPermissionItem a, ISPermissionItem b) {
				return a.getLevelId().CompareTo(b.getLevelId());
			});
		}
		return items;
	}
	
	public int userCanAccessItemStatus(string _itemType, string _itemId)
	{
		// An unknown type or id passes a null item on to the user's canAccessItemStatus.
		ISPermissionItem item = getModel().findItem (_itemType, _itemId);
		return getUser ().canAccessItemStatus (item);
	}
	
	public bool userCanAccessItem(string _itemType, string _itemId)
	{		
		int status = userCanAccessItemStatus (_itemType, _itemId);
		return (status == ACCESS_GRANTED);
	}
	
	public bool userCanAccessItem(ISPermissionItem _item)
	{
		int status = getUser ().canAccessItemStatus (_item);
		return (status == ACCESS_GRANTED);
	}
	
	public int getItemLevel(string _itemType, string _itemId)
	{
		return getModel().getItemLevel (_itemType, _itemId);
	}
	
	public DateTime getItemDateOn(string _itemType, string _itemId)
	{
		return getModel().getItemDateOn (_itemType, _itemId);
	}
	
	public bool isUserOwnsItem(string _itemType, string _itemId)
	{
		return getUser().ownItem(_itemType, _itemId);
	}
	
	public int getItemPriceForPurchase(string _itemType, string _itemId)
	{
		return getModel().getItemPriceForPurchase(_itemType, _itemId);
	}
	
	/// <summary>
	/// True if any accessible item of the type, limited by _filter, shows a special badge at _now;
	/// with _onlyNotOwned the user's owned codes become the avoid list, so owned items can't make
	/// it true.
	/// </summary>
	public bool isSpecialOnItems(DateTime _now, string _itemType, List<string> _filter = null, bool _onlyNotOwned = false)
	{
		// Let's build a list of items to avoid (=user owned items) to focus on "available" items
		List<string> avoid = null;
		if (_onlyNotOwned)
		{
			avoid = getUser().getItems(_itemType);
		}
		List<ISPermissionItem> items = getItemsFromType(_itemType, _filter, avoid);
		for (int i = 0 ; i < items.Count ; i++)
		{
			if (items[i].getSpecial(_now) != ISPermissionItem.SPECIAL_TYPE_NONE)
			{
				return true;
			}
		}
		return false;
	}
	
	public ISPermissionItem findItem(string _itemType, string _itemCode)
	{
		return getModel ().findItem (_itemType, _itemCode);
	}	
	//--------------------------------------------------------------------------
	// YRC VIRTUAL CURRENCY
	//--------------------------------------------------------------------------
	
	public int getUserYRC()
	{
		return getUser().getYRC();
	}
	
	public void addYRCToUser(int _amount, string _productId)
	{
		getUser().addYRC(_amount, _productId);
	}
	
	//--------------------------------------------------------------------------
	// PURCHASE
	//--------------------------------------------------------------------------	
	
	public bool canBuy(int _price)
	{
		// Zero or negative prices are always refused; otherwise the balance must cover the price,
		// e.g. a price of 300 passes with 500 YRC and 600 fails.
		if (_price <= 0) return false;
		
		int currentCash = getUserYRC();
		return (_price <= currentCash);
	}

	public int buyMulti(List<int> _prices, List<string> _types, List<string> _objects)
	{
		int status = PURCHASE_SUCCESS;
		int price = 0;
		// The basket total is checked once, e.g. 200 + 150 = 350 against the balance, so either
		// every entry is charged, each separately and paired by index, or none is.
		for (int i = 0; i < _prices.Count; i++) 
		{
			price += _prices [i];
		}
			
		bool canBuy = this.canBuy (price);
		if (canBuy)
		{
			for (int i = 0; i < _prices.Count; i++)
			{
				makePurchase (_prices [i], _types[i], _objects[i]);
			}
			
		} else {
			// A refusal is reported against the first entry only.
			AnalyticsManager.Instance.YRCPurchaseError (_objects[0], _prices [0], AnalyticsManager.PURCHASE_ERROR_NOTENOUGHYRC);
			status = PURCHASE_ERROR_NOT_ENOUGH_CASH;			
		}
		return status;
	}
	
	public int buy(int _price, string _transactionType, string _transactionObject)
	{
		int status = PURCHASE_SUCCESS;

		bool canBuy = this.canBuy (_price);
		if (canBuy)
		{
			makePurchase (_price, _transactionType, _transactionObject);
		}
		else {
			AnalyticsManager.Instance.YRCPurchaseError (_transactionObject, _price, AnalyticsManager.PURCHASE_ERROR_NOTENOUGHYRC);
			status = PURCHASE_ERROR_NOT_ENOUGH_CASH;			
		}	
		
		return status;
	}

	protected void makePurchase(int _price, string _transactionType, string _transactionObject)
	{
		// makePurchase does no balance check of its own, so callers must pass canBuy first.
		getUser().subYRC(2, _price, _transactionType, _transactionObject);
		AnalyticsManager.Instance.YRCPurchaseSuccess (_transactionObject, _price);
	}
	
	/// <summary>
	/// Owned items give ITEM_ALREADY_OWNED; a purchase price of 0 or below, including the -1
	/// returned for an unknown item, gives ITEM_NOT_FOUND; otherwise the sale-aware price is
	/// charged and the item is granted only on PURCHASE_SUCCESS. With _skipBuy the charge is
	/// skipped and the item is granted for free.
	/// </summary>
	public int buyItem(string _itemType, string _itemId, bool _skipBuy = false)
	{
		int status = PURCHASE_SUCCESS;
		
		bool own = isUserOwnsItem(_itemType, _itemId);
		if (!own)
		{
			int price = getItemPriceForPurchase(_itemType, _itemId);
			if (price > 0)
			{
				if (!_skipBuy)
				{
					status = buy(price, _itemType, _itemId);
				}
				if (status == PURCHASE_SUCCESS)
				{
					addItemToUser(_itemType, _itemId);
				}				
			} else {
				status = PURCHASE_ERROR_ITEM_NOT_FOUND;
			}
		} else {
			status = PURCHASE_ERROR_ITEM_ALREADY_OWNED;
		}
		
		return status;
	}
	//--------------------------------------------------------------------------
	// PURCHASE SUCCESSFULL
	//--------------------------------------------------------------------------	
	
	public void addItemToUser(string _itemType, string _itemId)
	{
		getUser().addItem (_itemType, _itemId, true);
	}
	
	
	//--------------------------------------------------------------------------
	// UPGRADE
	//--------------------------------------------------------------------------	
	
	public void setUserLevel(int _levelId)
	{
		getUser().setLevel (_levelId);
	}	
}
