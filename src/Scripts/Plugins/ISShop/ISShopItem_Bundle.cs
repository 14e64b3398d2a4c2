/*
 * A shop item that bundles three products. Their codes come from the product_1 to product_3
 * attributes or from overrides, while the matching quiver objects are attached separately through
 * setProductAt. Index lookups outside 0 to 2 return an empty string or null rather than throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ISShopItem_Bundle : ISShopItem
{
    public static int NB_PRODUCTS = 3;

    protected string[] __products = new string[ISShopItem_Bundle.NB_PRODUCTS];
    /// <summary>
    /// Both arrays are sized from NB_PRODUCTS when the object is built.
    /// </summary>
    protected ISShopItem_Quiver[] __realProducts = new ISShopItem_Quiver[NB_PRODUCTS];

	// Constructor
    //-----------------------------------------------------------
    public ISShopItem_Bundle()
        : base()
    {
        
    }
	
	// Getter
    //-----------------------------------------------------------
    public override int getItemType()
    {
        return 2;
    }

    // Data
    //-----------------------------------------------------------
    public override void loadDataFromXML(XmlNode _node)
    {
        base.loadDataFromXML(_node);
		
		for(int i=0; i<ISShopItem_Bundle.NB_PRODUCTS; ++i)
		{
            // Each of the three product attributes is required; a missing one makes Value throw.
            __products[i] = _node.Attributes["product_" + (i+1)].Value;
		}
    }
    //-----------------------------------------------------------
    public override void overrideData(Dictionary<string, string> _attributes)
    {
        base.overrideData(_attributes);
        foreach (KeyValuePair<string, string> pair in _attributes)
        {
            for (int i = 0; i < NB_PRODUCTS; ++i)
            {
                string fieldName = "product_" + (i + 1);
                // Only the keys product_1 to product_3 replace a code here; other keys are handled
                // only by the base call.
                if (pair.Key == fieldName)
                {
                    __products[i] = pair.Value;
                }
            }
        }
    }

	// Product
    //-----------------------------------------------------------
	public string getProductCodeAt(int _index)
	{
		if(_index<0) { return string.Empty; }
		if(_index >= ISShopItem_Bundle.NB_PRODUCTS) { return string.Empty; }
		return __products[_index];
	}
    //-----------------------------------------------------------
    public ISShopItem_Quiver getProductAt(int _index)
    {
        if (_index < 0) { return null; }
        if (_index >= ISShopItem_Bundle.NB_PRODUCTS) { return null; }
        return __realProducts[_index];
    }
    //-----------------------------------------------------------
    public void setProductAt(ISShopItem_Quiver _item, int _index)
    {
        // Out-of-range indexes are ignored without any error.
        if (_index >= 0 && _index < NB_PRODUCTS)
        {
            __realProducts[_index] = _item;
        }
    }
    //-----------------------------------------------------------
    public int getNbProducts()
    {
        // Counts attached products, not codes, so the result is 3 only after setProductAt has
        // filled every slot.
        int i = 0;
        for (int p = 0; p < NB_PRODUCTS; ++p )
        {
            if (__realProducts[p] != null)
            {
                ++i;
            }
        }
        return i;
    }
}
