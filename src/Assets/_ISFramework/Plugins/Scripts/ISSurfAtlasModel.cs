/*
 * Holds the surf atlas data: spots keyed by integer id and riders keyed by string code, both
 * parsed from one XML node. Later overrides can replace fields of single entries, and queries run
 * by id, by code or by current event. loadDataFromXML must run before any lookup, because both
 * dictionaries are null until it creates them. Each call to loadDataFromXML rebuilds them from
 * scratch.
 */
using System;
using System.Collections.Generic;
using System.Xml;

[System.Serializable]
public class ISSurfAtlasModel : ISPluginModelInterface
{
	// Parameters
    protected Dictionary<int, ISSurfAtlasSpot> __spots = null;
    /// <summary>
    /// Both dictionaries stay null until loadDataFromXML; a lookup before that throws.
    /// </summary>
    protected Dictionary<string, ISSurfAtlasRider> __riders = null;

    // Constructor
    public ISSurfAtlasModel()
        : base()
    {		
		UnityEngine.Debug.Log("[ISSurfAtlasModel] creation");
	}
	
    // Public methods (inherited)
    public override void loadDataFromXML(XmlNode _node) 
    {
        UnityEngine.Debug.Log("[ISSurfAtlasModel] loadDataFromXML");
        // New dictionaries on every load, so earlier entries and their overrides are dropped.
        __spots = new Dictionary<int, ISSurfAtlasSpot>();
        __riders = new Dictionary<string, ISSurfAtlasRider>();
        for (int i = 0; i < _node.ChildNodes.Count; i++)
        {
            XmlNode nodeSettings = _node.ChildNodes[i];
            if (nodeSettings.Name == "spots")
            {
                for (int j = 0; j < nodeSettings.ChildNodes.Count; j++)
                { 
                    XmlNode nodeSpot = nodeSettings.ChildNodes[j];
                    if (nodeSpot.Name == "spot")
                    {
                        // The id attribute must exist, or reading .Value throws. An empty id is
                        // skipped with a warning instead of being parsed.
                        if (nodeSpot.Attributes["id"].Value != string.Empty)
                        {
                            ISSurfAtlasSpot spot = new ISSurfAtlasSpot();
                            spot.loadDataFromXML(nodeSpot);
                            // The key is the id the spot parsed for itself. Dictionary.Add throws
                            // on a duplicate, which stops the load partway through.
                            __spots.Add(spot.getId(), spot);
                        }
                        else
                        {
                            UnityEngine.Debug.LogWarning("[ISSurfAtlasModel] loadDataFromXML: can't add spot with empty ID");
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning("[ISSurfAtlasModel] loadDataFromXML: unknown spot node name=" + nodeSpot.Name);
                    }
                }
            }
            else if (nodeSettings.Name == "riders")
            {
                for (int j = 0; j < nodeSettings.ChildNodes.Count; j++)
                {
                    XmlNode nodeRider = nodeSettings.ChildNodes[j];
                    if (nodeRider.Name == "rider")
                    {
                        // Same rule for riders: the code attribute must exist, and an empty code
                        // is skipped with a warning.
                        if (nodeRider.Attributes["code"].Value != string.Empty)
                        {
                            ISSurfAtlasRider rider = new ISSurfAtlasRider();
                            rider.loadDataFromXML(nodeRider);
                            // A duplicate rider code throws from Add.
                            __riders.Add(rider.getCode(), rider);
                        }
                        else
                        {
                            UnityEngine.Debug.LogWarning("[ISSurfAtlasModel] loadDataFromXML: can't add rider with empty CODE");
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning("[ISSurfAtlasModel] loadDataFromXML: unknown rider node name=" + nodeRider.Name);
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogWarning("[ISSurfAtlasModel] loadDataFromXML: unknown child node name=" + nodeSettings.Name);
            }
        }
    }

    public override void overrideData(string _dataSet, Dictionary<string, string> _attributes)
    {
        // The first element picks the kind of entry and the second identifies it. For example,
        // spot_12 targets spot id 12.
        string[] dataSets = ISString.SplitFirst(_dataSet, '_');
        if (dataSets[0] == "spot")
        {
            // int.Parse throws a FormatException when a spot data set does not end in a number.
            int spotId = int.Parse(dataSets[1]);
            ISSurfAtlasSpot spot = getSpot(spotId);
            // Unknown ids or codes, and unknown kinds, are ignored silently.
            if (spot != null)
            {
                spot.overrideData(_attributes);
                UnityEngine.Debug.Log("[ISSurfAtlasModel] Override Spot = " + spot.ToString());
            }
        }
        else if (dataSets[0] == "rider")
        {
            string riderId = dataSets[1];
            ISSurfAtlasRider rider = getRider(riderId);
            if (rider != null)
            {
                rider.overrideData(_attributes);
                UnityEngine.Debug.Log("[ISSurfAtlasModel] Override Rider = " + rider.ToString());
            }
        }
    }

    // Spots
    public ISSurfAtlasSpot getSpot(int _spotId)
    {
        if (__spots.ContainsKey(_spotId))
        {
            return __spots[_spotId];
        }
        return null;
    }

    public ISSurfAtlasRider getRider(string _riderId)
    {
        if (__riders.ContainsKey(_riderId))
        {
            return __riders[_riderId];
        }
        return null;
    }

    public List<int> getSpotsWithEvent(DateTime _now)
    {
        // Asks each spot whether its event is on at _now and collects the matching ids in
        // dictionary order. The list is empty when no spot has an event.
        List<int> toReturn = new List<int>();
        foreach (KeyValuePair<int, ISSurfAtlasSpot> spot in __spots)
        {
            if (spot.Value.isEventOn(_now))
            {
                toReturn.Add(spot.Key);
            }
        }
        return toReturn;
    }
}
