/*
 * A shop item for a movie with a link and a trailer code, both read from required XML attributes
 * and replaceable by overrides under the same key names.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ISShopItem_Movie : ISShopItem
{
    protected string __url;
    protected string __trailer;
	
	// Constructor
    //-----------------------------------------------------------
    public ISShopItem_Movie()
        : base()
    {
        
    }
	
	// Getter
    //-----------------------------------------------------------
    public override int getItemType()
    {
        // The returned type code differs from the bundle code 2 and the magazine code 3.
        return 4;
    }

    // Data
    //-----------------------------------------------------------
    public override void loadDataFromXML(XmlNode _node)
    {
        base.loadDataFromXML(_node);

        __url = _node.Attributes["link"].Value;
        __trailer = _node.Attributes["trailer"].Value;
    }
    //-----------------------------------------------------------
    public override void overrideData(Dictionary<string, string> _attributes)
    {
        base.overrideData(_attributes);
        foreach (KeyValuePair<string, string> pair in _attributes)
		{
		    // After the base class has handled the whole set, keys other than link and trailer are
		    // ignored here.
		    switch (pair.Key)
		    {
                case "link":        __url = pair.Value;         break;
                case "trailer":     __trailer = pair.Value;     break;
		    }
		}
    }
    //-----------------------------------------------------------
    public string getTrailerCode() { return __trailer; }
    //-----------------------------------------------------------
    public string getLinkURL() { return __url; }

}
