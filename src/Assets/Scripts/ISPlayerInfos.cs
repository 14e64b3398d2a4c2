/*
 * Holds one player's profile: id, name, country, level, stance, customization, reputation,
 * Facebook id and name, and game stats. One of four constructors fills it: from an id alone, from
 * a JSON object, from a Facebook dictionary, or from a name and country. The JSON path goes
 * through the virtual initFromJSON, which subclasses extend. Reputation fields start at -1 and
 * keep that value when the JSON lacks them. The stats object exists from construction, so
 * initFromJSON can import into it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


// Class acting as a interface for any JSON file
public class ISPlayerInfos
{	
    protected string __yrId;             // prime key from aws
    protected string __name;
    protected int __levelId;
    protected string __customization;
    protected string __countryCode;
    protected int __stance;
    
    protected string __fbId;            // Facebook information, can be null
    protected string __fbName;          // Facebook name

    /// <summary>
    /// -1 marks a reputation that was never loaded; initFromJSON passes the same value as its
    /// default.
    /// </summary>
    protected int __reputation = -1;
    protected int __reputationMax = -1;
    protected ISSurfEngineUserStats __stats = new ISSurfEngineUserStats(); // player infos)
    
    // Constructor
    //-----------------------------------------------------------
    public ISPlayerInfos(string _yrid)
    {
        __yrId = _yrid;
    }
    //-----------------------------------------------------------
    public ISPlayerInfos(JSONObject _json)
    {
        // This calls the virtual initFromJSON, so a subclass override runs here, before the
        // subclass constructor body. Field initializers such as __stats have already run by then.
        initFromJSON(_json);
    }
    // To use when scores come from facebook...
    //-----------------------------------------------------------
    public ISPlayerInfos(Dictionary<string, object> _fbObject)
    {
        initFromFacebook(_fbObject);
    }
    //-----------------------------------------------------------
    public ISPlayerInfos(string _name, string _country, int _levelId = -1)
    {
        __name = _name;
        __countryCode = _country;
        __levelId = _levelId;
    }
	
	// Init
    //-----------------------------------------------------------
    public void initFromFacebook(Dictionary<string, object> _fbObject)
    {
		// A missing key leaves the field untouched, and a value that is not a string becomes null
		// through the as cast.
		if (_fbObject.ContainsKey ("id")) {
			__fbId = _fbObject ["id"] as string;
		}
		if (_fbObject.ContainsKey ("name")) {
			__fbName = _fbObject ["name"] as string;
		}
    }
//-----------------------------------------------------------
    public void setFbName(string _name)
    {
        __fbName = _name;
    }

	// Update from a JSON string
    //-----------------------------------------------------------
    protected virtual void initFromJSON(JSONObject _json)
    {
        // Mandatory fields:
        __yrId = ISAWS.GetValueFromJSON(_json, "yrid", string.Empty);
        __name = ISAWS.GetValueFromJSON(_json, "username", string.Empty);
        __countryCode = ISAWS.GetValueFromJSON(_json, "country", string.Empty);
        __stance = ISAWS.GetValueFromJSONToInt(_json, "stance", 0);

        // Optional fields:
        __levelId = ISAWS.GetValueFromJSONToInt(_json,  "jy_level_" + 1, -1);
        // Optional keys end in the suffix 1, so the level is read from "jy_level_1" and reputation
        // from "reputation_1"; a missing level or reputation stays -1.
        __reputation =  ISAWS.GetValueFromJSONToInt(_json,  "reputation_" + 1, -1);
        __reputationMax = ISAWS.GetValueFromJSONToInt(_json, "reputation_max_" + 1, -1);
        __customization = ISAWS.GetValueFromJSON(_json, "customization_" + 1, string.Empty);

        // The stats text is empty when the key is absent, and it is passed to the stats object as
        // read.
        string statsText = ISAWS.GetValueFromJSON(_json, "game_stats_" + 1, string.Empty);
        __stats.import(statsText);

        // An already known Facebook id is kept; only a null or empty one is taken from the "fbid"
        // key.
        if (string.IsNullOrEmpty(__fbId))
        {
            __fbId = ISAWS.GetValueFromJSON(_json, "fbid", string.Empty);
        }
    }
	
    public string getYRID() { return __yrId; }
    public string getName() { return __name; }
    public string getCountryCode() { return __countryCode; }
    public string getCustomization() { return __customization; }
    public void setCustomization(string _custo) { __customization = _custo; }
    public int getLevelId() { return __levelId; }
    public string getFbName() { return __fbName; }
    public string getFbId() { return __fbId; }
    public int getStance() { return __stance; }

    // Stats
    //-----------------------------------------------------------
    public bool hasStats()
    {
        return __stats.hasStats();
    }
    public Dictionary<ISSurfEngineUserStatsField, int> getStats()
    {
        return __stats.getStats();
    }
    public Dictionary<ISSurfEngineUserStatsField, Dictionary<string, int>> getTricksStats()
    {
        return __stats.getTricksStats();
    }
    
    // Reputation
    //-----------------------------------------------------------
    public int getReputation()
    {
        return __reputation;
    }
    public int getReputationMax()
    {
        return __reputationMax;
    }

    // Debug
    //-----------------------------------------------------------
    public override string ToString()
    {
        return "Player " + __yrId + " (fb="+__fbId+", fbName="+__fbName+")";
    }
	
}
