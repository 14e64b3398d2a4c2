/*
 * Holds the shop catalog: brands and items parsed from one XML node into dictionaries keyed by
 * code, with lookups by code or category and later per-entry overrides. loadDataFromXML must run
 * before any lookup, because both dictionaries are null until it creates them. Each call to
 * loadDataFromXML rebuilds them from scratch.
 */
using System;
using System.Collections.Generic;
using System.Xml;

[System.Serializable]
public class ISShopModel : ISPluginModelInterface
{
    protected Dictionary<string, ISShopBrand> __brands = null;
    protected Dictionary<string, ISShopItem> __items = null;

    // Constructor
    public ISShopModel()
        : base()
    {		
		UnityEngine.Debug.Log("[ISShopModel] creation");
	}
	
    // Public methods (inherited)
    public override void loadDataFromXML(XmlNode _node) 
    {
        UnityEngine.Debug.Log("[ISShopModel] loadDataFromXML");
        // Fresh dictionaries each time, so reloading drops earlier entries and any overrides
        // applied to them.
        __brands = new Dictionary<string, ISShopBrand>();
        __items = new Dictionary<string, ISShopItem>();
        for (int i = 0; i < _node.ChildNodes.Count; i++)
        {
            XmlNode nodeBrands = _node.ChildNodes[i];
            if (nodeBrands.Name == "brands")
            {
                for (int j = 0; j < nodeBrands.ChildNodes.Count; j++)
                { 
                    XmlNode nodeBrand = nodeBrands.ChildNodes[j];
                    if (nodeBrand.Name == "brand")
                    {
                        ISShopBrand brand = new ISShopBrand();
                        brand.loadDataFromXML(nodeBrand);
                        // Dictionary.Add throws on a duplicate brand code, which stops the load
                        // partway through.
                        __brands.Add(brand.getCode(), brand);
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning("[ISShopModel] loadDataFromXML: unknown brand node name=" + nodeBrand.Name);
                    }
                }
            }
            else if (nodeBrands.Name == "items")
            {
                for (int j = 0; j < nodeBrands.ChildNodes.Count; j++)
                {
                    XmlNode nodeItem = nodeBrands.ChildNodes[j];
                    if (nodeItem.Name == "item")
                    {
                        // Every item is created as a plain ISShopItem. A duplicate item code
                        // throws from Add, just like a duplicate brand code.
                        ISShopItem item = new ISShopItem();
                        item.loadDataFromXML(nodeItem);
                        __items.Add(item.getCode(), item);
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning("[ISShopModel] loadDataFromXML: unknown item node name=" + nodeItem.Name);
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogWarning("[ISShopModel] loadDataFromXML: unknown child node name=" + nodeBrands.Name);
            }
        }
    }

    public override void overrideData(string _dataSet, Dictionary<string, string> _attributes)
    {
        // The first element picks the kind of entry ("item" or "brand") and the second is its
        // code. For example, a data set of item_X targets the item with code X.
        string[] dataSets = ISString.SplitFirst(_dataSet, '_');
        if (dataSets[0] == "item")
        {
            string code = dataSets[1];
            ISShopItem item = getShopItem(code);
            // Unknown codes and unknown kinds are ignored silently.
            if (item != null)
            {
                item.overrideData(_attributes);
                UnityEngine.Debug.Log("[ISShopModel] Override Item = " + item.ToString());
            }
        }
        else if (dataSets[0] == "brand")
        {
            string code = dataSets[1];
            ISShopBrand brand = getBrand(code);
            if (brand != null)
            {
                brand.overrideData(_attributes);
                UnityEngine.Debug.Log("[ISShopModel] Override Brand = " + brand.ToString());
            }
        }
    }

    // Brands
    public ISShopBrand getBrand(string _code)
    {
        if (__brands.ContainsKey(_code))
        {
            return __brands[_code];
        }
        return null;
    }

    // Items
    public List<ISShopItem> getItemsFromCategory(string _category, bool _sort = false)
    {
        // Linear scan over every item, returned in dictionary order unless _sort asks for the
        // ISShopItem ordering.
        List<ISShopItem> toReturn = new List<ISShopItem>();
        foreach (KeyValuePair<string, ISShopItem> item in __items)
        {
            if (item.Value.getCategory() == _category)
            {
                toReturn.Add(item.Value);
            }
        }
        if (_sort)
        {
            toReturn.Sort((ISShopItem x, ISShopItem y) => x.CompareTo(y));
        }
        return toReturn;
    }

    public List<string> getItemsCodeFromCategory(string _category)
    {
        // Same filter as getItemsFromCategory but returns the dictionary keys, always unsorted.
        List<string> toReturn = new List<string>();
        foreach (KeyValuePair<string, ISShopItem> item in __items)
        {
            if (item.Value.getCategory() == _category)
            {
                toReturn.Add(item.Key);
            }
        }
        return toReturn;
    }

    public ISShopItem getShopItem(string _itemId)
    {
        // Returns null for an unknown id instead of throwing.
        if (__items.ContainsKey(_itemId))
        {
            return __items[_itemId];
        }
        return null;
    }
}
