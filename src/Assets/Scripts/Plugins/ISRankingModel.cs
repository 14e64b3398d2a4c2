/*
 * Fetches leaderboard data from a remote ranking function through an ISAWS object and turns the
 * JSON replies into counts, ranks and lists of ISRankingPlayerInfos. Each request method builds a
 * dictionary of string parameters, which holds an action name, event, game and filters, and passes
 * it to lambdaCall along with a reply handler. getOverview reads the player count and the user's
 * rank itself. getPage and getPageWithPlayer both hand their replies to manageRankingCallback,
 * which numbers the returned players from the reply's start index. setAWS must run before any
 * request, because every request goes through __aws.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class ISRankingModel : ISPluginModelInterface
{
    /// <summary>
    /// Every request targets this one function name, and the action constants below choose which
    /// operation it performs.
    /// </summary>
    protected const string RANKING_LAMBDA_FUNC         = "yrjy_ranking";
    protected const string RANKING_LAMBDA_ACTION_GETOVERVIEW = "get_overview";
    protected const string RANKING_LAMBDA_ACTION_GETPAGE = "get_page";
    protected const string RANKING_LAMBDA_ACTION_GETPAGEWITHPLAYER = "get_page_with_player";
    
    /// <summary>
    /// Keys for the parameter dictionary sent with each call, matched by the remote function.
    /// </summary>
    protected const string RANKING_LAMBDA_PARAM_ACTION = "action";
    protected const string RANKING_LAMBDA_PARAM_EVENTID = "eventid";
    protected const string RANKING_LAMBDA_PARAM_GAMEID = "gameid";
    protected const string RANKING_LAMBDA_PARAM_FILTER_COUNTRY = "filter_country";
    protected const string RANKING_LAMBDA_PARAM_FILTER_LEVEL = "filter_level";
    protected const string RANKING_LAMBDA_PARAM_FILTER_IDS = "filter_ids";
    protected const string RANKING_LAMBDA_PARAM_YRID = "yrid";
    protected const string RANKING_LAMBDA_PARAM_STARTINDEX = "start_index";
    protected const string RANKING_LAMBDA_PARAM_NBRESULTS = "nb_results";
    
    /// <summary>
    /// Field names read from reply JSON. They are public so other classes can read the same fields.
    /// </summary>
    public const string RANKING_LAMBDA_FIELD_NBPLAYERS = "nb_players";
    public const string RANKING_LAMBDA_FIELD_USERRANK = "rank";
    public const string RANKING_LAMBDA_FIELD_PLAYERS = "players";
    public const string RANKING_LAMBDA_FIELD_STARTINDEX = "start_index";
    public const string RANKING_LAMBDA_FIELD_YRID = "yrid";
    public const string RANKING_LAMBDA_FIELD_SCORE = "score";
    public const string RANKING_LAMBDA_FIELD_RUNLOG = "runlog";
    public const string RANKING_LAMBDA_FIELD_NAME = "username";
    public const string RANKING_LAMBDA_FIELD_COUNTRY = "country";
    public const string RANKING_LAMBDA_FIELD_STANCE = "stance";
    public const string RANKING_LAMBDA_FIELD_FBID = "fbid";
    public const string RANKING_LAMBDA_FIELD_CUSTOMIZATION = "customization_";
    public const string RANKING_LAMBDA_FIELD_REPUTATION = "reputation_";
    public const string RANKING_LAMBDA_FIELD_REPUTATION_MAX = "reputation_max_";
    public const string RANKING_LAMBDA_FIELD_STATS = "game_stats_";

    public const string RANKING_LAMBDA_FIELD_LEVEL = "jy_level_";
    
    /// <summary>
    /// Assigned only by setAWS, so a request made before that call dereferences null and throws.
    /// </summary>
    protected ISAWS __aws;
    
    // Constructeur
    //-----------------------------------------------------------
    public ISRankingModel()
    {
        Debug.Log("[ISRankingModel] creation");
    }

    // Implements Interface
    //-----------------------------------------------------------
    public override void loadDataFromXML(System.Xml.XmlNode _node)
    {
        Debug.Log("[ISRankingModel] loadDataFromXML");
    }
    /// <summary>
    /// The body is empty, so any override data passed here is ignored.
    /// </summary>
    public override void overrideData(string _dataSet, Dictionary<string, string> _attributes)
    {
        
    }

	// Override
	//-----------------------------------------------------------
	public void setAWS(ISAWS _aws) { __aws = _aws; }

	// Action
    //-----------------------------------------------------------
    public void getOverview(int _gameId, string _eventCode, string _userId, string _filterCountry, int _filterLevel, string _filterIds, Action<int, int> _callback)
    {
        // Dictionary.Add throws on a duplicate key, so each parameter must be added exactly once.
        // A null filter string is stored as a null value.
        Dictionary<string, string> args = new Dictionary<string, string>();

        args.Add(RANKING_LAMBDA_PARAM_ACTION, RANKING_LAMBDA_ACTION_GETOVERVIEW);
        args.Add(RANKING_LAMBDA_PARAM_EVENTID, _eventCode);
        args.Add(RANKING_LAMBDA_PARAM_GAMEID, _gameId.ToString());

        args.Add(RANKING_LAMBDA_PARAM_FILTER_COUNTRY, _filterCountry);
        args.Add(RANKING_LAMBDA_PARAM_FILTER_LEVEL, _filterLevel.ToString());
        args.Add(RANKING_LAMBDA_PARAM_FILTER_IDS, _filterIds);
        args.Add(RANKING_LAMBDA_PARAM_YRID, _userId);

        __aws.lambdaCall(RANKING_LAMBDA_FUNC, args, (error, payload) => {
            // Both values stay at -1 unless GetField finds their fields, so -1 reaches the
            // callback for a missing count or rank.
            int nbPlayers = -1;
            int rank = -1;
            JSONObject json = JSONObject.Create(payload);

            json.GetField(ref nbPlayers, RANKING_LAMBDA_FIELD_NBPLAYERS);
            json.GetField(ref rank, RANKING_LAMBDA_FIELD_USERRANK);
            
            _callback(nbPlayers, rank);
        });
    }
    //-----------------------------------------------------------
    public void getPage(int _gameId, string _eventCode, int _startIndex, int _nbPlayers, string _filterCountry, int _filterLevel, string _filterIds, Action<int, int, List<ISRankingPlayerInfos>> _callback)
    {
        Dictionary<string, string> args = new Dictionary<string, string>();

        args.Add(RANKING_LAMBDA_PARAM_ACTION, RANKING_LAMBDA_ACTION_GETPAGE);
        args.Add(RANKING_LAMBDA_PARAM_EVENTID, _eventCode);
        args.Add(RANKING_LAMBDA_PARAM_GAMEID, _gameId.ToString());

        args.Add(RANKING_LAMBDA_PARAM_FILTER_COUNTRY, _filterCountry);
        args.Add(RANKING_LAMBDA_PARAM_FILTER_LEVEL, _filterLevel.ToString());
        args.Add(RANKING_LAMBDA_PARAM_FILTER_IDS, _filterIds);

        // getPage gives an explicit start index and sends no user id, while getPageWithPlayer does
        // the reverse.
        args.Add(RANKING_LAMBDA_PARAM_STARTINDEX, _startIndex.ToString());
        args.Add(RANKING_LAMBDA_PARAM_NBRESULTS, _nbPlayers.ToString());

        __aws.lambdaCall(RANKING_LAMBDA_FUNC, args, (error, payload) => {
            manageRankingCallback(payload, _callback);
        });
    }
    //-----------------------------------------------------------
    public void getPageWithPlayer(int _gameId, string _eventCode, string _userId, int _nbPlayers, string _filterCountry, int _filterLevel, string _filterIds, Action<int, int, List<ISRankingPlayerInfos>> _callback)
    {
        Dictionary<string, string> args = new Dictionary<string, string>();

        args.Add(RANKING_LAMBDA_PARAM_ACTION, RANKING_LAMBDA_ACTION_GETPAGEWITHPLAYER);
        args.Add(RANKING_LAMBDA_PARAM_EVENTID, _eventCode);
        args.Add(RANKING_LAMBDA_PARAM_GAMEID, _gameId.ToString());

        args.Add(RANKING_LAMBDA_PARAM_FILTER_COUNTRY, _filterCountry);
        args.Add(RANKING_LAMBDA_PARAM_FILTER_LEVEL, _filterLevel.ToString());
        args.Add(RANKING_LAMBDA_PARAM_FILTER_IDS, _filterIds);
        args.Add(RANKING_LAMBDA_PARAM_YRID, _userId);
        // No start index is sent here, so the page position comes back in the reply's start_index
        // field, which manageRankingCallback reads.
        args.Add(RANKING_LAMBDA_PARAM_NBRESULTS, _nbPlayers.ToString());

        __aws.lambdaCall(RANKING_LAMBDA_FUNC, args, (error, payload) => {
            manageRankingCallback(payload, _callback);
        });
    }
    //-----------------------------------------------------------
    protected void manageRankingCallback(string _payload, Action<int, int, List<ISRankingPlayerInfos>> _callback)
    {
        // These defaults are what the callback receives for a null or empty payload: -1 players,
        // start index 0 and a null list. Callers must therefore handle a null list.
        int nbPlayers = -1;
        int startIndex = 0;
        List<ISRankingPlayerInfos> playerList = null;
        
        if (!string.IsNullOrEmpty(_payload))
        {
            JSONObject json = JSONObject.Create(_payload);

            json.GetField(ref nbPlayers, RANKING_LAMBDA_FIELD_NBPLAYERS);
            json.GetField(ref startIndex, RANKING_LAMBDA_FIELD_STARTINDEX);
            // start_index is 0-based while displayed ranks are 1-based, so a start_index of 20
            // gives the first row rank 21.
            playerList = createPlayerInfosFromJSON(json, startIndex+1); // Carefull, 0-based index
        }
        
        _callback(nbPlayers, startIndex, playerList);
    }
    //-----------------------------------------------------------
    protected List<ISRankingPlayerInfos> createPlayerInfosFromJSON(JSONObject _json, int _startRank)
    {
        JSONObject playersJson = _json.GetField(RANKING_LAMBDA_FIELD_PLAYERS);
        // A missing players field, or one with no list, falls back to an empty list. The result is
        // then an empty list rather than null.
        List<JSONObject> listPlayers = (playersJson != null && playersJson.list != null) ? playersJson.list : new List<JSONObject>();
        List<ISRankingPlayerInfos> list = new List<ISRankingPlayerInfos>();
        int rank = _startRank;
        
        for (int i = 0; i < listPlayers.Count; i++)
        {
            // The rank rises by one per entry in reply order, so a start rank of 21 with three
            // players gives ranks 21, 22 and 23.
            ISRankingPlayerInfos playerValues = new ISRankingPlayerInfos(listPlayers[i], rank);
            list.Add(playerValues);
            rank++;
        }
        
        return list;
    }
}
