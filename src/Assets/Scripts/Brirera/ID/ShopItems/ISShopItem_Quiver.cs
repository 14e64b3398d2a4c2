/*
 * Defines a shop item of item type 1 that adds type, sub-type, texture, packaging texture, brand
 * and per-country URLs to the base item data. loadDataFromXML reads every value from XML
 * attributes, and overrideData can later replace only the URL map. initURLPerCountry rebuilds the
 * URL dictionary and picks its "default" entry, which getURL uses when a country has no URL of its
 * own.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ISShopItem_Quiver : ISShopItem {
	protected string __type;
	protected string __subType;
	protected string __texture;
	protected string __texturePackaging;
	protected string __brand;

	protected string __defaultUrl;
	protected Dictionary<string, string> __urls;

	public ISShopItem_Quiver() : base() {
		__urls = new Dictionary<string, string>();
	}

	public override int getItemType() { return 1; }

	//--------------------------------------------------------------
	override public void loadDataFromXML(XmlNode _node) {
		// Load the base class data
		base.loadDataFromXML(_node);

		// Store each value
		__type = _node.Attributes["type"].Value;
		__subType = _node.Attributes["sub_type"].Value;
		__texture = _node.Attributes["texture"].Value;
		// The texture_packaging attribute is optional; when it is absent, the item's main texture
		// is used instead.
		__texturePackaging = _node.Attributes["texture_packaging"] != null ? _node.Attributes["texture_packaging"].Value : null;
		if(__texturePackaging == null) __texturePackaging = __texture;
		__brand = _node.Attributes["brand"].Value;

		// The type, sub_type, texture, brand and url attributes are read without null checks, so
		// each must be present in the node.
		initURLPerCountry(_node.Attributes["url"].Value);
	}

	//--------------------------------------------------------------
	override public void overrideData(Dictionary<string, string> _attributes) {
		// Call parent
		base.overrideData(_attributes);

		// Apply each attribute
		foreach(KeyValuePair<string, string> kvp in _attributes) {
			switch(kvp.Key) {
				case "url": {
					// Only the "url" key is handled here, and it replaces the whole URL map; any
					// other key is left to the base class.
					initURLPerCountry(kvp.Value);
				} break;
			}
		}
	}
		
	//--------------------------------------------------------------
	override public string getSecondaryCompareCode() { return __brand; }

	//--------------------------------------------------------------
	override public string ToString() {
		string s = "Shop Item '" + __code + "': name=" + __name + ", category=" + __category + ", type=" + __type + ", sub-type=" + __subType + ", texture=" + __texture;
		return s;
	}

	// GETTERS /////////////////////////////////////////////////////
	//--------------------------------------------------------------
	public string getType() { return __type; }
	public string getSubType() { return __subType; }
	public string getTexture() { return __texture; }
	public string getBrand() { return __brand; }

	protected void initURLPerCountry(string _url) {
		__urls.Clear();
		// The default is reset first, so a URL string with no "default" key leaves the fallback as
		// an empty string.
		__defaultUrl = string.Empty;

		// Deserialize the string to get a list of urls per country
		__urls = ISString.DeserializeDictionary(_url, '{', '}', "default");

		// If we have a 'default' key, use it as default url
		if(__urls.ContainsKey("default")) {
			__defaultUrl = __urls["default"];
		}
	}

	//--------------------------------------------------------------
	public string getURL(string _countryCode = "") {
		// Set the default url
		string returnUrl = __defaultUrl;

		// If we have an url set for this country, use it
		if(__urls.ContainsKey(_countryCode)) {
			// For example, with the map {default: A, fr: B}, getURL("fr") returns B, while
			// getURL("de") returns A.
			returnUrl = __urls[_countryCode];
		}

		// Return url
		return returnUrl;
	}
}
