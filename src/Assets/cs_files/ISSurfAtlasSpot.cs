/*
 * Holds one spot's details read from an XML node's attributes, plus optional event fields, and
 * tells whether its event is running at a given time. loadDataFromXML fills the fields,
 * overrideData can then replace the name, rider and event fields by key, and getters expose them.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

public class ISSurfAtlasSpot
{
  protected int __id;

  protected string __name;

  protected string __location;

  protected float __lat;

  protected float __lon;

  protected int __breakingWay;

  protected int __bottom;

  protected int __offshoreWind;
  
  protected string __localRider;

  protected string __eventCode;

  protected string __eventName;

  protected string __eventURL;

  /// <summary>
  /// Both event dates stay at DateTime.MinValue when never set, which isEventOn treats as absent.
  /// </summary>
  protected DateTime __eventOn;

  protected DateTime __eventOff;

  //--
  public ISSurfAtlasSpot()
  {
  }

  //--
  public void loadDataFromXML(XmlNode _node)
  {
    // A missing required attribute makes the indexer return null, so .Value throws; non-numeric
    // text makes Int32.Parse throw a FormatException.
    __id = Int32.Parse((string)_node.Attributes["id"].Value);
    __name = (string)_node.Attributes["name"].Value;
    __location = (string)_node.Attributes["location"].Value;
    // Invariant culture makes '.' the decimal separator whatever the device locale.
    __lat = float.Parse((string)_node.Attributes["lat"].Value, CultureInfo.InvariantCulture);
    __lon = float.Parse((string)_node.Attributes["lon"].Value, CultureInfo.InvariantCulture);

    __breakingWay = Int32.Parse((string)_node.Attributes["breaking_way"].Value);
    __bottom = Int32.Parse((string)_node.Attributes["bottom"].Value);
    __offshoreWind = Int32.Parse((string)_node.Attributes["offshore_wind"].Value);
    
	__localRider = (string)_node.Attributes["local_rider"].Value;

	// Optional event attributes that are absent leave the field at its previous value.
	if (_node.Attributes["event_date_on"] != null)
	{
		// DateTime.Parse reads the text with the current culture.
		__eventOn = DateTime.Parse((string)_node.Attributes["event_date_on"].Value);
	}

	if (_node.Attributes["event_date_off"] != null)
	{
		__eventOff = DateTime.Parse((string)_node.Attributes["event_date_off"].Value);
	}

	if (_node.Attributes["event_code"] != null)
	{
		__eventCode = (string)_node.Attributes["event_code"].Value;
	}

	if (_node.Attributes["event_name"] != null)
	{
		__eventName = (string)_node.Attributes["event_name"].Value;
	}
	
	if (_node.Attributes["event_url"] != null)
	{
		__eventURL = (string)_node.Attributes["event_url"].Value;
	}
  }

  //--
  public void overrideData(Dictionary<string, string> _attributes)
  {
    foreach(KeyValuePair<string, string> _kvp in _attributes)
    {
      // Unknown keys are ignored; "new_name" is the key that replaces the name.
      switch(_kvp.Key)
      {
        case "new_name": __name = _kvp.Value; break;

		case "local_rider": __localRider = _kvp.Value; break;

		case "event_date_on": __eventOn = DateTime.Parse(_kvp.Value); break;

		case "event_date_off": __eventOff = DateTime.Parse(_kvp.Value); break;

		case "event_code": __eventCode = _kvp.Value; break;

		case "event_name": __eventName = _kvp.Value; break;

		case "event_url": __eventURL = _kvp.Value; break;
      }
    }
  }

  //--
  public bool isEventOn(DateTime _now)
  {
	if (__eventOn.Equals(DateTime.MinValue))
	{
		return false;
	}

	// Both bounds are inclusive, since only strictly earlier or strictly later times are rejected.
	// With no end date, any time from the start onward returns true.
	if (_now < __eventOn)
	{
		return false;
	}

	if (!__eventOff.Equals(DateTime.MinValue) && _now > __eventOff)
	{
		return false;
	}

	return true;
  }

  //--
  public string getEventURL()
  {
	return __eventURL;
  }

  //--
  public string getEventName()
  {
	return __eventName;
  }
  
  //--
  public string getEventCode()
  {
	return __eventCode;
  }

  //--
  public override string ToString()
  {
    // Coordinates and event fields are left out of this text.
    string _data = "Spot '" + __id.ToString() + "': name=" + __name + ", location=" + __location + ", rider=" + __localRider;

    return _data;
  }

	//--
	public int getId()
	{
		return __id;
	}
	
	//--
	public string getName()
	{
		return __name;
	}
  
	//--
	public string getLocation()
	{
		return __location;
	}

	//--
	public string getLocalRider()
	{
		return __localRider;
	}
}
