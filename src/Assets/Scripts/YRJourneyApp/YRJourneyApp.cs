using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;


/// <summary>
/// Main Class for the Journey App. Inherits ISApplication
/// 
/// It initialises all the plugins,
/// it contains YRJourneyUserMgr containing the user
/// YRUIController is used to display the UIScreens on the device
/// 
/// 
/// </summary>
public class YRJourneyApp: ISApplication
{
	//! These are the actions that can be done using a deeplink (through the Admin or Advertising Area).
	public const string DEEP_LINK_ACTION_OPEN_URL = "open_url";
	public const string DEEP_LINK_ACTION_OPEN_APPSTORE = "open_appstore";
	public const string DEEP_LINK_ACTION_GOTO_SCREEN = "goto_screen";
	public const string DEEP_LINK_ACTION_REWARD = "reward";

	/// <summary>
	/// The reward types to handle
	/// </summary>
	public const string REWARD_TYPE_LIVES = "lives";
	public const string REWARD_TYPE_YRC = "yrc";
	public const string REWARD_TYPE_SHOPITEM = "shopitem";
	public const string REWARD_TYPE_LEVEL = "level";

	//! The types of shop item categories.
	public const string SHOP_CATEGORY_BODYBOARD = "bodyboard";
	public const string SHOP_CATEGORY_WETSUIT = "wetsuit";
	public const string SHOP_CATEGORY_BODYBOARD_FINS = "bodyboard_fins";
	public const string SHOP_CATEGORY_TSHIRT = "tshirt";
	
	//! constants to use to find out what type of item it is
	public const string PERMISSION_TYPE_REGION = "locationregion";
	public const string PERMISSION_TYPE_TRICK = "surfenginetrick";
	public const string PERMISSION_TYPE_SHOPITEM = "shopitem";

	//! Access denied any reason
	public const int ACCESS_DENIED_NEED_UPDATE = -1000;
	
	//! The data objects handled by the JourneyApp
	protected YRUIController __uiCtrl;
	protected YRJourneyUserMgr __userMgr;
	protected ISFacebook __fbMgr;
	protected ISAWS __aws;
	protected ISCommunity __isCommunity;
	

	//! These objects are the plugins created to be used each time a function is required on the client side.
	protected ISPermission __pluginPermission;
	protected ISShop __pluginShop;
	protected ISSurfAtlas __pluginSurfAtlas;
	
	protected ISJourney __pluginJourney;
	protected ISSurfEngine __pluginEngine;
	protected ISTutorial __pluginTutorial;
	
	//! For the concept edition: gives SolmeVan backgrounds to the user
	protected YRMaterialFactory __materialFactory;
	
	//! callback functions for the Boutique if the user wants to buy an item.
	protected System.Action<int> __cbBuyBossWave;
	protected System.Action<int> __cbBuyShopItem;
	
	/// <summary>
	/// Facebook Init flag. If true, wait for FB to init before log in.
	/// </summary>
	protected bool __waitForFBInit = false;
	/// <summary>
	/// If true, Facebook is initialised.
	/// </summary>
	protected bool __fbInitOk = false;

	/// <summary>
	/// This is the message that can be sent to the players coming from the admin area
	/// </summary>
	protected List<YRJourneyAdminMsg> __adminMsg;
	protected int __currentAdminMsg;

	//! Video Ads reward
	protected YRJourneyVideoAdMgr __videoAdMgr;

	public static YRJourneyApp Instance = null;
	public YRJourneyApp() : base()
	{
		Instance = this;
		
		__userMgr = new YRJourneyUserMgr(this);
		
		__materialFactory = new YRMaterialFactory();
	}
	
	//used in the Tasker Android app which loads in the background to try to force the app to send data everyday to the server.
	public void tryToSyncChanges()
	{
		__userMgr.tryToSyncChanges(false);	
	}
	
	//! inits the plugins and objects needed in the JourneyApp.
	protected override void initThirdPartyTools(){
		//! AWS initialisation. Provides Dynamo DB tables handling.
		__aws = new ISAWS();
		__aws.init("YOUR_AWS_IDENTITY_POOL_ID", GameConfig.GetAWSEndPoint());
		

		//! FB initialisation. Provides Facebook login on iOS and Android.
		__waitForFBInit = true;
		__fbInitOk = false;
		__fbMgr = new ISFacebook();
		__fbMgr.init(onFBInit);
	}
	
	public bool waitForFB()
	{
		return __waitForFBInit;
	}
	
	public bool isFBInit()
	{
		return __fbInitOk;
	}
	
	protected void onFBInit()
	{
		__fbInitOk = true;
	}
	
	public void initNext()
	{
		__waitForFBInit = false;
		
		//! Community SDK initialiation. Provides YRC transaction handling.
		__isCommunity = new ISCommunity(__aws, false);
		__userMgr.initISCommunity(__isCommunity);
		
		//! Unity Ad Initialisation. Provides videos which can be rewarded to players.
		__videoAdMgr = new YRJourneyVideoAdMgr(this);
		__videoAdMgr.init();

		//! initialisation of Apple KeyChain and deviceId
		GameConfig.InitThirdPartyTools();
		
		//! get the environment on amazon
		GameConfig.Init();
		
		
		__userMgr.init(__fbMgr, __aws);


		AnalyticsManager.Instance.SessionStart();
		__userMgr.tryLogin();
	}
	
	//! This fonction is an override from the ISApplication
	//! This is used to get the user accross every plugin
	protected override void initPlugins(){
		YRJourneyUser user = __userMgr.getUser();

		//! the plugin permission handles YRC and the Regions unlocked by the player
		__pluginPermission = addPlugin(YRJourneyPluginFactory.Create("permission")) as ISPermission;
		user.addPlugin(__pluginPermission.getShortName(), __pluginPermission.getUser());

		//! the plugin Shop handles in game item purchases
		__pluginShop = addPlugin(YRJourneyPluginFactory.Create("shop")) as ISShop;
		user.addPlugin(__pluginShop.getShortName(), __pluginShop.getUser());

		//! the SurfAtlas plugin handles the spots datas (which can be used for event, current wind and weather info etc)
		__pluginSurfAtlas = addPlugin(YRJourneyPluginFactory.Create("surfatlas")) as ISSurfAtlas;
		user.addPlugin(__pluginSurfAtlas.getShortName(), __pluginSurfAtlas.getUser());
		
		//! the journey plugin handles the user's progression in the game
		__pluginJourney = addPlugin(YRJourneyPluginFactory.Create("journey")) as ISJourney;
		user.addPlugin(__pluginJourney.getShortName(), __pluginJourney.getUser());
	
		//! ths surfengine plugin contains all the global configuration for the rider and its controls.
		__pluginEngine = addPlugin(YRJourneyPluginFactory.Create("surfengine")) as ISSurfEngine;
		user.addPlugin(__pluginEngine.getShortName(), __pluginEngine.getUser());
		
		//! the tutorial plugin handles which tutorials have been done by the user.
		__pluginTutorial = addPlugin(YRJourneyPluginFactory.Create("tutorial")) as ISTutorial;
		user.addPlugin(__pluginTutorial.getShortName(), __pluginTutorial.getUser());
			
	}

	//! inits the UI
	protected override void initUI()
	{
		
		__uiCtrl = Singleton<YRUIController>.Instance;
		__uiCtrl.init(this);
	
		__uiCtrl.showScreen_HomeEmpty();
		__uiCtrl.showLoadingScreen();
	}
	
	//! used to launch the game.
	public void start(){
		init();
	}
	
	/// <summary>
	/// true if the user is incognito
	/// </summary>
	/// <returns></returns>
	public bool isUserIncognito()
	{
		return __userMgr.isUserIncognito();
	}
	
	//! The start can be split in several ways (first start for example).
	//! However, we control initialisation using the AWS calls. So it is the job of the YRJourneyUserMgr to know how to handle
	//! and which function to call On initialisation for AWS !
	public void tryLoginBack( List<YRJourneyAdminMsg> _msg = null){
		__adminMsg = _msg;
		if (isUserSignedIn()){
			initLifeManager();
		}

		Debug.LogError("START, let's go to either the sign in page or home");
		showSignInOrHome();
	}
	
	
	/// <summary>
	/// Check wether the user is already signed in or not
	/// </summary>
	/// <returns></returns>
	public bool isUserSignedIn()
	{
		return __userMgr.isUserSignedIn();
	}
	
	/// <summary>
	/// shows to the player either the sign in or the homepage if the player is already signed in.
	/// </summary>
	public void showSignInOrHome()
	{
		bool isSignedIn = isUserSignedIn();
		if (isSignedIn)
		{
			Debug.LogError("the user is already signedin");
		}
		else
		{
			Debug.LogError("user is not signed in");
		}
		__uiCtrl.showScreen_Home(isSignedIn);
		__uiCtrl.hideLoadingScreen();
	}
	
	//! if the admin has sent one or many messages at once, we consume these messages here.
	public void consumeAdminMsg()
	{
		Debug.LogError ("Let's consume the admin messages");
		if (__adminMsg != null){
			//First we consume all the rewards in case of multi messages
			for(int i=0; i<__adminMsg.Count; i++)
			{
				string type = __adminMsg[i].getRewardType();
				string param1 = __adminMsg[i].getParam1();
				string param2 = __adminMsg[i].getParam2();
				giveRewardToUser(type, param1, param2, "_admin");
			}
			
			__currentAdminMsg = 0;
			
			consumeNextAdminMsg();
		}
	}
	
	//! show a popup
	protected void consumeNextAdminMsg()
	{
		if (__currentAdminMsg < __adminMsg.Count)
		{
			string comment = __adminMsg[__currentAdminMsg].getComment();
			__currentAdminMsg ++;
			
			//Do we have a comment to display?
			if (comment != string.Empty)
			{
				//Show the popup
				Singleton<UIController>.Instance.SkipFadeInOuts();
				__uiCtrl.showPopupInformation("login_popup_adminmsg_title", comment, consumeNextAdminMsg);
			}
			else
			{
				//No comment, go to next admin msg
				consumeNextAdminMsg();
			}
		}
		else
		{
			__adminMsg.Clear();
		}
	}
	
	//! start FB log in
	public void launchSignIn(){
		__uiCtrl.showLoadingScreen();
		__userMgr.launchSignIn("graph.facebook.com");
	}
	
	//! for incognito users who wants to link to facebook, start this function here.
	public void linkAccountToFacebook()
	{
		__uiCtrl.showLoadingScreen();
		__userMgr.linkAccountToFacebook();
	}
	public void linkAccountToFacebookOver(bool _success)
	{
		__uiCtrl.hideLoadingScreen();
		__uiCtrl.onUserAccountWarningConfirmBack();
	}
	
	//! incognito log in on device
	public void skipSignIn(){
		__uiCtrl.showLoadingScreen();
		__userMgr.skipSignIn();
	}
	
	//!sign out the user.
	public void launchSignOut(){
		__userMgr.signOut();
		__userMgr.resetUserData();
		showSignInOrHome();
	}
	
	//! save the transaction with the amazon server
	public void saveBankTransaction(int _reward, float _totalPaid, string _currency, 
					string _moreParam1 = "", string _moreParam2 = "")
	{
		__isCommunity.saveBankTransaction(getUserId(), _reward, _totalPaid, _currency, _moreParam1, _moreParam2);
	}
	
	//! get the user's id on AWS
	public string getUserId()
	{
		return __userMgr.getUserId();	
	}

	//! the user's identity on AWS (Cognito)
	public string getUserAWSId()
	{
		return __aws.getIdentity();
	}
	

	public void playJourney()
	{
		Dictionary<string, Dictionary<string, string>> rewards = SwrveEventManager.GetSWRVEResources();
		overrideApplicationData(rewards);
		Singleton<YRUIController>.Instance.showScreen_WorldMap("");
		executeDeepLinkAction();
	}

	public void openAppPage()
	{

		String appUrl = GameConfig.GetAppUrl();
		ISUtils.OpenUrl(appUrl);
	}
	

	/// <summary>
	/// Help us to implement advertising and player notification using URL Actions. The other function is executeDeeplinkAction($_actionwithparams) in ISApplication
	/// </summary>
	public override void executeDeepLinkAction()
	{
		if (__deepLinkAction != ""){
			
			Debug.Log("[executeDeepLinkAction] Action="+__deepLinkAction+
					", Param1="+__deepLinkParam1+", Param2="+__deepLinkParam2);
			
			switch(__deepLinkAction)
			{
			case DEEP_LINK_ACTION_OPEN_URL:
				if (__deepLinkParam1 != "")
				{
					ISUtils.OpenUrl(__deepLinkParam1);
				}
				else
				{
					Debug.LogWarning("[executeDeepLinkAction] action open_url missing param1=url");
				}
				break;
				
			case DEEP_LINK_ACTION_OPEN_APPSTORE:
				openAppPage();
				break;
				
			case DEEP_LINK_ACTION_GOTO_SCREEN:
				if (__deepLinkParam1 != "")
				{
					if (__deepLinkParam1.ToUpper() == "REGIONMAP")
					{
						string region = __deepLinkParam2;
						int access = userCanAccessRegion(region);
						if (access != 0)
						{
							__deepLinkParam1 = "WORLDMAP";
						}
					}
					
					Singleton<YRUIController>.Instance.showScreen(__deepLinkParam1, __deepLinkParam2, __deepLinkParam3);
				}
				else
				{
					Debug.LogWarning("[executeDeepLinkAction] action goto_screen missing param1=name of the screen");
				}
				break;
				
			case DEEP_LINK_ACTION_REWARD:
				giveRewardToUser(__deepLinkParam1, __deepLinkParam2, __deepLinkParam3);
				break;

			default:
				Debug.LogWarning("[executeDeepLinkAction] Unknown action:"+__deepLinkAction);
				break;
			}
		}
		
		resetDeepLinkAction();
	}
	
	//! add yrc to user in plugin permission
	public void addYRCToUser(int _amount, string _productId){
		__pluginPermission.addYRCToUser(_amount, _productId);
	}
	
	
	//! an item in game is bought, we need to update the user info on what the user is using at the moment.
	public void equipShopItem(string _itemId)
	{
		ISShopItem item = getShopItem(_itemId);
		if (item != null)
		{
			//! add the item as used in the surf engine to display it
			__pluginEngine.equipItemOnUser(item.getType(), item.getSubType(), item.getCode());
		}
	}

	
	//! user takes off the item and need to update this in the engine plugin
	public void takeoffShopItem(string _itemId)
	{
		ISShopItem item = getShopItem(_itemId);
		if (item != null)
		{
			//! take it off for the surf engine to display it
			__pluginEngine.takeoffItemOnUser(item.getType(), item.getSubType());
		}
	}
	
	//! check if the user has an item or not
	public bool isShopItemUsed(string _item){
		return __pluginEngine.isItemUsedOnUser(_item);	
	}
	
	//! get the user's configurated rider from the surfEngine
	public YRRiderConfiguration getRiderConfiguration(){
		 return __pluginEngine.getUserConfiguration();
	}
	

	//! check if the user has completed the tutorial
	public bool isTutorialDoneByUser(string _code){
		return __pluginTutorial.isTutorialDoneByUser(_code);	
	}
	
	//! the tutorial has been done, sets the plugin's info.
	public void addTutorialDoneByUser(string _code){
		__pluginTutorial.addTutorialDoneByUser(_code);	
	}
	
	public void checkToGiveNewLivesToUser()
	{
		__pluginJourney.checkToGiveNewLivesToUser();
	}

	//! inits the lifeManager which is in charge of managing how many lives the player owns and update the counter in real time if required
	public void initLifeManager()
	{
		checkToGiveNewLivesToUser();
		if (getUserNbLives() < ISJourney.CONFIG_USER_LIVES_MAX)
		{
			LifeManager.Instance.startCheck();
		}
	}
	
	///<summary>
	/// Get the time remaining (in second) to have all the lives.
	///</summary>
	public int getTimeRemaningToAllLives()
	{
		return __pluginJourney.getTimeRemaningToAllLives();
	}

	///<summary>
	/// Get the time remaining (in second) to have 1 more life.
	///</summary>
	public int getTimeRemainingToNewLife()
	{
		return __pluginJourney.getTimeRemainingToNewLife();
	}
	
	//! gets the user's lives
	public int getUserNbLives()
	{
		return __pluginJourney.getNbLives();
	}
	
	//! give any possible reward request to the user. To implement new rewards in the game:
	//! add a new REWARD_TYPE_XXX : string;
	//! add in the switch a new case : REWARD_TYPE_XXX;  etc..
    public void giveRewardToUser(string _type, string _param, string _extraParam = "", string _transactionSuffix = "")
    {
        switch (_type)
        {
            case REWARD_TYPE_LIVES:
                int lives = int.Parse(_param);
                if (lives > 0)
                {
                    addUserLives(lives);
                    if (_transactionSuffix == "")
                    {
                        string  text = Localization.instance.Get("common_reward_content_lives").Replace("%n", lives.ToString());
                    	Singleton<UIController>.Instance.SkipFadeInOuts();
                        __uiCtrl.showPopupInformation("common_reward_title", text, null);
                    }
                }
                else
                {
                    Debug.LogWarning("[giveRewardToUser] bad quantity to give lives to user");
                }
                break;

            case REWARD_TYPE_YRC:
                lives = int.Parse(_param);
                if (lives > 0)
                {
                    addYRCToUser(lives,"reward"+_transactionSuffix);
                    if (_transactionSuffix == "")
                    {
                        string text = Localization.instance.Get("common_reward_content_yrc").Replace("%n", lives.ToString());
                    	Singleton<UIController>.Instance.SkipFadeInOuts();
                        __uiCtrl.showPopupInformation("common_reward_title", text, null);
                    }
                }
                else
                {
                    Debug.LogWarning("[giveRewardToUser] bad quantity to give YR Cash to user");
                }
                break;

            case REWARD_TYPE_SHOPITEM:
                if (_param != "")
                {
                    __pluginPermission.addItemToUser(REWARD_TYPE_SHOPITEM, _param);
                    if (_transactionSuffix == "")
                    {
                        string text = Localization.instance.Get("common_reward_content_shopitem").Replace("%n", _extraParam);
                    	Singleton<UIController>.Instance.SkipFadeInOuts();
                        __uiCtrl.showPopupInformation("common_reward_title", text, null);
                    }
                }
                else
                {
                    Debug.LogWarning("[giveRewardToUser] product id of the product is empty");
                }
                break;
                
            case REWARD_TYPE_LEVEL:
                if (_param != "")
                {
                    int level = int.Parse(_param);
                    if (level > __pluginJourney.getUserLevel())
                    {
                        setUserLevel(level);
                        if (_transactionSuffix == "")
                        {
                            string text = Localization.instance.Get("common_reward_content_level").Replace("%n",_extraParam);
                        	Singleton<UIController>.Instance.SkipFadeInOuts();
                        __uiCtrl.showPopupInformation("common_reward_title", text, null);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("[giveRewardToUser] the user is already at a higher level");
                    }
                }
                else
                {
                    Debug.LogWarning("[giveRewardToUser] level is empty");
                }
                break;
                
            default:
                Debug.LogWarning("[giveRewardToUser] unknown type of reward: " + _type);
                break;
        }
    }
	
	///<summary>
    /// Get permission of the user to access a region
    ///</summary>
    public int userCanAccessRegion(string _regionId)
	{
	    int access = 0;
	
	    //Does the user have unlocked it on YRJ?
	    access = __pluginPermission.userCanAccessItemStatus(PERMISSION_TYPE_REGION, _regionId);
	    if (access == 0)
	    {
	        //Are we sure the region is avaiable? Maybe the user has unlocked it on YRI but the app is in the previous version.
	        bool isAvailable = GameConfig.IsRegionAvailable(_regionId);
	        if (!isAvailable)
	        {
	            access = ACCESS_DENIED_NEED_UPDATE;
	        }
	    }
	
	    return access;
	}
	
	//! Get the code of the next Region based on a given region code
	public string getNextRegionCode(string _region)
	{
		return __pluginJourney.getNextRegionCode(_region);
	}
	
	//! Get the code of the regionId of a match with levelId
	public string getRegionCodeOfLevelId(int _levelId)
	{
		return __pluginJourney.getRegionCodeOfLevelId(_levelId);
	}
	
	//! Get the name of the regionId of a match with levelId
	public string getRegionNameOfLevelId(int _levelId)
	{
		return __pluginJourney.getRegionNameOfLevelId(_levelId);
	}

	//! Get the name of the spot of a level
	public string getSpotNameOfLevelId(int _levelId)
	{
		string name = string.Empty;
		ISJourneyLevel level = getLevel(_levelId);
		if (level != null)
		{
			ISSurfAtlasSpot spot = getSpot(level.getSpotId());
			if (spot != null)
			{
				name = spot.getName();
			}
		}
		return name;
	}
	
	//!<summary> get the user's level </summary>
	public int getUserLevel()
	{
		return __pluginJourney.getUserLevel();
	}
	
	//!<summary> Compare if the user can access a level 
	// @return: true if the level is accessible </summary>
	public bool userCanAccessLevel(int _levelId)
	{
		return getUserLevel() >= _levelId;
	}
    
	//!<summary> To get the nb of stars at a level by the user </summary>
	public int getUserNbStarsAtLevel(int _levelId)
	{
		return __pluginJourney.getUserNbStarsAtLevel(_levelId);
	}
	
	//!<summary> To get the score of a level on the player </summary>
	public int getUserScoreAtLevel(int _levelId)
	{
		return __pluginJourney.getUserScoreAtLevel(_levelId);
	}


    public bool IsManeuverUnlocked(YRGameplayManeuverName maneuverName)
    {
		GameplayManeuver maneuver = GameplayManeuver.GetManeuverFromName(maneuverName);
        if (maneuver == null)
        {
            Debug.LogError("[IsTrickUnlocked] Can't get trick from this trickname : " + maneuverName);
            return false;
        }

				
        if (maneuver.UnlockedAtSpot == 0) return true;

        return (userCanAccessLevel(maneuver.UnlockedAtSpot));
    }
	
	//! Check if a booster is locked
	public bool IsBoosterLocked(string boosterName)
	{
		if (boosterName.Equals("boost_tube") || boosterName.Equals("boost_tube_max"))
		{
			return !userCanAccessLevel(104);
		}
		else if (boosterName.Equals("boost_trick") || boosterName.Equals("boost_trick_max"))
		{
			return !userCanAccessLevel(203);
		}
		return true;
	}

	//! save a result after a challenge, update the user's info.
	public void saveChallengeResult(int _levelId, int _nbStars, int _score, string _reason = "", float _ridingTime = 0.0f)
	{
		ISJourneyLevel level = __pluginJourney.getLevel(_levelId);
		string region = level.getRegion();
		if (_nbStars > 0)
		{
			//Player won --> save result and update user level
			__pluginJourney.updateUserLevelResult(_levelId, _nbStars, _score);
			int nextLevelId = level.getNextLevelId();
			if (nextLevelId < 0)
			{
				//Get first level of next region
				string nextRegion = getNextRegionCode(region);
				if (nextRegion != string.Empty)
				{
					nextLevelId = __pluginJourney.getFirstLevelIdInRegion(nextRegion);
					setUserLevel(nextLevelId);
				}
			}
			else
			{
				setUserLevel(nextLevelId);
			}
		}
		else
		{
			//Player lost
			removeUserLives(1);
			AnalyticsManager.Instance.GameLifeLost(region, _levelId);
		}
		
		AnalyticsManager.Instance.NavChallengeResult(region, _levelId, _score, _nbStars, _reason, _ridingTime);
	}

	//!<summary> sets the user level after the challenge when won </summary>
	protected void setUserLevel(int _levelId)
	{
		__pluginJourney.setUserLevel(_levelId);
		__pluginPermission.setUserLevel(_levelId);
	}

	//!<summary> adds lives to a user </summary>
	public void addUserLives(int _number = 1)
	{
		__pluginJourney.addLives(_number);
	}
	
	//!<summary> removes lives to a user </summary>
	public void removeUserLives(int _number = 1)
	{
		__pluginJourney.removeLives(_number);
	}

	//!<summary>
	//! Buy a lives from the pluginPermission
	//! Which updateUser on the plugin journey so the life is auto added to the user
	//! return error code, 0 = success
	//!</summary>
	public int buyLives(string _packId)
	{
		int ret = 0;
		int price = GameConfig.LivesGetPrice(_packId);
		if (price > 0)
		{
			ret = __pluginPermission.buy(price, REWARD_TYPE_LIVES, _packId);
			if (ret == 0)
			{
				int lives = GameConfig.LivesGetNbLives(_packId);
				addUserLives(lives);
			}
		}
		return ret;
	}

	//!<summary>
	//! Buy multiple boost from the pluginPermission
	//! @return error code, 0 = success
	//!</summary>
	public int buyBoosts(List<Booster> _boosts, bool _addExtraWave = false)
	{
		List<int> prices = new List<int>();
		List<string> categories = new List<string>();
		List<string> descriptions = new List<string>();
		for (int i = 0; i < _boosts.Count; i ++)
		{
			prices.Add(_boosts[i].Price);
			categories.Add("boost");
			descriptions.Add(_boosts[i].BoosterId);
		}
		if (_addExtraWave)
		{
			prices.Add(GameConfig.GetPriceBossExtraWave());
			categories.Add("boss");
			descriptions.Add("boss_extra_wave");
		}
		
		int ret = 0;
		ret = __pluginPermission.buyMulti(prices, categories, descriptions);
		
		return ret;
	}

	//!<summary>
	//! Buy skipping boss heat run to have same score as the opponent.
	//! Needs to have an active boss heat and that the user has not started the 2nd run.
	//! @return >0 error code, 0 = success
	//!</summary>
	public int buySkipHeatBossRun()
	{
		int ret = 0;
		ISHeat heat = getCurrentJourneyBossHeat();
		if (heat != null)
		{
			if (!heat.isPlayerDone(1))
			{
				//So far so good.
				int price = GameConfig.GetPriceBossSkipWave();
				ret = __pluginPermission.buy(price, "boss", "boss_skip_wave");
				if (ret == 0)
				{
					heatBotPlayRunBoost();
				}
			}
			else
			{
				ret = -4; //Bad category
			}
		}
		else
		{
			ret = -4; //Bad category
		}
		
		return ret;
	}
	
	//!<summary>
	//! Get the level the player has unlocked the trick at
	//!</summary>
	public int getTrickLevelOn(string _trickId)
	{
		return __pluginPermission.getItemLevel(PERMISSION_TYPE_TRICK, _trickId);
	}
	
	//!<summary>
	//! Get the date when the player has unlocked the region
	//!</summary>
	public DateTime getRegionDateOn(string _regionId)
	{
		return __pluginPermission.getItemDateOn(PERMISSION_TYPE_REGION, _regionId);
	}

	/// <summary>
	/// Gets region which matches this regionid
	/// </summary>
	public ISJourneyRegion findRegion(string _regionId)
	{
		return __pluginJourney.findRegion(_regionId);
	}
	
	/// <summary>
	/// Gets the status of the levels of a region.
	/// </summary>
	public List<int> getLevelStatusForRegion(ISJourneyRegion _region)
	{
		List<int> status = __pluginJourney.getLevelStatusForRegion(_region);
		return status;
	}
	
	//!<summary>
	//! Get all the regions
	//!</summary>
	public Dictionary<string, ISJourneyRegion> getRegions()
	{
		return __pluginJourney.getRegions();
	}

	//!<summary>
	//! Get level datas from its id
	//!</summary>
	public ISJourneyLevel getLevel(int _levelId)
	{
		return __pluginJourney.getLevel(_levelId);
	}

	//!<summary>
	//! Get SurfAtlas Spot from its Id
	//!</summary>
	public ISSurfAtlasSpot getSpot(int _spotId)
	{
		return __pluginSurfAtlas.getSpot(_spotId);
	}

	//!<summary>
	//! Get a rider from its ID
	//!</summary>
	public ISSurfAtlasRider getRider(string _riderId)
	{
		return __pluginSurfAtlas.getRider(_riderId);
	}

	
	//!<summary>
	//! Get challenge of a level
	//!</summary>	
	public ISJourneyChallenge getLevelChallenge(int _levelId)
	{
		return __pluginJourney.getLevelChallenge(_levelId);
	}
	
	//!<summary>
	//! Get Trick from its Id
	//!</summary>
	public ISSurfEngineTrick getTrick(string _code)
	{
		return __pluginEngine.getTrick(_code);
	}

	//!<summary>
	//! Get the name of the code.
	//!</summary>
	public string getTrickName(string _code)
	{
		ISSurfEngineTrick trick = getTrick(_code);
		if (trick != null) {
			return trick.getName();
		}
		return "unkwown";
	}

	//!<summary>
	//! Get the last region unlocked
	//!</summary>
	public string getUserLastRegionUnlocked()
	{
		return __pluginJourney.getLastRegionUnlocked();
	}

	///<summary>
	/// get the user's current boss heat to play
	///</summary>
	public ISHeat getCurrentJourneyBossHeat()
	{
		if (isUserSignedIn())
		{
			return __pluginJourney.getUserCurrentHeat();
		}
		return null;
	}
	
	///<summary>
	/// ends the user's current boss heat and saves the result
	///</summary>
	public bool endJourneyBossHeat(int _levelId)
	{
		ISHeat heat = getCurrentJourneyBossHeat();
		bool win = heat.isPlayerAtWinner(0);
		int nbStars = win ? 3 : 0;
        int score = win ? 1 : 0;
		saveChallengeResult(_levelId, nbStars, score);
		__pluginJourney.setUserCurrentHeat(null);
		
		string region = getRegionNameOfLevelId(_levelId);
		AnalyticsManager.Instance.NavCompetitionResult(region, _levelId, score);
		if (!win)
		{
			AnalyticsManager.Instance.GameLifeLost(region, _levelId);
		}

		return win;
	}

	///<summary>
	/// Start a heat for the user who must win vs the current local rider of the boss' spot.
	///</summary>
	public ISHeat startJourneyBossHeat(int _levelId)
	{
		ISHeat heat = new ISHeat(_levelId, "final", 0);
		
		ISJourneyLevel level = getLevel(_levelId);
		ISSurfAtlasSpot spot = getSpot(level.getSpotId());
		heat.setSpot(spot);
		
		ISJourneyChallenge challenge = getLevelChallenge(_levelId);
		heat.setScoreTo10(challenge.getHeatScoreFor10());
		
		heat.addPlayer("me", Localization.Localize("boss_heat_score_txt_you"), "none");
		
		string riderId = makeSureRiderExists(spot.getLocalRider());
		ISSurfAtlasRider rider = getRider(riderId);
		heat.addPlayer("bot", rider.getFullName(), riderId);
		float _scoreMin = challenge.getBossScoreMin();
		float _scoreMax = challenge.getBossScoreMax();
		heat.botSetScores(1, _scoreMin, _scoreMax, true);
		
		heat.start();
		
		__pluginJourney.setUserCurrentHeat(heat);
		
		return heat;
	}
	
	//! Replace the riderid by a default one in case the rider is not available in the app
	public string makeSureRiderExists(string _code)
	{
		if (!UIScreenLocationChallenge.RiderTextureExists(_code))
			_code = "default_rider";
		
		ISSurfAtlasRider rider = getRider(_code);
		if (rider == null)
			_code = "default_rider";
		
		return _code;
	}
	
	//!<summary>
	//! user's heat is saved
	//!</summary>
	public void saveJourneyBossHeat()
	{
		__pluginJourney.userCurrentHeatHasChanged();
	}
	
	//!<summary>
	//! The user did the final stage (jump/catch/land). So here we set the score of the rider (the user)
	//!</summary>
	public void addScoreJourneyBossHeat(int _score, bool _isExtraWave = false)
	{
		ISHeat heat = getCurrentJourneyBossHeat();
		if (heat != null)
		{
			if (!_isExtraWave)
			{
				heat.addRun(0, _score, true);
			}
			else
			{
				heat.replaceLowestRun(0, _score, true);
			}
			saveJourneyBossHeat();
		}
	}
	
	//!<summary>
	//! The extra wave has been done. So the rider (the user) gets the bot new score
	//!</summary>
	public bool heatBotPlayRunBoost()
	{
		bool ret = false;
		ISHeat heat = getCurrentJourneyBossHeat();
		if (heat != null)
		{
			ret = heat.botPlayRunBoost(1);
			saveJourneyBossHeat();
		}
		return ret;
	}

	
	//!<summary>
	//! The tricklist sorted by level (not alphabetically)
	//!</summary>
	public List<ISSurfEngineTrick> getTrickListSortedByLevel()
	{
		List<ISSurfEngineTrick> ret = new List<ISSurfEngineTrick>();
		List<ISPermissionItem> items = __pluginPermission.getItemsFromType(PERMISSION_TYPE_TRICK, null, null, true, false);
		
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].getLevelId() > 0)
			{
				ISSurfEngineTrick tr = getTrick(items[i].getCode());
				if (tr != null)
				{
					ret.Add(tr);
				}
			}
		}
		return ret;
	}
	
	//!<summary>
	//! Check if the user has unlocked a trick
	//!</summary>
	public bool isTrickUnlocked(string _code)
	{
		return __pluginPermission.userCanAccessItem(PERMISSION_TYPE_TRICK, _code);
	}
	
	//!<summary>
	//! Get the available tricks that the user can use
	//!</summary>
	public List<string> getAvailableTricks()
	{
		List<string> ret = new List<string>();
		List<ISSurfEngineTrick> tricks = getTrickListSortedByLevel();
		for (int i = 0; i < tricks.Count; i++)
		{
			string code = tricks[i].getCode();
			bool canAccessTrick = isTrickUnlocked(code);
			if (canAccessTrick) 
			{
				ret.Add(code);
			}
		}
		return ret;
	}

	public List<string> getAvailableCameras()
	{
		return new List<string> {"CamFace", "GoPro"};
	}

	public bool isUserOwnsItem(string _itemType, string _itemId)
    {
        return __pluginPermission.isUserOwnsItem(_itemType, _itemId);

    }
	
	
	//!<summary>
	//! Check each item of the list if the user has unlocked it or not (using the plugin permission)
	//!</summary>
	public List<bool> getTrickListStatus(List<ISSurfEngineTrick> _tricks)
	{
		List<bool> ret = new List<bool>();
		for (int i = 0; i < _tricks.Count; i ++)
		{
			bool canAccessTrick = isTrickUnlocked(_tricks[i].getCode());
			ret.Add(canAccessTrick);
		}
		
		return ret;
	}
	
	//!<summary>
	//! Get the list of items from a category
	//!</summary>
	public List<ISShopItem> getShopItemsFromCategory(string _category, bool _sort = false)
	{
		return __pluginShop.getItemsFromCategory(_category, _sort);
	}
	
	//!<summary>
	//! Get the list of items's code at AWS from a category
	//!</summary>
	public List<string> getShopItemsCodeFromCategory(string _category)
	{
		return __pluginShop.getItemsCodeFromCategory(_category);
	}
	
	//!<summary>
	//! Get shop item from its Id
	//!</summary>
	public ISShopItem getShopItem(string _itemId)
	{
		return __pluginShop.getShopItem(_itemId);
	}

	//!<summary>
	//! Get the item unlock info in the plugin permission
	//!</summary>
	public ISPermissionItem findItemUnlockInfos(string _itemType, string _itemCode)
	{
		return __pluginPermission.findItem(_itemType, _itemCode);
	}
	
	//!<summary>
	//! Check if the user can access the item or not
	//!</summary>
	public bool userCanAccessItem(ISPermissionItem _item)
	{
		return __pluginPermission.userCanAccessItem(_item);
		
	}

	//!<summary>
	//! Check the price of an item in YRD from the config file
	//!</summary>
	public int getItemPriceForPurchase(string _itemType, string _itemId)
	{
		return __pluginPermission.getItemPriceForPurchase(_itemType, _itemId);
	}
	
	//!<summary>
	//! buyShopItem through the plugin permission. Check and displays to the user the progression / error with a popup.
	//!</summary>
	public void buyShopItem(string _itemId, System.Action<int> _callback)
	{
		__cbBuyShopItem = _callback;
		int ret = __pluginPermission.buyItem(PERMISSION_TYPE_SHOPITEM, _itemId, false);
		if (ret == 0){
			buyShopItem_onSuccess();
		}else if (ret == -2)
		{
			buyShopItem_onNotEnough();
		}else{
			buyShopItem_onFailure();
		}
	}
	
	//!<summary> callback for the Buy Shop Item function </summary>
	public void buyShopItem_onSuccess()
	{
		__cbBuyShopItem(0);
	}
	
	//!<summary> callback for the Buy Shop Item function </summary>
	public void buyShopItem_onFailure()
	{

		__uiCtrl.showPopupInformation("shop_popup_error_title", "shop_popup_error_content", null);	
		__cbBuyShopItem(-1);
	}	
	
	//!<summary> callback for the Buy Shop Item function </summary>
	public void buyShopItem_onNotEnough()
	{
		UIScreenPopup.ShowPopupConfirmation("popup_buylives_needcash_title", 
		                                    "popup_buylives_needcash_content", 
		                                    "common_main_btn_no", null, 
		                                    "common_main_btn_yes", 
		                                    Singleton<UIController>.Instance.ShowBuyYRD);
		__cbBuyShopItem(-2);
	}	
	
	//!<summary> check if there is an event on Item </summary>
	public bool isSpecialOnShopItems(List<string> _filter = null)
	{
		return __pluginPermission.isSpecialOnItems(GameConfig.Now(), PERMISSION_TYPE_SHOPITEM, _filter, true);
	}
	
	//!<summary>
	//! Get a list of region which has an event happening. This is used to display the event button on the world map.
	//!</summary>
	public List<string> getRegionsWithEvent()
	{
		List<int> spotIds = __pluginSurfAtlas.getSpotsWithEvent(GameConfig.Now());
		List<string> ret = new List<string>();
		for (int i = 0; i < spotIds.Count; i ++)
		{
			string regionId = __pluginJourney.getRegionCodeOfLevelWithSpot(spotIds[i]);
			if (regionId != string.Empty)
			{
				ret.Add(regionId);
			}
		}
		return ret;
	}
	
	//!<summary>
	//! Get a list of levels of a region which has an event happening. This is used to display the event button on the region map.
	//!</summary>
	public List<int> getLevelsWithEventInRegion(ISJourneyRegion _region)
	{
		List<int> ret = new List<int>();
		DateTime now = GameConfig.Now();
		List<ISJourneyLevel> levels = _region.getLevels();
		for (int i = 0; i < levels.Count; i++)
		{
			if (!levels[i].isBoss())
			{
				int spotId = levels[i].getSpotId();
				if (spotId > 0)
				{
					ISSurfAtlasSpot spot = __pluginSurfAtlas.getSpot(spotId);
					if (spot != null && spot.isEventOn(now))
					{
						ret.Add(levels[i].getId());
					}
				}
			}
		}
		return ret;
	}
	
	//!<summary> Get dictionnary of engine tricks </summary>
	public Dictionary<string, YRTrick> getEngineTricks()
	{
		return __pluginEngine.getTricks();
	}
	
	//!<summary> Get dictionnary of engine calibration </summary>
	public Dictionary<string, string> getEngineCalibration()
	{
		return __pluginEngine.getCalibration();
	}
	
	//!<summary> Get dictionnary of engine turns </summary>
	public Dictionary<string, YRTurn> getEngineTurns()
	{
		return __pluginEngine.getTurns();
	}
	
	//!<summary> Get dictionnary of tricks key configurations </summary>
	public Dictionary<string, string> getEngineTricksKeyConfig()
	{
		return __pluginEngine.getEngineTricksKeyConfig();
	}
	
	//!<summary> Get dictionnary of turns key configurations </summary>
	public Dictionary<string, string> getEngineTurnsKeyConfig()
	{
		return __pluginEngine.getEngineTurnsKeyConfig();
	}
	
	//!<summary> Get dictionnary of tricks swipe configurations </summary>
	public Dictionary<YRSwipeDirection, string> getEngineTricksSwipeConfig()
	{
		return __pluginEngine.getEngineTricksSwipeConfig();
	}
	
	//!<summary> Get the user's YRC from permission plugin </summary>
	public int getUserYRCash()
	{
		return __pluginPermission.getUserYRC();
	}
	
		
	//!<summary> To open a social media when clicking on the social media buttons
	public void openSocialMedia(string _media)
	{
		string url = GameConfig.GetSocialMediaLink(_media);
		ISUtils.OpenUrl(url);
		AnalyticsManager.Instance.RiderSocialMediaClicked("zalnonor", _media);
	}
	
	//!<summary> check if the user can use a videoad to get a reward </summary>
	public bool isVideoAdAvailable(string _rewardId)
	{
		return __videoAdMgr.isVideoAdAvailable(_rewardId);
	}
	
	//!<summary> start a video ad, if available. Rewarded on complete </summary>
	public void playVideoAd(string _rewardId)
	{
		__videoAdMgr.playVideoAd(_rewardId);
	}
}

/// <summary>
/// Plugin factory for the YRJourneyApp.
/// </summary>
public class YRJourneyPluginFactory
{
	/// <summary>
	/// Creates the specific ISPluginInterface instance according to the name
	/// </summary>
	public static ISPluginInterface Create(string _name)
	{
		switch (_name)
		{
		case "permission" : return new ISPermission();
		case "shop" : return new ISShop();
		case "surfatlas" : return new ISSurfAtlas();
		case "journey" : return new ISJourney();
		case "surfengine" : return new ISSurfEngine();
		case "tutorial" : return new ISTutorial();
		}
		
		return null;
	}
}
