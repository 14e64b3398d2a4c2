/*
 * Stores the permission catalogue as a two-level dictionary, item type to item code to
 * ISPermissionItem, built by loadDataFromXML and patched per item by overrideData. loadDataFromXML
 * must run before any lookup, since __items is created only there. Unknown types or codes give
 * fallback values: null, level 0, DateTime.MinValue, price -1 or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ISPermissionModel : ISPluginModelInterface
{
	protected Dictionary<string, Dictionary <string, ISPermissionItem> > __items;
	
	//--------------------------------------------------------------------------
	// INITIALIZATION
	//--------------------------------------------------------------------------	
	public ISPermissionModel ()
	{
		Debug.Log ("[ISPermissionModel] creation");
	}
	
	//--------------------------------------------------------------------------
	// LOAD CONFIGURATION
	//--------------------------------------------------------------------------	
	
	public override void loadDataFromXML (XmlNode _node)
	{
		Debug.Log ("[ISPermissionModel] loadDataFromXML");
		// Each call replaces the whole catalogue, dropping earlier overrides. Dictionary.Add
		// throws on a repeated type name, or on a repeated code within one type.
		__items = new Dictionary<string, Dictionary <string, ISPermissionItem>>();
		int size = _node.ChildNodes.Count;
		for (int i = 0; i < size; ++i) {
			XmlNode n = _node.ChildNodes [i];
			// Only item_type children are read, and within them only item children; anything else
			// is logged as a warning and skipped.
			if (n.Name == "item_type") {
				string nType = n.Attributes ["name"].Value;
				__items.Add (nType, new Dictionary<string, ISPermissionItem>());
				
				int itemSize = n.ChildNodes.Count;
				for (int x = 0; x < itemSize; x++)
				{
					XmlNode itemNode = n.ChildNodes [x];
					if (itemNode.Name == "item")
					{
						ISPermissionItem item = new ISPermissionItem();
						item.loadDataFromXML (itemNode);
						
						__items[nType].Add (item.getCode(), item);
						
					} else {
						Debug.LogWarning ("[ISPermissionModel] loadDataFromXML: unknown item node name=" + itemNode.Name);
					}
				}
			} else {
				Debug.LogWarning ("[ISPermissionModel] loadDataFromXML: unknown type node name=" + n.Name);
			}
		}
	}
	
	//--------------------------------------------------------------------------
	// OVERRIDE DATA
	//--------------------------------------------------------------------------	
	public override void overrideData(string _dataSet, Dictionary<string, string> _attributes)
	{
		// ISPermissionModel can handle overrides for its permission items only: 'itemType_itemCode'
		string[] codes = ISString.SplitFirst (_dataSet, '_');
		// codes[0] is used as the item type and codes[1] as the item code; a pair that matches no
		// item is only logged.
		ISPermissionItem item = findItem (codes[0], codes[1]);
		if (item != null)
		{
			item.overrideData (_attributes);
			Debug.Log ("[ISPermissionModel] Override Item = " + item);
		} else {
			Debug.LogWarning ("[ISPermissionModel] overrideData: can't find item: type=" + codes[0] + ", code=" + codes[1]);
		}
	}
	
	//--------------------------------------------------------------------------
	// ITEM ACCESS
	//--------------------------------------------------------------------------	
	
	public ISPermissionItem findItem(string _type, string _code)
	{		
		// A null, or an unknown, type or code returns null.
		if (_type == null || _code == null) return null;
		if (__items.ContainsKey(_type))
		{
			if (__items[_type].ContainsKey(_code))
			{
				return __items[_type][_code];
			}
		}
		return null;
	}
	
	public int getItemLevel(string _itemType, string _itemId)
	{
		ISPermissionItem item = findItem (_itemType, _itemId);
		if (item != null)
		{
			return item.getLevelId();
		}
		// Unknown items report level 0, while a loaded item with no level attribute reports -1.
		return 0;
	}
	
	public DateTime getItemDateOn(string _itemType, string _itemId)
	{
		ISPermissionItem item = findItem (_itemType, _itemId);
		if (item != null)
		{
			return item.getDateOn ();
		}
		return DateTime.MinValue;
	}
	
	public List<ISPermissionItem> getItemsFromType(string _itemType, List<string> _filterIds = null, List<string> _itemsToAvoid = null)
	{
		// _filterIds acts as a whitelist and _itemsToAvoid as a blacklist, both matched on the
		// item code, and null disables either one; e.g. filter [a, b] with avoid [b] keeps only a.
		// The order follows dictionary enumeration.
		List<ISPermissionItem> itemsFounds = new List<ISPermissionItem>();
		if (__items.ContainsKey(_itemType))
		{
			foreach (KeyValuePair<string, ISPermissionItem> pair in __items[_itemType])
			{
				bool isOk = true;
				string code = pair.Value.getCode();
				
				// Filter
				if (_filterIds != null)
				{
					if (!_filterIds.Contains(code))
					{
						isOk = false;
					}
				}
				
				// Avoid user owned items
				if (isOk && _itemsToAvoid != null)
				{
					if (_itemsToAvoid.Contains(code))
					{
						isOk = false;
					}
				}
				
				if (isOk)
				{
					itemsFounds.Add(pair.Value);
				}
			}
		}	
		return itemsFounds;
	}
		
	public int getItemPriceForPurchase(string _itemType, string _itemId)
	{
		ISPermissionItem item = findItem (_itemType, _itemId);
		if (item != null)
		{
			return item.getPriceForPurchase();
		}
		// -1 marks an unknown item; ISPermission.buyItem treats any price of 0 or below as not
		// found.
		return -1;
	}

}
