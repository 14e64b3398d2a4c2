/*
 * Front end of the ranking plugin. It turns a game id, ranking type and event id into one event
 * code, then forwards score reads and writes to the plugin's user object and ranking queries to
 * its model. The model and user are created in the createModel and createUser overrides and
 * fetched back by casting the base fields. Query results arrive through the caller's callback, not
 * as a return value. An optional prefix, set with setRankingPrefix, is put in front of every event
 * code.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ISRanking : ISPluginInterface
{
    public const string PLUGIN_NAME = "ranking";
    public const string PLUGIN_SHORT_NAME = "rk";

    protected string __rankingPrefix = string.Empty;
    
    // Constructeur
    //-----------------------------------------------------------
    public ISRanking()
    {
        Debug.Log("[ISRanking] creation");
    }

    // Getter
    //-----------------------------------------------------------
    protected ISRankingModel getModel()
    {
        // The as cast yields null if the base field holds another type, so any later call through
        // it would throw.
        return __model as ISRankingModel;
    }
    protected ISRankingUser getUser()
    {
        return __user as ISRankingUser;
    }

    // Name
    //-----------------------------------------------------------
    public override string getName()
    {
        return PLUGIN_NAME;
    }
    public override string getShortName()
    {
        return PLUGIN_SHORT_NAME;
    }
    
    // Plugin part
    //-----------------------------------------------------------
    protected override void createModel()
    {
        __model = new ISRankingModel();
    }
    //-----------------------------------------------------------
    protected override void createUser()
    {
        __user = new ISRankingUser(this);
    }
    
    // User
    //-----------------------------------------------------------
    public int getUserScore(int _gameId, string _rankingType, int _eventId)
    {
        string eventCode = createEventCode(_gameId, _rankingType, _eventId);
        // Reads the locally stored score; the user object returns 0 when no score exists for this
        // event code.
        return getUser().getScore(eventCode);
    }
    //-----------------------------------------------------------
    public int getUserScore(int _gameId, string _rankingType, string _eventId)
    {
        string eventCode = createEventCode(_gameId, _rankingType, _eventId);
        return getUser().getScore(eventCode);
    }
    //-----------------------------------------------------------
    public bool setUserScore(int _gameId, string _rankingType, int _eventId, int _score, string _log = "")
    {
        // The integer event id is converted to text, so both overloads build the same code for the
        // same id, e.g. 7 and "7".
        return setUserScore(_gameId, _rankingType, _eventId.ToString(), _score, false, _log);
    }
    //-----------------------------------------------------------
    public bool setUserScore(int _gameId, string _rankingType, string _eventId, int _score, bool _forceChange = false, string _log = "")
    {
        // Only the local store is updated. The result is false when an existing score is kept
        // because the new one is not higher and not forced; a first score for an event always
        // returns true.
        string eventCode = createEventCode(_gameId, _rankingType, _eventId);
        // On met à jour localement
        bool b = getUser().setScore(eventCode, _score, _forceChange, _log);
        return b;
    }

	// Ranking
    //-----------------------------------------------------------
    public void getRankingOverview(int _gameId, string _rankingType, int _eventId, string _userId, Action<int, int> _callback, string _filterCountry = "", int _filterLevel = -1, List<string> _filterPlayers = null)
    {
        string eventCode = createEventCode(_gameId, _rankingType, _eventId);
        // A player filter list is joined with commas, e.g. a and b become "a,b"; a null list gives
        // an empty filter.
        string filter = _filterPlayers != null ? ISString.Serialize(_filterPlayers, ',') : string.Empty;

        getModel().getOverview(_gameId, eventCode, _userId, _filterCountry, _filterLevel, filter, _callback);
    }
    //-----------------------------------------------------------
    public void getRanking(int _gameId, string _rankingType, string _eventId, int _startIndex, int _nbPlayers, Action<int, int, List<ISRankingPlayerInfos>> _callback, string _filterCountry = "", int _filterLevel = -1, List<string> _filterPlayers = null)
    {
        string eventCode = createEventCode(_gameId, _rankingType, _eventId);
        string filter = _filterPlayers != null ? ISString.Serialize(_filterPlayers, ',') : string.Empty;

        getModel().getPage(_gameId, eventCode, _startIndex, _nbPlayers, _filterCountry, _filterLevel, filter, _callback);
    }
    //-----------------------------------------------------------
    public void getRankingOnPlayer(int _gameId, string _rankingType, string _eventId, string _yrId, int _nbPlayers, Action<int, int, List<ISRankingPlayerInfos>> _callback, string _filterCountry = "", int _filterLevel = -1, List<string> _filterPlayers = null)
    {
        string eventCode = createEventCode(_gameId, _rankingType, _eventId);
        string filter = _filterPlayers != null ? ISString.Serialize(_filterPlayers, ',') : string.Empty;

        getModel().getPageWithPlayer(_gameId, eventCode, _yrId, _nbPlayers, _filterCountry, _filterLevel, filter, _callback);
    }

    // Utilities
    //-----------------------------------------------------------
    public string createEventCode(int _gameId, string _rankingType, int _eventId)
    {
        return createEventCode(_gameId, _rankingType, _eventId.ToString());
    }
    //-----------------------------------------------------------
    public string createEventCode(int _gameId, string _rankingType, string _eventId)
    {
        // Example: prefix "", game 3, type "best", event "7" gives "3_best_7". Changing the prefix
        // later makes lookups use different keys from the scores already stored.
        return __rankingPrefix + _gameId.ToString() + "_" + _rankingType + "_" + _eventId;
    }
    
    // Override
    //-----------------------------------------------------------
    public void setAWS(ISAWS _aws) { getModel().setAWS(_aws); }
    /// <summary>
    /// Set this before storing or reading scores so that every code carries the same prefix.
    /// </summary>
    public void setRankingPrefix(string _prefix) { __rankingPrefix = _prefix; }
}
