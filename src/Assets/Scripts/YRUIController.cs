/*
 * Routes the game's menu navigation through one singleton that owns a controller for each screen
 * and remembers which screen is current. init builds every screen controller, hands it the view
 * component found on its screen object, and starts the replay recorder; it must run before any
 * other call, because hideAll and every showScreen_* method use those controllers. Each
 * showScreen_* method sets the current screen name and object, hides everything, adjusts the
 * shared UIController overlays, opens one controller and logs analytics. Gameplay results come
 * back through onGamePlayOver, which saves them, tags the replay with metadata and opens the
 * result screen. Static helpers build localized challenge-goal texts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class YRUIController : Singleton<YRUIController>
{
	/// <summary>
	/// Screen names stored in __currentScreen and __previousScreen. showScreen upper-cases its
	/// argument before matching these names, but gotoScreen and the In* queries compare exactly.
	/// </summary>
	public const string SCREEN_HOME			= "HOME";
	public const string SCREEN_SHOP			= "SHOP";
	public const string SCREEN_WORLDMAP		= "WORLDMAP";
	public const string SCREEN_REGIONMAP	= "REGIONMAP";
	public const string SCREEN_LEVELINFOS	= "LEVELINFOS";
	public const string SCREEN_LEVELBOSS	= "LEVELBOSS";
	public const string SCREEN_GAMEPLAY		= "GAMEPLAY";
	public const string SCREEN_TRICKS		= "TRICKS";
	public const string SCREEN_BUYLIVES		= "BUYLIVES";
	public const string SCREEN_BUYYRC		= "BUYYRC";
	
	
	/// <summary>
	/// App passed to init; most data and account calls go through it.
	/// </summary>
	protected YRJourneyApp __app;

	/// <summary>
	/// Replay recorder created in init. onGamePlayOver fills its metadata, and the upload and watch
	/// handlers read "level_id" back from it.
	/// </summary>
	protected ISVideoReplayMgr __videoReplay;
	
	/// <summary>
	/// Starts empty, so every In* query returns false until the first showScreen_* call.
	/// </summary>
	protected string __currentScreen	= String.Empty;
	/// <summary>
	/// Written only by showScreen_Shop and showScreen_Tricks, just before they overwrite the
	/// current screen. Their close handlers return to it through gotoScreen.
	/// </summary>
	protected string __previousScreen	= String.Empty;
	/// <summary>
	/// Screen object that hideCurrent and showCurrent toggle. Each showScreen_* call sets it,
	/// except the buy screens and popups.
	/// </summary>
	protected GameObject __currentGO	= null;
	
	/// <summary>
	/// Background that is shown while the current screen is hidden through hideCurrent, and turned
	/// off by hideAll and showCurrent.
	/// </summary>
	public GameObject	m_ScreenBG;
	public GameObject	m_ScreenHome;
	public GameObject	m_ScreenShop;
	public GameObject	m_ScreenWorldMap;
	public GameObject	m_ScreenRegionMap;
	public GameObject	m_ScreenLevelInfos;
	public GameObject	m_ScreenLevelBoss;
	public GameObject	m_ScreenGameplay;
	public GameObject	m_ScreenTricks;
	public AudioListener	m_audio;
	public Camera	m_camera;		//!< the Unity-UI camera
	public YRUISoundController	m_sound;
	public YRWebviewController	m_webView;

	#region Screen Controllers
	/// <summary>
	/// One controller per screen object. All are built in init and stay non-null from then on;
	/// hideAll needs that.
	/// </summary>
	protected YRHomeController		__homeCtrl;
	protected YRShopController		__shopCtrl;
	protected YRWorldMapController	__worldMapCtrl;
	protected YRRegionMapController	__regionMapCtrl;
	protected YRLevelInfosController	__levelInfosCtrl;
	protected YRLevelBossController	__levelBossCtrl;
	protected YRGamePlayController	__gamePlayCtrl;
	protected YRTricksController	__tricksCtrl;
	#endregion
	
	#region "UI Controller" public functions

	/// <summary>
	/// The controllers are created and given their views before hideAll runs, since hideAll calls
	/// hide on each of them. GetComponent returns null if a screen object lacks the matching view
	/// component, and that null is passed on to setView.
	/// </summary>
	public void init( YRJourneyApp _app )
	{
		__app = _app;
		__videoReplay = new ISVideoReplayMgr();
		// Registers onRecordingUploaded as the upload callback, so uploads report their "level_id"
		// metadata to analytics.
		__videoReplay.init( onRecordingUploaded );
		
		// Init the controllers
		__homeCtrl = new YRHomeController( YRJourneyApp.Instance, this );
		YRHomeView homeView = m_ScreenHome.gameObject.GetComponent<YRHomeView>();
		__homeCtrl.setView( homeView );
		
		__shopCtrl = new YRShopController( YRJourneyApp.Instance, this );
		YRShopView shopView = m_ScreenShop.gameObject.GetComponent<YRShopView>();
		__shopCtrl.setView( shopView );
		
		__worldMapCtrl = new YRWorldMapController( YRJourneyApp.Instance, this );
		YRWorldMapView worldMapView = m_ScreenWorldMap.gameObject.GetComponent<YRWorldMapView>();
		__worldMapCtrl.setView( worldMapView );
		
		__regionMapCtrl = new YRRegionMapController( YRJourneyApp.Instance, this );
		YRRegionMapView regionMapView = m_ScreenRegionMap.gameObject.GetComponent<YRRegionMapView>();
		__regionMapCtrl.setView( regionMapView );
		
		__levelInfosCtrl = new YRLevelInfosController( YRJourneyApp.Instance, this );
		YRLevelInfosView levelInfosView = m_ScreenLevelInfos.gameObject.GetComponent<YRLevelInfosView>();
		__levelInfosCtrl.setView( levelInfosView );
		
		__levelBossCtrl = new YRLevelBossController( YRJourneyApp.Instance, this );
		YRLevelBossView levelBossView = m_ScreenLevelBoss.gameObject.GetComponent<YRLevelBossView>();
		__levelBossCtrl.setView( levelBossView );
		
		__gamePlayCtrl = new YRGamePlayController( YRJourneyApp.Instance, this );
		YRGamePlayView gamePlayView = m_ScreenGameplay.gameObject.GetComponent<YRGamePlayView>();
		__gamePlayCtrl.setView( gamePlayView );
		
		__tricksCtrl = new YRTricksController( YRJourneyApp.Instance, this );
		YRTricksView tricksView = m_ScreenTricks.gameObject.GetComponent<YRTricksView>();
		__tricksCtrl.setView( tricksView );
		
		// Leaves every screen and the background inactive and the current screen empty. If a
		// tutorial is running, this also advances it one step.
		hideAll();
    }

	public void startScreenRecording()
	{
		__videoReplay.startRecording();
	}
	
	public void stopScreenRecording()
	{
		__videoReplay.stopRecording();
	}
	
	public bool isScreenRecordingReplayAvailable()
	{
		return __videoReplay.isReplayAvailable();
		
	}
	
	/// <summary>
	/// The video id is not used. The analytics event is named after the "level_id" metadata set by
	/// the last onGamePlayOver in the non-competition path.
	/// </summary>
	public void onRecordingUploaded( int _videoId )
	{
		// Analytics 
		String eventName = __videoReplay.getMetadataToString("level_id"); 
		AnalyticsManager.Instance.ReplayUpload(eventName); 
	}
	
	/// <summary>
	/// Plays the replay when one is available. Otherwise it shows one popup explaining why, checked
	/// in this order: recording disabled (the popup offers to enable it), device not supported, or
	/// no recording yet.
	/// </summary>
	public void watchRecording()
	{
		if( isScreenRecordingReplayAvailable() )
		{
			__videoReplay.playRecording();
			
			// Analytics 
			String eventName = __videoReplay.getMetadataToString("level_id"); 
			AnalyticsManager.Instance.ReplayWatch(eventName); 
		}
		else
		{
			if( !__videoReplay.isEnabled() )
			{
				// Choosing yes calls activateRecording. Choosing no has no callback.
				UIScreenPopup.ShowPopupConfirmation( "challenge_replay_error_title", "challenge_replay_error_content_disable", "common_main_btn_no", null, "common_main_btn_yes", activateRecording );
			}
			else if( !__videoReplay.isSupported() )
			{
				showPopupInformation( "challenge_replay_error_title", "challenge_replay_error_content_notsupported" );
			}
			else
			{
				showPopupInformation( "challenge_replay_error_title", "challenge_replay_error_content_norecording" );
			}
		}
	}
	
	public void activateRecording()
	{
		__videoReplay.enableRecording( true );
	}
	
	/// <summary>
	/// Does nothing while no screen has been shown. Otherwise it swaps the current screen for the
	/// plain background, and showCurrent reverses the swap.
	/// </summary>
	public void hideCurrent()
	{
		if( __currentGO != null )
		{
			__currentGO.SetActive( false );
			m_ScreenBG.SetActive( true );
		}
	}
	
	public void showCurrent()
	{
		if( __currentGO != null )
		{
			__currentGO.SetActive( true );
			m_ScreenBG.SetActive( false );
		}
	}
	
	/// <summary>
	/// Every screen switch calls this first. So besides hiding all screens, each switch turns the
	/// audio listener back on and, during a tutorial, moves the tutorial to its next step.
	/// </summary>
	protected void hideAll()
	{
		m_ScreenBG.SetActive( false );
		__homeCtrl.hide();
		__shopCtrl.hide();
		__worldMapCtrl.hide();
	   	__regionMapCtrl.hide();
		__levelInfosCtrl.hide();
		__levelBossCtrl.hide();
		__gamePlayCtrl.hide();
		__tricksCtrl.hide();
		
        m_audio.enabled = true;

		if(TutorialManager.InTutorial())
            TutorialManager.TutorialNextStep();
	}	
	
	/// <summary>
	/// Opens a screen by name, ignoring case. Only world map, region map, shop, tricks and the two
	/// buy screens are handled; any other name, including HOME, does nothing.
	/// </summary>
	public void showScreen( string _screen, string _param1 = "", string _param2 = "" )
	{
		switch( _screen.ToUpper() )
		{
			case SCREEN_WORLDMAP:
				showScreen_WorldMap( _param1 );
				break;
			case SCREEN_REGIONMAP:
			{
				// For region map, _param2 is an optional level id. Empty means 0, and int.Parse
				// throws on text that is not a number.
				int levelId = 0;
				if( _param2 != String.Empty )
				{
					levelId = int.Parse( _param2 );
				}
				showScreen_RegionMap( _param1, levelId );
				break;
			}
			case SCREEN_SHOP:
				showScreen_Shop( _param1 );
				break;
			case SCREEN_TRICKS:
				showScreen_Tricks( _param1 );
				break;
			case SCREEN_BUYLIVES:
				showScreen_buyLives();
				break;
			case SCREEN_BUYYRC:
				showScreen_buyYRC();
				break;
		}
	}
	
	/// <summary>
	/// Fades are skipped before the buy-lives overlay opens, unlike openBuyLives, which shows the
	/// same overlay without skipping them.
	/// </summary>
	public void showScreen_buyLives()
	{
		UIController.Instance.SkipFadeInOuts();
		UIController.Instance.ShowBuyLives();
	}
	
	/// <summary>
	/// Buying currency needs a connection. Offline, only the offline popup is shown and the store
	/// is not opened.
	/// </summary>
	public void showScreen_buyYRC()
	{
		UIController.Instance.SkipFadeInOuts();
		
		// Check online is enable for buying things ! 
		if ( !ConnexionState.IsOnlineNow() )
		{
			showPopupInformation( "common_popup_offline_title", "common_popup_offline_content" );
			return;
		}
		
		if( UIController.Instance != null )
            UIController.Instance.ShowBuyYRD();

				
	}
	
	public void showLoadingScreen()
	{
		UIController.Instance.ShowLoadingIcon();
	}
	
	public void hideLoadingScreen()
	{
		UIController.Instance.HideLoadingIcon();
	}
	
	/// <summary>
	/// Same screen setup as showScreen_Home, but the home controller opens empty. No sign-in
	/// analytics are sent and no admin message is consumed.
	/// </summary>
	public void showScreen_HomeEmpty()
	{
		Debug.Log( "[YRUIController] Show Screen Home EMPTY" );
		__currentScreen = SCREEN_HOME;
		__currentGO = m_ScreenHome;
		
		hideAll();
		UIController.Instance.SkipFadeInOuts();
		UIController.Instance.ClearScreenStack();
		UIController.Instance.HideWorldMapInterface(); 
		UIController.Instance.HideRegionBackButton();
		
		__homeCtrl.openEmpty();
	}
	
	/// <summary>
	/// Clears the UIController screen stack and hides the world-map overlay and back button, so
	/// nothing from the maps stays on top of home.
	/// </summary>
	public void showScreen_Home( bool _userSignedIn = false )
	{
		Debug.Log( "[YRUIController] Show Screen Home" );
		__currentScreen = SCREEN_HOME;
		__currentGO = m_ScreenHome;
		
		hideAll();
		UIController.Instance.SkipFadeInOuts();
		UIController.Instance.ClearScreenStack();
		UIController.Instance.HideWorldMapInterface(); 
		UIController.Instance.HideRegionBackButton();
		
		__homeCtrl.open( _userSignedIn );
		
		// Analytics 
		AnalyticsManager.Instance.NavSignIn(false);
		
		// The pending admin message is consumed only once the user is signed in.
		if( _userSignedIn )
		{
			__app.consumeAdminMsg();
		}
	}
	
	/// <summary>
	/// Remembers the screen that was current so that clickOnCloseShop can return to it. _category
	/// is passed unchanged to the shop controller.
	/// </summary>
	public void showScreen_Shop( string _category = "" )
	{
		Debug.Log( "[YRUIController] Show Screen Shop" );
		// This must be copied before __currentScreen is overwritten just below. Opening the shop
		// from the shop stores SHOP as the previous screen.
		__previousScreen = __currentScreen;
		__currentScreen = SCREEN_SHOP;
		__currentGO = m_ScreenShop;
		
		hideAll();
		UIController.Instance.SkipFadeInOuts();
		UIController.Instance.ClearScreenStack();
		UIController.Instance.HideWorldMapInterface(); 
		UIController.Instance.HideRegionBackButton();
		
		// Analytics 
		AnalyticsManager.Instance.NavQuiver();
		
		__shopCtrl.open( _category );
	}
	
	/// <summary>
	/// gotoScreen only reopens the world map or region map. If the shop was opened from any other
	/// screen, closing it hides the shop and shows nothing in its place.
	/// </summary>
	public void clickOnCloseShop() // Called from the view!
	{
		__shopCtrl.hide();
		gotoScreen( __previousScreen );
	}

	public void highlightRegionInWorldMap( String _regionCode, bool _show = true )
	{
		__worldMapCtrl.highlightRegion( _regionCode, _show );
	}
	
	/// <summary>
	/// _region is passed to the world-map controller. It is empty when the map is opened from
	/// gotoScreen or showScreen without a parameter.
	/// </summary>
	public void showScreen_WorldMap( string _region = "" )
	{
		Debug.Log( "[YRUIController] Show Screen WorldMap" );
		__currentScreen = SCREEN_WORLDMAP;
		__currentGO = m_ScreenWorldMap;
		
		hideAll();
		
		// Pushes the current currency balance to balance subscribers before the map opens, so its
		// display is up to date.
		int yrcAmount = __app.getUserYRCash();
		UserBalanceManager.CallBalanceUpdateSubscribers( yrcAmount );
		
		__worldMapCtrl.open( _region );
		
		UIController.Instance.ShowWorldMapInterface();
		UIController.Instance.HideRegionBackButton();
		// Tells the camera animator it is back on the world map. showScreen_RegionMap sets this to
		// true.
		UICameraAnimator.Instance.InRegionMap = false;

		// Analytics 
		AnalyticsManager.Instance.NavWorldMap(); 
	}
	
	/// <summary>
	/// These queries compare only the stored screen name. Buy screens and popups never change it.
	/// </summary>
	public bool InHome()
	{
		return __currentScreen == SCREEN_HOME;
	}
	
	public bool InGameplay()
	{
		return __currentScreen == SCREEN_GAMEPLAY;
	}
	
	public bool InShop()
	{
		return __currentScreen == SCREEN_SHOP;
	}
	
	public bool InWorldMap()
	{
		return __currentScreen == SCREEN_WORLDMAP;
	}
	
	public bool InRegionMap()
	{
		return __currentScreen == SCREEN_REGIONMAP;
	}
	
	public bool InLevelBoss()
	{
		return __currentScreen == SCREEN_LEVELBOSS;
	}
	
	/// <summary>
	/// Level id held for the boss popup callbacks, which take no arguments. clickOnSpot writes it
	/// just before showing a confirmation popup.
	/// </summary>
	protected int __levelIdTmp = 0;
	/// <summary>
	/// A locked level only shows a popup. An unlocked normal level opens its info screen. A boss
	/// level depends on the current boss heat: none (replay check), the same level (open), or
	/// another level (offer to go to that heat).
	/// </summary>
	public void clickOnSpot( int _levelId )
	{
		// Check whether we can go there locally; the server will also check when launching the challenge anyway.
		bool canAccess = __app.userCanAccessLevel( _levelId );
		if( canAccess )
		{
			ISJourneyLevel level = __app.getLevel( _levelId );
			if( !level.isBoss() )
			{
				showScreen_LevelInfos( _levelId );
			}
			else
			{
				// We opend the boss screen, check heat
				
				// Player in heat ? 
				int levelIdInHeat = 0;
				ISHeat heat = __app.getCurrentJourneyBossHeat();
				if( heat != null )
				{
					levelIdInHeat = heat.getId(); 
				}
				
				// Scenario 1 : not in Heat
				if( levelIdInHeat == 0 )
				{
					// The level counts as a replay when the user's level is already past it. For
					// example, user level 12 and spot 10 ask for confirmation first, while spot 12
					// opens at once.
					bool isReplay = __app.getUserLevel() > _levelId;
					
					if( isReplay )
					{
						// Check if the player want to replay the level 
						__levelIdTmp = _levelId;
						// Yes opens the boss screen for the level stored in __levelIdTmp. No does
						// nothing.
						UIScreenPopup.ShowPopupConfirmation( "boss_heat_popup_replay_title", "boss_heat_popup_replay_content", "common_main_btn_no", null, "common_main_btn_yes", showScreen_LevelBossCallback ); 
					}
					else
					{
						showScreen_LevelBoss( _levelId );
					}
				}
				// Scenario 2 : In heat and in the right heat
				else if( levelIdInHeat == _levelId )
				{
					showScreen_LevelBoss( _levelId );
				}
				// Scenario 3 : In heat and in another heat
				else
				{
					// Warning popup to be sure the player doesn't want to go to the right heat 
					__levelIdTmp = levelIdInHeat;
					// Here __levelIdTmp holds the running heat's level, not the clicked one, so
					// confirming opens the heat already in progress.
					UIScreenPopup.ShowPopupConfirmation( "boss_heat_popup_inprogress_title", "boss_heat_popup_inprogress_content", "common_main_btn_no", null, "common_main_btn_yes", showScreen_LevelBossRunningCallback );
				}
			}
		}
		else
		{
			showPopupInformation( "regionmap_popup_locked_title", "regionmap_popup_locked_text" );
		}
	}
	
	/// <summary>
	/// Both callbacks skip fades and open the boss screen for __levelIdTmp. They differ only in
	/// which popup sets that field.
	/// </summary>
	public void showScreen_LevelBossCallback()
	{
		UIController.Instance.SkipFadeInOuts();
		showScreen_LevelBoss( __levelIdTmp );
	}
	
	public void showScreen_LevelBossRunningCallback()
	{
		UIController.Instance.SkipFadeInOuts();
		showScreen_LevelBoss( __levelIdTmp );
	}
	
	/// <summary>
	/// Clears the screen stack and hides the map overlays, so the boss screen stands alone.
	/// Analytics receive the level's region name and id.
	/// </summary>
	public void showScreen_LevelBoss( int _levelId )
	{
		Debug.Log( "[YRUIController] Show Screen LevelBoss: level=" + _levelId );
		__currentScreen = SCREEN_LEVELBOSS;
		__currentGO = m_ScreenLevelBoss;
		
		hideAll();
		UIController.Instance.ClearScreenStack();
		UIController.Instance.HideWorldMapInterface();
		UIController.Instance.HideRegionBackButton(); 
		
		__levelBossCtrl.open( _levelId );
		
		// Analytics 
		AnalyticsManager.Instance.NavChallenge( __app.getRegionNameOfLevelId( _levelId ), _levelId );
	}
	
	/// <summary>
	/// _result and _score are non-null only when called from onGamePlayOver after a run. Opening
	/// the screen from the map passes neither.
	/// </summary>
	public void showScreen_LevelInfos( int _levelId, ISJourneyChallengeResult _result = null, YREngineRunScore _score = null )
	{
		Debug.Log( "[YRUIController] Show Screen LevelInfos: level=" + _levelId );
		__currentScreen = SCREEN_LEVELINFOS;
		__currentGO = m_ScreenLevelInfos;
		
		hideAll();
		UIController.Instance.ClearScreenStack();
		UIController.Instance.HideWorldMapInterface(); 
		UIController.Instance.HideRegionBackButton();
		
		__levelInfosCtrl.open( _levelId, _result, _score );

		// Only visits from the map are counted as navigation. The result screen shown after a run
		// sends no navigation event.
		if( _result == null )
		{
			// It is not after a play
			// Analytics 
			AnalyticsManager.Instance.NavChallenge( __app.getRegionNameOfLevelId( _levelId ), _levelId );	// For the "count" of the number of times we end on this screen.
		}
	}	
	
	/// <summary>
	/// Refreshes the boss screen only while it is the current screen. Otherwise the call is
	/// ignored.
	/// </summary>
	public void updateScreen_LevelBoss()
	{
		if( __currentScreen == SCREEN_LEVELBOSS )
		{
			__levelBossCtrl.updateScreen();
		}		
	}
	
	/// <summary>
	/// Passes an empty region code, so the region map reopens without a region and, per
	/// goBackToRegionAfterLevel, focuses on the user level.
	/// </summary>
	public void clickOnCloseLevelInfos( ) // Called from the view!
	{
		__levelInfosCtrl.hide();
		goBackToRegionAfterLevel( String.Empty );
	}	
	
	/// <summary>
	/// Returns to the region that contains the boss level, so the map reopens where the player came
	/// from.
	/// </summary>
	public void clickOnCloseLevelBoss( int _levelId ) // Called from the view!
	{
		__levelBossCtrl.hide();
		string regionCode = __app.getRegionCodeOfLevelId( _levelId );
		goBackToRegionAfterLevel( regionCode );
	}
	
	protected void goBackToRegionAfterLevel( string _regionCode = "" )
	{
		showScreen_RegionMap( _regionCode, 0 );				// _levelId = 0 <=> focus on user level.
	}



	/// <summary>
	/// The run starts only if the player has lives and any selected boosters were paid for. On
	/// failure one overlay explains why and no screen changes.
	/// </summary>
	public void clickOnPlayLevel( int _levelId, int _boostPrice, bool _fromCompetition = false, bool _isExtraWave = false )
	{
		// player with no lives?
		if( __app.getUserNbLives() == 0 )
		{
			UIController.Instance.ShowNoMoreLives();
			return;
		}
		
		// store boosters selected by player
		Singleton<GameManager>.Instance.ActiveBoosters = BoosterManager.CurrentlySelectedBoosters;
		
		// if there are boosters, check player has enough YRC to buy them
		bool canPlay = false;
	    // When _boostPrice is 0 nothing is bought, even though the selected boosters were already
	    // stored as active just above.
	    if( _boostPrice > 0 )
		{
			// buyBoosts returns 0 on success and -2 when the player lacks currency. Any other
			// value shows the generic booster error.
			int response = __app.buyBoosts( Singleton<GameManager>.Instance.ActiveBoosters, _isExtraWave );
			
			if( response == 0 )
			{
				// boosters were bought OK:
				canPlay = true;
			}
			else if( response == -2 )
			{
				UIController.Instance.NotEnoughYRC();
				// dissatisfied customer :(
			}
			else
			{
				UIController.Instance.ErrorBooster();
			}
		}
		else
		{
			// no booster selected; have fun!
			canPlay = true;
		}

		// Launch the level if allowed to
		if( canPlay == true )
		{
			// The competition flags are passed through so that onGamePlayOver later knows which
			// path to take.
			showScreen_Gameplay( _levelId, _fromCompetition, _isExtraWave );
		}
	}
	
	/// <summary>
	/// A next level id of zero or more stays in the same region and opens its map at that level. A
	/// negative id sends the player to the world map with the next region's code.
	/// </summary>
	public void clickOnShowNextLevel( int _levelId )
	{
		ISJourneyLevel level = __app.getLevel( _levelId );
		int nextLevelId = level.getNextLevelId();
		
		if( nextLevelId >= 0 ) // The next level is in the same region, with the same boss.
		{
			showScreen_RegionMap( level.getRegion(), nextLevelId );
		}
		else // Next challenge is in another bank
		{
			String nextRegionCode = __app.getNextRegionCode( level.getRegion() );
			showScreen_WorldMap( nextRegionCode );
		}
	}

	/// <summary>
	/// Set by showScreen_Gameplay and read by onGamePlayOver once the run ends.
	/// </summary>
	protected bool __gamePlayFromCompetition;
	protected bool __gamePlayFromCompetitionExtraWave;
	
	/// <summary>
	/// Stores the two flags before the gameplay controller opens. Fades are not skipped here,
	/// unlike most other screens.
	/// </summary>
	public void showScreen_Gameplay( int _levelId, bool _fromCompetition = false, bool _isExtraWave = false )
	{
		__gamePlayFromCompetition = _fromCompetition;
		__gamePlayFromCompetitionExtraWave = _isExtraWave;

		Debug.Log( "[YRUIController] Show Screen WorldMap" );
		__currentScreen = SCREEN_GAMEPLAY;
		__currentGO = m_ScreenGameplay;
		
		hideAll();
		UIController.Instance.ClearScreenStack();
		
		__gamePlayCtrl.open( _levelId );
	}
	
	/// <summary>
	/// Reads the level id and run score from the gameplay controller. A competition run adds its
	/// score to the boss heat and returns to the boss screen. Any other run is saved, plays a
	/// result sound, tags the replay and opens the result screen.
	/// </summary>
	public void onGamePlayOver( string _reason )
	{
		int levelId = __gamePlayCtrl.getLevelId();
		YREngineRunScore runScore = __gamePlayCtrl.getRunScore();
		int score = runScore.getScore();
		
		if( __gamePlayFromCompetition == true )
		{
			__app.addScoreJourneyBossHeat( score, __gamePlayFromCompetitionExtraWave );
			
			showScreen_LevelBoss( levelId );
		}
		else
		{
			// The spot comes from the level-info controller, that is, the spot whose info screen
			// was open before play. The spot is used below without a null check.
			int spotId = __levelInfosCtrl.getSpotId();
			ISSurfAtlasSpot spot = __app.getSpot( spotId );
		
			ISJourneyChallengeResult result = __gamePlayCtrl.getChallengeResult();
			// A failed challenge always counts 0 stars, whatever the score. Stars are computed
			// from the score only on success.
			int nbStars = 0; 
			bool challengeSuccess = result.isSuccess();
			float ridingtime = runScore.getRidingTime();
			if( challengeSuccess )
			{
				nbStars = result.getNbStars( score );
			}
			
			__app.saveChallengeResult( levelId, nbStars, score, _reason, ridingtime );
			
			// Play SFX depending on challenge result
			switch( nbStars )
			{
			// Each star count has its own sound. Zero, and any value not listed, plays the failure
			// sound.
			case 1:
				SoundManager.Instance.Play( SoundManager.Instance.ChallengeSuccess1Star );
				break;
			case 2:
				SoundManager.Instance.Play( SoundManager.Instance.ChallengeSuccess2Star );
				break;
			case 3:
				SoundManager.Instance.Play( SoundManager.Instance.ChallengeSuccess3Star );
				break;
			case 0:
			default:
				SoundManager.Instance.Play( SoundManager.Instance.ChallengeFailure );
				break;
			}
			
			// event_name is set only for spots with a non-empty event name. Metadata from earlier
			// runs is not cleared here.
			String eventName = spot.getEventName();
			if( eventName != String.Empty )
			{
				__videoReplay.setMetadata( "event_name", eventName );
			}
			
			// "level_id" is the key that onRecordingUploaded and watchRecording later read back
			// for their analytics events.
			__videoReplay.setMetadata( "level_id", levelId );
			__videoReplay.setMetadata( "score", score );
			__videoReplay.setMetadata( "region", __app.getRegionNameOfLevelId( levelId ) );
			__videoReplay.setMetadata( "spot", spot.getName() );
			// Truncates to two decimals; for example, 12.347 becomes Floor(1234.7) / 100 = 12.34.
			// The value saved with the challenge result above keeps full precision.
			ridingtime = Mathf.Floor(ridingtime * 100) / 100;
			__videoReplay.setMetadata( "length", ridingtime );
			__videoReplay.setMetadata( "barrel_number", runScore.getBarrelNumber() );
			float barrelLongest = runScore.getBarrelLongest();
			barrelLongest = Mathf.Floor(barrelLongest * 100) / 100;
			__videoReplay.setMetadata( "barrel_longest", barrelLongest );
			__videoReplay.setMetadata( "barrel_topscore", runScore.getBarrelTopScore() );
			
			// Each trick count is stored under the trick's own key, and each trick high score
			// under the key plus "_score", so the two sets never share a key.
			Dictionary<String, int> tricksDone = runScore.getTricksDone();
			foreach( KeyValuePair<String, int> tricksDoneEntry in tricksDone )
			{
				__videoReplay.setMetadata( tricksDoneEntry.Key, tricksDoneEntry.Value );
			}
			
			Dictionary<String, int> tricksHighscores = runScore.getTricksHighscores();
			foreach( KeyValuePair<String, int> tricksHighscoreEntry in tricksHighscores )
			{
				__videoReplay.setMetadata( tricksHighscoreEntry.Key + "_score", tricksHighscoreEntry.Value );
			}
			
			// The result and run score passed here make the info screen show the outcome, and no
			// navigation event is sent.
			showScreen_LevelInfos( levelId, result, runScore );
		}
	}
	
	/// <summary>
	/// userCanAccessRegion returns -2 for the locked popup, -3 for a coming-soon notice with the
	/// region's date, and -1000 for an update popup whose OK opens the app page. Any other value
	/// opens the region map.
	/// </summary>
	public void clickOnRegion( String _regionCode )
	{
		int canGoToRegion = __app.userCanAccessRegion( _regionCode );
		switch( canGoToRegion )
		{
		case -2:
			{
				showPopupInformation( "worldmap_popup_locked_title", "worldmap_popup_locked_text" );
				break;
			}
		case -3:
			{
				// Set default date for comingsoon
				DateTime onDate = __app.getRegionDateOn( _regionCode );
				Singleton<UIController>.Instance.ShowComingSoon( onDate );
				break;
			}
		case -1000:
			{
				Action myFunction = __app.openAppPage;
				showPopupInformation( "regionmap_popup_update_title", "regionmap_popup_update_content", myFunction );
				base.Invoke( "EnableButton", 1 ); 
				break;
			}
		default:
			{
				showScreen_RegionMap( _regionCode );
				break;
			}
		}
	}
	
	/// <summary>
	/// Every information popup uses the shared OK label. _actionOk may be null.
	/// </summary>
	public void showPopupInformation( String _titleCode, String _contentCode, Action _actionOk = null )
	{
		UIScreenPopup.ShowPopupInformation( _titleCode, _contentCode, "common_main_btn_ok", _actionOk );
	}
	
	//! hides the open Unity-UI popups
	public void closePopup( bool _doCleanup )
	{
		// Asks each popup view found in the scene to hide, passing _doCleanup on to it.
		foreach( YRPopupViewInterface popup in FindObjectsOfType<YRPopupViewInterface>() )
		{
			popup.hideScreen( _doCleanup );
		}
	}
	
	public void hideWebView()
	{
		m_webView.hide();
	}
	
	public void sound_menu_selectionNone()
	{
		m_sound.playMenu_selectionNone();
	}
	
	public void sound_menu_selection1()
	{
		m_sound.playMenu_selection1();
	}
	
	public void sound_menu_selection2()
	{
		m_sound.playMenu_selection2();
	}
	
	public void openBuyLives()
	{
		UIController.Instance.ShowBuyLives();
	}
	
	/// <summary>
	/// Calls tryToSyncChanges before showing the no-lives overlay.
	/// </summary>
	public void openGetMoreLives()
	{
		__app.tryToSyncChanges();
		UIController.Instance.ShowNoMoreLives();
	}
	
	/// <summary>
	/// Same online check as showScreen_buyYRC, but without skipping fades.
	/// </summary>
	public void openBuyYRC()
	{
		// Check online is enable for buying things ! 
		if ( !ConnexionState.IsOnlineNow() )
		{
			showPopupInformation( "common_popup_offline_title", "common_popup_offline_content" );	
			return;
		}
		UIController.Instance.ShowBuyYRD();		
	}
	
	public YRRegionMapSpotWidget findSpotWidgetInRegionMap( int _levelId )
	{
		return __regionMapCtrl.findSpotWidget( _levelId );
	}
	
	/// <summary>
	/// An empty region code and level 0 are passed straight to the region-map controller. Both back
	/// buttons are shown, and the camera animator is told it is in a region map.
	/// </summary>
	public void showScreen_RegionMap( string _regionCode = "", int _levelId = 0 )
	{
		Debug.Log( "[YRUIController] Show Screen RegionMap" );
		__currentScreen = SCREEN_REGIONMAP;
		__currentGO = m_ScreenRegionMap;
		
		hideAll();
		__regionMapCtrl.open( _regionCode, _levelId );
		
		// Show back buttons
		UIController.Instance.ShowWorldMapInterface();
		UIController.Instance.ShowRegionBackButton();
		UICameraAnimator.Instance.InRegionMap = true; 
		
		// Do not need to send a NavRegion if his a new player 
		if( _regionCode != String.Empty )
		{
			// Analytics are sent only when a region code is known. Reopening through gotoScreen or
			// after closing level infos passes an empty code, so those visits are not counted.
			AnalyticsManager.Instance.NavRegionMap( _regionCode );
		}
	}
	
	/// <summary>
	/// Does nothing for an unknown spot or an empty event URL. Otherwise it opens the URL and
	/// records the event code.
	/// </summary>
	public void onSpotEventMoreInfos( int _spotId )
	{
		ISSurfAtlasSpot spot = __app.getSpot( _spotId );
		if( spot != null )
		{
			string eventURL = spot.getEventURL();
			if( eventURL != String.Empty )
			{
				ISUtils.OpenUrl( eventURL );
			
			    AnalyticsManager.Instance.SpecialEventClicked(spot.getEventCode());	
			}
		}
	}
	
	/// <summary>
	/// Like the shop, this remembers the previous screen so that clickOnCloseTricks can go back.
	/// The trick code is passed unchanged to the tricks controller.
	/// </summary>
	public void showScreen_Tricks( string _trickToSelect = "" )
	{
		Debug.Log( "[YRUIController] Show Screen Tricks: trick to select="+_trickToSelect );
		__previousScreen = __currentScreen;
		__currentScreen = SCREEN_TRICKS;
		__currentGO = m_ScreenTricks;
		
		hideAll();
		UIController.Instance.SkipFadeInOuts();
		UIController.Instance.ClearScreenStack();
		UIController.Instance.HideWorldMapInterface();
		UIController.Instance.HideRegionBackButton();
		
		__tricksCtrl.open( _trickToSelect );
		
		// Analytics 
		AnalyticsManager.Instance.NavTricks();
	}
	
	public void clickOnCloseTricks() // Called from the view!
	{
		__tricksCtrl.hide();
		gotoScreen( __previousScreen );
	}
	
	/// <summary>
	/// Matches exactly, with no upper-casing. Only WORLDMAP and REGIONMAP open a screen, both with
	/// default arguments, so the world map has no region and the region map has an empty code and
	/// level 0.
	/// </summary>
	public void gotoScreen( String _screen )
	{
		switch( _screen )
		{
		case SCREEN_WORLDMAP:
			showScreen_WorldMap();
			break;
		case SCREEN_REGIONMAP:
			showScreen_RegionMap();
			break;
		}
	}
	
	#endregion
	
	#region Helpers
	
    #region Challenge goal server GUI texts

    /// <summary>
    /// Builds the goal description from the key "ingame_challenge_&lt;type&gt;_location_infos". No
    /// value text is passed, so any $V in the localized text is replaced with an empty string.
    /// </summary>
    public static string GetGoalTextForInterface( ISJourneyChallengeGoal _goal )
    {
        string keyForTxtContent = "ingame_challenge_" + _goal.getType() + "_location_infos";
        string thresholdTxt = GetThresholdTxt( _goal );
        string txt = ReplaceKeysInChallengeGoal( keyForTxtContent, _goal.getThreshold(), _goal.getTrickCode(), 0, false, thresholdTxt );
        return txt;
    }

    /// <summary>
    /// Turns the goal threshold into display text. For trick_timing, the threshold is compared with
    /// the timing constants. For barrel_depth, 1 is added before the check, so a threshold of 1
    /// gives "deep" and any other value gives "super deep". For other types it is the plain number.
    /// </summary>
    public static string GetThresholdTxt( ISJourneyChallengeGoal _goal )
    {
        switch( _goal.getType() )
        {
            case "trick_timing":
                int timingType = _goal.getThreshold();
                // Anything that is neither amazing nor good reads as "bad".
                if( timingType == YRTimingCalculator.TIMING_AMAZING )
                    return Localization.Localize( "common_var_timing_amazing" );
                if( timingType == YRTimingCalculator.TIMING_GOOD )
                    return Localization.Localize( "common_var_timing_good" );
                else
                    return Localization.Localize( "common_var_timing_bad" );
            case "barrel_depth":
                int depth = _goal.getThreshold() + 1;
                if( depth == 2 )
                    return Localization.Localize( "common_var_barreldepth_deep" );
                else
                    return Localization.Localize( "common_var_barreldepth_super_deep" );
            default:
                return _goal.getThreshold().ToString();
        }
    }

    /// <summary>
    /// Converts a measured value into display text. For trick_timing and barrel_depth it is cast to
    /// int and mapped as in GetThresholdTxt, except that no 1 is added for depth, so only a value
    /// of 2 reads as "deep".
    /// </summary>
    public static string GetValueTxt( ISJourneyChallengeGoal _goal, float _value )
    {
        switch( _goal.getType() )
        {
            case "trick_timing":
                int timingType = (int)_value;
                if( timingType == YRTimingCalculator.TIMING_AMAZING )
                    return Localization.Localize( "common_var_timing_amazing" );
                if( timingType == YRTimingCalculator.TIMING_GOOD )
                    return Localization.Localize( "common_var_timing_good" );
                else
                    return Localization.Localize( "common_var_timing_bad" );
            case "barrel_depth":
                int depth = (int)_value;
                if( depth == 2 )
                    return Localization.Localize( "common_var_barreldepth_deep" );
                else
                    return Localization.Localize( "common_var_barreldepth_super_deep" );
            default:
                // Truncates to one decimal and drops ".0" for whole numbers. For example, 3.47
                // gives Floor(34.7) / 10 = 3.4, shown as "3.4", while 5.0 gives "5". The
                // whole-number check tests the raw value, so 5.04 shows as "5.0".
                float roundedValue = Mathf.Floor( _value * 10 ) / 10;
                string valueTxt = roundedValue.ToString( "0.0" );
                int intValue = (int)_value;
                if( intValue == _value )
                    valueTxt = intValue.ToString();
                return valueTxt;
        }
    }

    /// <summary>
    /// Localizes _txtKey and replaces placeholders: $G with the threshold text (the threshold
    /// number if that text is empty), $T and $S with the trick name, and $V with _valueTxt.
    /// </summary>
    public static string ReplaceKeysInChallengeGoal( string _txtKey, int _threshold, string _trickCode, float _currentValue = 0, bool _doCountDown = false, string _thresholdTxt = "", string _valueTxt = "" )
    {
        if( _thresholdTxt == string.Empty )
            _thresholdTxt = _threshold.ToString();
        
        string txt = Localization.Localize( _txtKey );
        
        txt = txt.Replace( "$G", _thresholdTxt );
        
        string trickName = string.Empty;
        // No trick code leaves both trick placeholders empty. A code the app does not know is
        // shown as "unknown (code)".
        if( _trickCode != string.Empty )
        {
            ISSurfEngineTrick trick = YRJourneyApp.Instance.getTrick( _trickCode );
            if( trick != null )
            {
                trickName = trick.getName();
            }
            else
            {
                trickName = "unknown (" + _trickCode + ")";
            }
        }
        txt = txt.Replace( "$T", trickName );            // get trick name when $T
        txt = txt.Replace( "$S", trickName );            // get trick name when $S
        
                // Computes a remaining amount clamped at 0, but the $V replacement below uses
                // _valueTxt, so this result does not reach the text.
                if( _doCountDown )
        {
            _currentValue = _threshold - _currentValue;
            if( _currentValue < 0 )
                _currentValue = 0;
        }
        txt = txt.Replace( "$V", _valueTxt );
        
        return txt;
    }
	
	/// <summary>
	/// Builds the key "ingame_challenge_&lt;type&gt;_&lt;suffix&gt;" from the result's status. For
	/// example, status 4 on a wave_length result gives "ingame_challenge_wave_length_success".
	/// </summary>
	public static string GetGoalResultText( ISJourneyChallengeGoalResult _result )
	{
        string suffix = GetGoalResultSuffixFromStatus( _result.getStatus() );
		string keyForTxtContent = "ingame_challenge_" + _result.getType() + "_" + suffix;
        bool doCountDown = DoCountDown( _result.getType() );
        string thresholdTxt = GetThresholdTxt( _result.getGoal() );
        string valueTxt = GetValueTxt( _result.getGoal(), _result.getValue() );
		string txt = ReplaceKeysInChallengeGoal( keyForTxtContent, _result.getThreshold(), _result.getTrickCode(), _result.getValue(), doCountDown, thresholdTxt, valueTxt );
		return txt;
	}

    /// <summary>
    /// Only wave_length and barrel_length goals are flagged for counting down.
    /// </summary>
    public static bool DoCountDown( string _type )
    {
        switch( _type )
        {
            case "wave_length":
            case "barrel_length":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Maps status 0 to inactive, 1 to progress, 2 and 3 to fail, and 4 and 5 to success.
    /// </summary>
    public static string GetGoalResultSuffixFromStatus( int _status )
    {
        switch( _status )
        {
            case 0:
                return "inactive";
            case 1:
                return "progress";
            case 2:
            case 3:
                return "fail";
            case 4:
            case 5:
                return "success";
            // An unknown status gives an empty suffix, so the key ends in "_".
            default:
                return string.Empty;
        }
    }

    #endregion
	
	#endregion
	
	/// <summary>
	/// Sign-out runs only if the player chooses yes. No has no callback.
	/// </summary>
	public void onUserAccountExit()
	{
		UIScreenPopup.ShowPopupConfirmation( "login_popup_signout_title", "login_popup_signout_content", "common_main_btn_no", null, "common_main_btn_yes", onUserAccountExitConfirm );
	}
	
	protected void onUserAccountExitConfirm()
	{
		__app.launchSignOut();
	}
	
	/// <summary>
	/// Yes starts linking the account to Facebook. onUserAccountWarningConfirmBack then refreshes
	/// the incognito icon.
	/// </summary>
	public void onUserAccountWarning()
	{
		UIScreenPopup.ShowPopupConfirmation( "login_popup_warning_title", "login_popup_warning_content", "common_main_btn_no", null, "common_main_btn_yes", onUserAccountWarningConfirm );
	}
	
	protected void onUserAccountWarningConfirm()
	{
		__app.linkAccountToFacebook();
	}
	
	public void onUserAccountWarningConfirmBack()
	{
		updateIncognitoIcon();
	}
	
	/// <summary>
	/// Only the home, world map and region map screens show the incognito icon. On any other screen
	/// this does nothing.
	/// </summary>
	public void updateIncognitoIcon()
	{
		if( __currentScreen == SCREEN_HOME )
		{
			__homeCtrl.updateIncognitoIcon();
		}
		else if( __currentScreen == SCREEN_WORLDMAP )
		{
			__worldMapCtrl.updateIncognitoIcon();
		}
		else if( __currentScreen == SCREEN_REGIONMAP )
		{
			__regionMapCtrl.updateIncognitoIcon();
		}
	}
}
