/*
 * Keeps the player's own best score for each event code and converts the table to and from the
 * single "sc" field used for local saves and cloud sync. load and updateAfterSync rebuild the
 * whole table from that field, and export writes it back. mergeConflict combines a conflicting
 * remote copy with the local table and returns the merged text to save. setScore changes an entry
 * through the entry's own rules, and raises a "score_set" event carrying the event code and score
 * whenever a score is stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class ISRankingUser : ISPluginUserInterface
{	
    public const string EVENT_NAME_SCORE_SET = "score_set";

    public const string EVENT_PARAM_EVENT = "event";
    public const string EVENT_PARAM_SCORE = "score";

    public const string FIELD_SCORES = "sc";

    // Specific
    // ----------------------------------
    protected Dictionary<string, ISRankingUserScore> __scores;

    // Constructeur
    //-----------------------------------------------------------
    public ISRankingUser(ISPluginInterface _plugin)
        : base(_plugin)
    {
        // The table is keyed by event code, and each key equals the event code of the entry stored
        // under it.
        __scores = new Dictionary<string, ISRankingUserScore>();
    }

    // Global
    //-----------------------------------------------------------
    public override void reset()
    {
        __scores.Clear();
    }
    //-----------------------------------------------------------
    public override void loadDefault()
    {
    }
    //-----------------------------------------------------------
    public override void load(Dictionary<string, string> _data)
    {
        string scores = readFieldValue(_data, FIELD_SCORES, string.Empty);
        // The previous table is discarded and replaced, not merged.
        __scores = loadScores(scores);
    }
    //-----------------------------------------------------------
    public override void updateAfterSync(Dictionary<string, string> _data)
    {
        Debug.Log("[ISRankingUser] updateAfterSync");
        string scores = readFieldValue(_data, FIELD_SCORES, string.Empty);
        __scores = loadScores(scores);
    }

    // Export (to save locally or send to Cloud)
    //-----------------------------------------------------------
	public override void export(ref Dictionary<string, string> _data)
	{
        string scores = exportScores();
        addFieldValue(ref _data, FIELD_SCORES, scores);
	}
    //-----------------------------------------------------------
    public override string mergeConflict(string _keySuffix, string _remoteValue)
    {
        string mergedValue = _remoteValue;
        // Only the scores field is merged; any other field takes the remote value unchanged.
        if (_keySuffix == FIELD_SCORES)
        {
            mergedValue = mergeScores(_remoteValue);
        }
        return mergedValue;
    }

    // Specific methods
    //-----------------------------------------------------------
    protected Dictionary<string, ISRankingUserScore> loadScores(string _data)
    {
        Dictionary<string, ISRankingUserScore> scores = new Dictionary<string, ISRankingUserScore>();

        // Datas are serialized
        List<string> l = ISString.DeserializeList(_data, ',');
        // An empty field gives an empty table.
        if (l.Count > 0)
        {
            // Datas are serialized
            for (int i = 0; i < l.Count; i++)
            {
                // Entries equal to "none" are skipped; two entries with the same event code make
                // Add throw.
                if(l[i] != "none")
                {
                    ISRankingUserScore score = new ISRankingUserScore(l[i]);
                    scores.Add(score.getEventCode(), score);
                }
            }
        }
        
        return scores;
    }
    //-----------------------------------------------------------
    protected string exportScores()
    {
        List<string> l = new List<string>();

        // Two passes put entries with pending updates first, then settled ones; entries with any
        // other action value are left out of the export.
        foreach (KeyValuePair<string, ISRankingUserScore> pair in __scores)
        {
            if (pair.Value.getActionTodo() == ISRankingUserScore.ACTION_UPDATE)
            {
                l.Add(pair.Value.export());
            }
        }

        foreach (KeyValuePair<string, ISRankingUserScore> pair in __scores)
        {
            if (pair.Value.getActionTodo() == ISRankingUserScore.ACTION_NOTHING)
            {
                l.Add(pair.Value.export());
            }
        }

        return ISString.Serialize(l, ',');
    }
    //-----------------------------------------------------------
    protected string mergeScores(string _remoteValue)
    {
        // Load data from Cloud 
        Dictionary<string, ISRankingUserScore> remoteScores = loadScores(_remoteValue);

        // Merge Data
        // Here, we keep the best scores only
        foreach (KeyValuePair<string, ISRankingUserScore> pair in remoteScores)
        {
            // An event present on both sides keeps the higher score through merge, and an event
            // found only remotely is added as is. The local table is changed in place before being
            // exported.
            if (__scores.ContainsKey(pair.Key))
            {
                __scores[pair.Key].merge(pair.Value);
            }
            else 
            {
                __scores.Add(pair.Key, pair.Value);
            }
        }
        
        // Prepare data to save to cloud
        return exportScores();
    }

    // Methods
    //-----------------------------------------------------------
    public ISRankingUserScore getScoreObject(string _eventCode)
    {
        if (__scores.ContainsKey(_eventCode))
        {
            return __scores[_eventCode];
        }
        else
        {
            return null;
        }
    }
    //-----------------------------------------------------------
    public int getScore(string _eventCode)
    {
        ISRankingUserScore ce = getScoreObject(_eventCode);
        if (ce != null)
        {
            return ce.getScore();
        }
        else
        {
            // A missing event reads as 0, the same as a stored score of 0.
            return 0;
        }
    }
    //-----------------------------------------------------------
    public bool setScore(string _eventCode, int _score, bool _forceChange = false, string _log = "")
    {
        bool change = true;
        ISRankingUserScore ce = getScoreObject(_eventCode);
        if (ce != null)
        {
            // An existing entry changes only if the new score is higher or the change is forced.
            change = ce.setScore(_score, _forceChange, _log);
        }
        else
        {
            // A first score for an event is always stored and counts as a change.
            ce = new ISRankingUserScore(_eventCode, _score, _log);
            __scores.Add(_eventCode, ce);
        }

        // The event is sent only when something was stored, with the score as text.
        if (change)
        {
            // SCORE_CHANGED event
            ISEvent e = createEvent(EVENT_NAME_SCORE_SET);
            e.addParam(EVENT_PARAM_EVENT, _eventCode);
            e.addParam(EVENT_PARAM_SCORE, _score.ToString());
            sendOnChanged(e, true);
        }

        return change;
    }
}
