/*
 * Describes a camera package read from XML: a code, an image and a comma-separated list of
 * cameras. overrideData can later replace only that list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class ISSurfEngineCamera {

    protected string __code;
	protected string __img;
    protected string[] __cameras;

    public ISSurfEngineCamera() : base() {}

    //--------------------------------------------------------------
	public void loadDataFromXML(XmlNode _node) {
		__code = _node.Attributes["code"].Value;
        __img = _node.Attributes["img"].Value;
        // Load camera list
        __cameras = _node.Attributes["cameras"].Value.Split(new char[]{','});
	}

	//--------------------------------------------------------------
	public void overrideData(Dictionary<string, string> _attributes) {
		foreach(KeyValuePair<string, string> kvp in _attributes) {
			switch(kvp.Key) {
				case "cameras": {
					// The value is split on commas with no trimming, so "a, b" yields "a" and "
					// b", and an empty value yields one empty entry.
					__cameras = kvp.Value.Split(new char[]{','});
				} break;
			}
		}
	}

    //--------------------------------------------------------------
	public override string ToString() {
		// The count includes any empty entries produced by the split.
		string s = "Camera Package '" + __code + "' with " + __cameras.Length.ToString() + " camera(s)";
		return s;
	}

	// GETTERS /////////////////////////////////////////////////
	//--------------------------------------------------------------
	public string getCode() { return __code; }
	public string getImage() { return __img; }
    public string[] getCameras() { return __cameras; }

}
