/*
 * Describes one customization category loaded from XML: a code, an index, an ordered list of item
 * names and up to six colors. getNextItem and getPreviousItem step through the item list in a
 * cycle, wrapping at both ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ISShopCustoType
{
    protected string __code;
    protected int __index;
    protected List<string> __items;
    protected List<Color> __colors;

	// Constructor
    //-----------------------------------------------------------
    public ISShopCustoType()
    {
        __items = new List<string>();
        __colors = new List<Color>();
    }

    // Load data
    //-----------------------------------------------------------
    public void loadDataFromXML(XmlNode _node)
    {
        __code = _node.Attributes["code"].Value;
        __index = ISString.ParseInt(_node.Attributes["index"].Value, 0);

        // The items attribute is split on commas without trimming, so "a, b" yields "a" and " b".
        string itemsCleaned = _node.Attributes["items"].Value;

        string[] items = itemsCleaned.Split(',');
        __items = new List<string>(items);

        // Attributes color_1 to color_6 must all exist, since a missing one makes Value throw.
        // Empty values are skipped, so the list holds zero to six colors.
        for (int i = 1; i <= 6; ++i)
        {
            string color = _node.Attributes["color_" + i].Value;
            if (!string.IsNullOrEmpty(color))
            {
                __colors.Add(ISUnityUtils.HexToColor(color));
            }
        }
    }
    //-----------------------------------------------------------
    public void overrideData(Dictionary<string, string> _attributes)
    {
    }

    // Getters
    //-----------------------------------------------------------
    public string getCode() { return __code; }
    public int getIndex() { return __index; }
    public List<string> getItems() { return __items; }
    public List<Color> getColors() { return __colors; }
    
    // Debug
    //-----------------------------------------------------------
    public override string ToString()
    {
        string output = "Customization Type '" + __code;
        return output;
    }

    //-----------------------------------------------------------
    public string getNextItem(string _current)
    {
        // Example: items a, b, c with current c give index 3, which wraps to 0 and returns a. An
        // empty list, as before loading, makes the indexing throw.
        int index = findItemIndex(_current);
        index++;
        if (index >= __items.Count)
        {
            index = 0;
        }
        return __items[index];
    }
    //-----------------------------------------------------------
    public string getPreviousItem(string _current)
    {
        int index = findItemIndex(_current);
        index--;
        if (index < 0)
        {
            index = __items.Count - 1;
        }
        return __items[index];
    }

    protected int findItemIndex(string _item)
    {
        for(int i=0; i<__items.Count; ++i)
        {
            if(_item == __items[i])
            {
                return i;
            }
        }
        // An unknown item counts as the first one, so next returns the second item and previous
        // returns the last.
        return 0;
    }
}
