#define USE_MATCHABLE

using UnityEngine;
using System;
using System.Collections;
using MatchableSDK;

/// <summary>
/// YR Matchable.
/// </summary>
public class YRMatchableMgr : MonoBehaviour
{
	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------
	
	public static YRMatchableMgr Instance;
	
	protected YRJourneyApp __app;
	protected bool __enabled;
    protected MatchableSettings __settings;
	protected string __gameVersion = string.Empty;

	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	

	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
    void Awake()
    {
        Instance = this;
    }
	public void init(YRJourneyApp _app, string _key, string _gameVersion, bool _enabled = true)
	{
		__app = _app;
		__enabled = _enabled;
		__gameVersion = _gameVersion;
		
		__settings = new MatchableSettings();
		__settings.SetCustomerKey(_key);
		__settings.SetGameVersion(_gameVersion);		
		
		Matchable.Init();
	}
	//--------------------------------------------------------------------------
	// PUBLIC METHODS
	//--------------------------------------------------------------------------
	
	public void setUserId(string _userId)
	{
		__settings.SetPlayerId(_userId);
	}
	
	//--- MetaDatas ------------------------------------------------------------

	
	//--- Events ---------------------------------------------------------------

	public void sendAction_sessionStart()
	{
		Hashtable param = new Hashtable();
		param["version"] = __gameVersion;
		sendAction("session_start", param);
	}
	public void sendAction_sessionEnd()
	{
		sendAction("session_end");
	}
	
	public void sendAction_conversionPurchase(float _price, string _currency)
	{
		Hashtable param = new Hashtable();
		param["price"] = _price;
		param["currency"] = _currency;
		sendAction("conversion_purchase", param);
	}
    
	public void sendAction_conversionAction(string _type)
	{
		Hashtable param = new Hashtable();
		param["conversion_type"] = _type;
		sendAction("conversion_action", param);
	}
	public void sendAction_retentionAction(string _type)
	{
		Hashtable param = new Hashtable();
		param["retention_type"] = _type;
		sendAction("retention_action", param);
	}
	
	public void sendAction_gameStart(string _type, string _regionCode, int _levelId)
	{
		Hashtable param = new Hashtable();
		param["game_type"] = _type;
		param["region_id"] = _regionCode;
		param["spot_id"] = _levelId;
		sendAction("game_start", param);
	}
	public void sendAction_gameResult(string _type, string _regionCode, int _levelId, bool _success)
	{
		Hashtable param = new Hashtable();
		param["game_type"] = _type;
		param["region_id"] = _regionCode;
		param["spot_id"] = _levelId;
		param["status"] = _success ? 1 : 0;
		sendAction("game_result", param);
	}
	
	public void sendAction_bossStart(string _regionCode, int _levelId)
	{
		Hashtable param = new Hashtable();
		param["region_id"] = _regionCode;
		param["spot_id"] = _levelId;
		sendAction("boss_start", param, false);
	}
	public void sendAction_bossResult(string _regionCode, int _levelId, bool _success, float _userScore1, float _userScore2, float _botScore1, float _botScore2)
	{
		Hashtable param = new Hashtable();
		param["region_id"] = _regionCode;
		param["spot_id"] = _levelId;
		param["status"] = _success ? 1 : 0;
		
		Hashtable userScore = new Hashtable();
		userScore["top_1"] = _userScore1;
		userScore["top_2"] = _userScore2;
		param["player_score"] = userScore;
		
		Hashtable botScore = new Hashtable();
		botScore["top_1"] = _botScore1;
		botScore["top_2"] = _botScore2;
		param["bot_score"] = botScore;
		
		sendAction("boss_result", param, false);
	}
    
    public void sendAction_navShop()
    {
		sendAction("nav_shop", null, false);
    }
		
    public void sendAction_navTip()
    {
		sendAction("nav_tip", null, false);
    }
	
	protected Hashtable getParamResources()
	{
		Hashtable resources = new Hashtable();
		resources["yrc"] = __app.getUserYRCash();
		resources["life"] = __app.getUserNbLives();
		
		return resources;
	}
	
	protected void sendAction(string _type, Hashtable _parameters = null, bool _addResources = true)
	{
		if(!__enabled)
		{
			return;
		}
		
		if(_parameters == null)
		{
			_parameters = new Hashtable();
		}
		
		if(_addResources)
		{
			_parameters["resources"] = getParamResources();
		}
		
#if USE_MATCHABLE
        StartCoroutine(Matchable.SendAction(_type, _parameters, delegate(MatchableResponse response) { }));
#endif
	}
	
	//--- Messages -------------------------------------------------------------
	
    public void getRecommendedAction(Action<string> _callback)
    {
		if(!GameConfig.IsOnline())
		{
			_callback(string.Empty);
			return;
		}
		
#if USE_MATCHABLE
        StartCoroutine(Matchable.GetAdvisor(delegate(MatchableResponse response){
			
			string action = string.Empty;
			if(response != null)
			{
				object actionObject = response.GetValue("advisor");
				if(actionObject != null)
				{
					action = actionObject as string;
				}
				
			}
			ISEventProcessor.QueueEvent(_callback, action);
		}));
#endif
    }
}
