/*
 * Represents one stored best score for an event, with a log and a pending-action flag that marks
 * whether it still needs syncing. It is serialized to and from a small key/value text under the
 * keys "ac", "evt", "sc" and "log". It is merged with a remote copy by keeping the higher score.
 * The date and replay URL are neither imported nor exported; only merge sets them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ISRankingUserScore
{
    // Fields
    public const string FIELD_SCORE_EVENT   = "evt";
    public const string FIELD_SCORE_VALUE   = "sc";
    public const string FIELD_SCORE_LOG     = "log";
    public const string FIELD_SCORE_ACTION  = "ac";

    public const int ACTION_NOTHING = 0; // No action
    public const int ACTION_UPDATE = 1; // New values (perso or new values downloaded from Cloud)
    
    // Attributes
    protected string __eventCode;
    protected int __score;
    protected string __log;

    protected int __actionTodo;

    protected DateTime __date;
    protected string __replayURL;

    public ISRankingUserScore(string _input)
    {
        import(_input);
    }
    public ISRankingUserScore(string _eventCode, int _score, string _log = "")
    {
        // A score created locally starts as pending, so the next export and sync include it.
        __actionTodo = ACTION_UPDATE;
        __eventCode = _eventCode;
        __score = _score;
        __log = _log;
    }
    // Getters
    public string getEventCode() { return __eventCode; }
    public int getScore() { return __score; }
    // Setter
    public bool setScore(int _score, bool _force = false, string _log = "")
    {
        // An equal score is rejected unless forced, and a forced lower score replaces the higher
        // one.
        if(_score > __score || _force)
        {
            __score = _score;
            __log = _log;
            markAsChanged();
            return true;
        }
        else
        {
            return false;
        }
    }
    public string getLog() { return __log; }
    public DateTime getDate() { return __date; }
    public string getReplayURL() { return __replayURL; }

    public int getActionTodo() { return __actionTodo; }

    public void import(string _input)
    {
        // Input is serialized
        Dictionary<string, string> m = ISString.DeserializeDictionary(_input, ']', '[', "default");

        // Action field
        if (m.ContainsKey(FIELD_SCORE_ACTION))
        {
            // The action is parsed with ACTION_NOTHING as the default; when the key is missing,
            // the entry is treated as pending instead.
            __actionTodo = ISString.ParseInt(m[FIELD_SCORE_ACTION], ACTION_NOTHING);
        }
        else
        {
            __actionTodo = ACTION_UPDATE;
        }

        // Event
        if (m.ContainsKey(FIELD_SCORE_EVENT))
        {
            __eventCode = m[FIELD_SCORE_EVENT];
        }

        // Value
        if (m.ContainsKey(FIELD_SCORE_VALUE))
        {
            // Missing keys keep the current values, so fields absent from the text stay at their
            // defaults.
            __score = ISString.ParseInt(m[FIELD_SCORE_VALUE], 0);
        }

        // Log
        if (m.ContainsKey(FIELD_SCORE_LOG))
        {
            __log = m[FIELD_SCORE_LOG];
        }
    }
    public string export()
    {
        //  Prepare a map
        Dictionary<string, string> dataValue = new Dictionary<string, string>();
        dataValue.Add(FIELD_SCORE_ACTION, __actionTodo.ToString());
        dataValue.Add(FIELD_SCORE_EVENT, __eventCode);
        dataValue.Add(FIELD_SCORE_VALUE, __score.ToString());
        dataValue.Add(FIELD_SCORE_LOG, __log);

        return ISString.Serialize(dataValue, ']', '[');
    }

    // Will try to merge _result in local scores
    public void merge(ISRankingUserScore _result)
    {
        // Example: local 120 and remote 150 give 150 with the remote log. Local 150 pending and
        // remote 150 settled give a settled 150 with an empty log. A lower remote score changes
        // nothing.
        if (_result.getScore() > __score)
        {
            __score = _result.getScore();
            __log = _result.getLog();
            __date = _result.getDate();
            __replayURL = _result.getReplayURL();
            markAsChanged();
        }
        else if (_result.getScore() == __score && _result.getActionTodo() == ACTION_NOTHING)
        {
            // Remote result already merge: not inperest in update it
            __actionTodo = ACTION_NOTHING;
            __log = string.Empty;
        }
    }

    // Internal methods
    //-----------------------------------------------------------
    protected void markAsChanged()
    {
        // Only a settled entry is promoted; any other action value is left as it is.
        if (__actionTodo == ACTION_NOTHING)
        {
            __actionTodo = ACTION_UPDATE;
        }
    }
}
