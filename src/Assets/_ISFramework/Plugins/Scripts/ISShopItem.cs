/*
 * A shop catalog entry read from an XML item node, whose fields can later be replaced by attribute
 * name. Its ordering sorts shop listings by descending sort index, then by brand, then by name.
 */
using System;
using System.Collections.Generic;
using System.Xml;

public class ISShopItem : IComparable<ISShopItem>
{
    // Data
    protected string __code;
    protected string __name;
    protected string __category;
    protected int __sortIndex;
    protected string __type;
    protected string __subType;
    protected string __texture;
    protected string __texturePackaging;
    protected string __brand;
    protected string __url;

    // Init
    public ISShopItem() {}

    // Follow definition into Shop Config Script: loadDataFromXML, overrideData, getCode, getCategory, getName, getType, getSubType, toString 
    public virtual void loadDataFromXML(XmlNode _node)
    {
        // Attributes
        __code = _node.Attributes["code"].Value;
        // Each attribute read through .Value must exist on the node, because a missing one yields
        // a null XmlAttribute. Only texture_packaging is optional.
        __name = _node.Attributes["name"].Value;
        __category = _node.Attributes["category"].Value;
        __sortIndex = int.Parse(_node.Attributes["sort_index"].Value);
        __type = _node.Attributes["type"].Value;
        __subType = _node.Attributes["sub_type"].Value;
        __texture = _node.Attributes["texture"].Value;
        // A missing texture_packaging falls back to the main texture, so the packaging texture is
        // never null after loading.
        XmlAttribute texturePackagingAttribute = _node.Attributes["texture_packaging"];
        __texturePackaging = (texturePackagingAttribute != null) ? texturePackagingAttribute.Value : null;
        if (__texturePackaging == null)
        {
            __texturePackaging = __texture;
        }
        __brand = _node.Attributes["brand"].Value;
        __url = _node.Attributes["url"].Value;
    }

    // Override data for shop setup specially (or give the opportunity to override default data from code/resources)
    public virtual void overrideData(Dictionary<string, string> _attributes)
    {
        // Only new_name, sort_index and url are recognized; other keys are ignored. sort_index
        // must parse as an int or int.Parse throws.
        foreach (KeyValuePair<string, string> kp in _attributes)
        {
            switch (kp.Key)
            {
			case "new_name":
                    __name = kp.Value;
                    break;
                case "sort_index":
                    __sortIndex = int.Parse(kp.Value);
                    break;
                case "url":
                    __url = kp.Value;
                    break;
            }
        }
    }

    // Sorting
    public int CompareTo(ISShopItem _bItem)
    {
        // Returning 1 makes any item greater than null, so nulls sort first.
        if (_bItem == null)
        {
            return 1;
        }
        int bSortIndex = _bItem.getSortIndex();
        if(__sortIndex == bSortIndex)
		{
			string bBrand = _bItem.getBrand();
            if(__brand == bBrand)
			{
				// Equal sort index and brand fall back to comparing names.
				return (__name.CompareTo(_bItem.getName()));
			}
			return (__brand.CompareTo(bBrand));
		}
        // Arguments are reversed, so the order is descending. Example: this item has index 5 and
        // the other has 3; 3.CompareTo(5) is -1, so this item comes first.
        return bSortIndex.CompareTo(__sortIndex);
    }

    // Getters
    public int getSortIndex()
    {
        return __sortIndex;
    }

    public string getCode()
    {
        return __code;
    }

    public string getCategory()
    {
        return __category;
    }

    public string getName()
    {
        return __name;
    }

    public override string ToString()
    {
        string toReturn = "Shop Item '" + __code + "': name=" + __name + ", category=" + __category + ", type=" + __type + ", sub-type=" + __subType + ", texture=" + __texture;
        return toReturn;
    }

    public string getType()
    {
        return __type;
    }

    public string getSubType()
    {
        return __subType;
    }

    public string getTexture()
    {
        return __texture;
    }

    public string getBrand()
    {
        return __brand;
    }

    public string getURL()
    {
        return __url;
    }

    // Kind of item, overridden by the specialized items (1 quiver, 2 bundle, 3 magazine, 4 movie)
    public virtual int getItemType()
    {
        return 0;
    }

    /// <summary>
    /// Returns the brand unless a subclass overrides it.
    /// </summary>
    public virtual string getSecondaryCompareCode()
    {
        return __brand;
    }
}
