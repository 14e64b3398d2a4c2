/*
 * Describes one trick as read from a trick XML element: its code, name, type, swipe direction and
 * image, each taken directly from the attribute of that name. Only the name can change after
 * loading, through overrideData.
 */
using UnityEngine;
using System.Xml;

using System.Collections.Generic;

public class ISSurfEngineTrick
{
	/// <summary>
	/// These codes match the trick keys in ISSurfEngine's tables. SPEEDCHECK and CUTBACK appear in
	/// none of those tables.
	/// </summary>
	public const string FORWARD_SPIN = "forward_spin_bodyboard";
	public const string EL_ROLLO = "el_rollo_bodyboard";
	public const string REVERSE_AIR = "reverse_air_bodyboard";
	public const string REVERSE_SPIN = "reverse_spin_bodyboard";
	public const string ARS = "ars_bodyboard";
	public const string INVERT_AIR = "invert_air_bodyboard";
	public const string FORWARD_AIR = "forward_air_bodyboard";
	public const string BACKFLIP = "backflip_bodyboard";
	public const string SPEEDCHECK = "cutback_speedcheck";
	public const string CUTBACK = "cutback_full";
	
	public const string TYPE_MANEUVER_AIR = "air";
	public const string TYPE_MANEUVER_FLAT = "flat";
	public const string TYPE_TURN = "turn";
	
	// identification
	protected string __code;

	// metadata
	protected string __name;
	protected string __type;
	protected string __swipeDirection;
	protected string __img;

	//--
	public ISSurfEngineTrick()
	{
	}

	//--
	public void loadDataFromXML(XmlNode _node)
	{
		__code = (string)_node.Attributes["code"].Value;
		__name = (string)_node.Attributes["name"].Value;
		__type = (string)_node.Attributes["type"].Value;
		__swipeDirection = (string)_node.Attributes["swipe"].Value;
		__img = (string)_node.Attributes["img"].Value;
	}

	//--
	public void overrideData(Dictionary<string, string> _attributes)
	{
		// Only the new_name key has an effect; any other key falls through the switch and changes
		// nothing.
		foreach(KeyValuePair<string, string> _kvp in _attributes)
		{
			switch(_kvp.Key)
			{
				case "new_name": __name = _kvp.Value; break;
			}
		}
	}

	//--
	public override string ToString()
	{
		// Used in the model's override log. It leaves out the swipe direction and the image.
		string _data = "Trick '" + __code + "': name=" + __name + ", type=" + __type;
		
		return _data;
	}

	//--
	public string getType()
	{
		return __type;
	}
	
	//--
	public string getCode()
	{
		return __code;
	}

	//--
	public string getName()
	{
		return __name;
	}

	//--
	public string getSwipeDirection()
	{
		return __swipeDirection;
	}

	//--
	public string getImage()
	{
		return __img;
	}
}
