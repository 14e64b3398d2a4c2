/*
 * A shop item for a magazine with a brand, a country and separate iOS and Android links, loaded
 * from XML and partly replaceable through overrides.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ISShopItem_Magazine : ISShopItem
{
    protected string __brand;
    protected string __country;
    protected string __urlIOS;
    protected string __urlAndroid;

	// Constructor
    //-----------------------------------------------------------
    public ISShopItem_Magazine()
        : base()
    {
        
    }
	
	// Getter
    //-----------------------------------------------------------
    public override int getItemType()
    {
        return 3;
    }

    // Data
    //-----------------------------------------------------------
    public override void loadDataFromXML(XmlNode _node)
    {
        // The base class reads the shared item attributes first.
        base.loadDataFromXML(_node);

        __brand = _node.Attributes["brand"].Value;
        // The country is stored in lower case, e.g. "FR" becomes "fr". Brand, country and both
        // links are required attributes.
        __country = _node.Attributes["country"].Value.ToLower();
        __urlIOS = _node.Attributes["link_ios"].Value;
        __urlAndroid = _node.Attributes["link_android"].Value;
    }
    //-----------------------------------------------------------
    public override void overrideData(Dictionary<string, string> _attributes)
    {
        base.overrideData(_attributes);
		
		foreach (KeyValuePair<string, string> pair in _attributes)
		{
		    // Overrides use the keys url_ios and url_android, not the XML names link_ios and
		    // link_android; brand and country cannot be overridden here.
		    switch (pair.Key)
		    {
                case "url_ios":
                    __urlIOS = pair.Value;
                    break;
                case "url_android":
                    __urlAndroid = pair.Value;
                    break;
		    }
		}
    }

    //-----------------------------------------------------------
    public string getBrand() { return __brand; }
    //-----------------------------------------------------------
    public string getCountry() { return __country; }

    //-----------------------------------------------------------
    public string getLinkURL()
    {
        // Any platform that is not iOS gets the Android link.
        if (GameConfig.IsIOS())
        {
            return __urlIOS;
        }
        else
        {
            return __urlAndroid;
        }
    }
}
