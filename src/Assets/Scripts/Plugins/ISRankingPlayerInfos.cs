/*
 * Extends the player profile with a rank, a score and a run log read from one ranking result
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;


// Class acting as a interface for any JSON file
public class ISRankingPlayerInfos : ISPlayerInfos
{
    protected int __rank;
	protected int __score;
    protected string __runLog;

    // Constructeur
    //-----------------------------------------------------------
    public ISRankingPlayerInfos(JSONObject _json, int _rank)
        : base(_json)
    {
		// The base constructor has already run the overridden initFromJSON, so the rank is the
		// only field set here; getRank later returns it as text, not as a number.
		__rank = _rank;
    }
	
	// Init
    //-----------------------------------------------------------
    protected override void initFromJSON(JSONObject _json)
    {
        base.initFromJSON(_json);

		__score = ISAWS.GetValueFromJSONToInt(_json, "score", 0);
        __runLog = ISAWS.GetValueFromJSON(_json, "runlog", string.Empty);
        // The text "none" is stored as empty, so hasRunLog reports false for it as well as for a
        // missing key.
        if(__runLog == "none")
        {
            __runLog = string.Empty;
        }
    }
    //-----------------------------------------------------------
	public string getRank() { return __rank.ToString(); }
	public int getScore() { return __score; }
    //-----------------------------------------------------------
    public string getRunLog() { return __runLog;}
    //-----------------------------------------------------------
    public bool hasRunLog() { return !string.IsNullOrEmpty(__runLog);}
	
	public override string ToString()
	{
        return "Player " + __yrId + " at rank="+__rank.ToString()+" with score="+__score.ToString();
	}
	
}
