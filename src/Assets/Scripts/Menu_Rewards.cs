/*
 * Reads a reward's event type and up to three parameters from an XML node's attributes, and
 * substitutes those parameters into display text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ISPermissionItemRewardInfo
{
    protected string __eventType;
    protected string __p1;				// params
    protected string __p2;
    protected string __p3;
    
	// Constructor
	//-----------------------------------------------------------
	public ISPermissionItemRewardInfo(){
    }
    
    public void loadDataFromXML(System.Xml.XmlNode _node)
    {
        // The type attribute is required: without it the indexer returns null and reading Value
        // throws. The three parameters are optional and stay null when absent.
        __eventType = _node.Attributes["reward_event_type"].Value;
        if (_node.Attributes["reward_event_p1"] != null)
        {
            __p1 = _node.Attributes["reward_event_p1"].Value;
        }
        if (_node.Attributes["reward_event_p2"] != null)
        {
            __p2 = _node.Attributes["reward_event_p2"].Value;
        }
        if (_node.Attributes["reward_event_p3"] != null)
        {
            __p3 = _node.Attributes["reward_event_p3"].Value;
        }
    }
    public string getEventType() { return __eventType; }
    public string getP1() { return __p1; }
    public string getP2() { return __p2; }
    public string getP3() { return __p3; }
    public override string ToString()
    {
        return "Reward info: type=" + __eventType + ", p1=" + __p1 + ", p2=" + __p2 + ", p3=" + __p3;
    }
    public string formatText(string _text)
    {
        // Example: "Win %p1 coins" with p1 "50" becomes "Win 50 coins"; a null parameter removes
        // its token, because Replace with null deletes the matches.
        _text = _text.Replace("%p1", __p1);
        _text = _text.Replace("%p2", __p2);
        _text = _text.Replace("%p3", __p3);
        return _text;
    }
}
