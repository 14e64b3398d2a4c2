using UnityEngine;
using System;
using System.Collections.Generic;
using com.adjust.sdk;

// ===========================================
// This class will channel analytics events to Swrve, Adjust and Google Analytics.
// Events should be published only through this class.
//
// Before calling any method, make sure an instance of this class
// exists like this:
// AnalyticsManager.Instance.Method();
// ===========================================
public class AnalyticsManager : MonoBehaviour {
	public static AnalyticsManager Instance = null;
	
	// CONSTANTS
	public static string PURCHASE_ERROR_NOTENOUGHYRC = "not_enough_yrc";

	// Which services should be used?
	protected static bool USE_SWRVE = true;
	protected static bool USE_ADJUST = true;
	protected static bool USE_GA = true;

	public GoogleAnalyticsV4 googleAnalytics;
	
	void Awake() {
		Debug.Log("AWAKE");
		// Set singleton
		Instance = this;
	}

	// ===========================================
	// SCREENS
	// ===========================================
	protected void TrackScreen(string _screen) {
		googleAnalytics.LogScreen(_screen);
	}
	
	// ===========================================
	// SESSION START
	// ===========================================	
	public void SessionStart() {
		googleAnalytics.StartSession();
		// Swrve pushes and in-app message buttons carry the app's deep links
		if(USE_SWRVE) {
			SwrveComponent.Instance.SDK.PushNotificationListener = new SwrveCustomPushNotificationListener();
			SwrveComponent.Instance.SDK.GlobalCustomButtonListener = new SwrveCustomListener();
		}
	}
	
	// ===========================================
	// PAGE: "SIGNIN" (before logging in Facebook)
	// ===========================================
	public void NavSignIn(bool _updateScreen = false) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("update_screen", (_updateScreen)? "1":"0");

		// Send event
		SendCustomEvent("nav_signin_show", _parameters);
		TrackScreen("signin");
	}
	
	// ===========================================
	// PAGE: "WORLD MAP" (choosing a region)
	// ===========================================
	public void NavWorldMap() {
		// Send event
		SendCustomEvent("nav_worldmap_show");
		TrackScreen("worldmap");
	}
	
	// ===========================================
	// PAGE: "REGION MAP" (choosing a spot)
	// ===========================================
	public void NavRegionMap(string _regionId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("region_id", _regionId);

		// Send event
		SendCustomEvent("nav_regionmap_show", _parameters);
		TrackScreen("regionmap");
	}
	
	// ===========================================
	// PAGE: "SPOT" (seeing details about a spot)
	// ===========================================
	public void NavChallenge(string _regionId, int _spotId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("region_id", _regionId);
		_parameters.Add("spot_id", _spotId.ToString());

		// Send event
		SendCustomEvent("nav_challenge_show", _parameters);
		TrackScreen("challenge_spot");
	}
	
	// ===========================================
	// PAGE: "GAMEPLAY" (playing a challenge)
	// ===========================================
	public void NavGameplay(string _regionId, int _spotId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("region_id", _regionId);
		_parameters.Add("spot_id", _spotId.ToString());

		// Send event
		SendCustomEvent("nav_gameplay_show", _parameters);
		TrackScreen("gameplay");
	}
	
	// ===========================================
	// PAGE: "CHALLENGE RESULT" (result of a challenge)
	// ===========================================
	public void NavChallengeResult(string _regionId, int _spotId, int _score, int _nbStars, string _normalExit, float _waveTime) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("region_id", _regionId);
		_parameters.Add("spot_id", _spotId.ToString());
		_parameters.Add("score", _score.ToString());
		_parameters.Add("nb_stars", _nbStars.ToString());
		_parameters.Add("challenge_made", (_nbStars > 0)?"1":"0");
		_parameters.Add("normal_exit", _normalExit);
		_parameters.Add("wave_length", _waveTime.ToString());

		// Send event
		SendCustomEvent("nav_challenge_result_show", _parameters);
		
		if (_nbStars > 0) {
			googleAnalytics.LogEvent("play_level", "success", "Finished level " + _spotId.ToString() + "(" + _regionId + ")", _spotId);
		} else {
			googleAnalytics.LogEvent("play_level", "fail", "Failed level " + _spotId.ToString() + "(" + _regionId + ")", _spotId);
		}
		
		TrackScreen ("challenge_spot_result");
	}

	// ===========================================
	// PAGE: "GAMEPLAY LIFE LOST" (as soon as yogi loses a life)
	// ===========================================
	public void GameLifeLost(string _regionId, int _spotId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("region_id", _regionId);
		_parameters.Add("spot_id", _spotId.ToString());
		
		// Send event
		SendCustomEvent("game_life_lost", _parameters);
		googleAnalytics.LogEvent("life_lost", "challenge", "Lost a life at " + _spotId.ToString() + "(" + _regionId + ")", _spotId);
	}
	
	// ===========================================
	// PAGE: "COMPETITION" (access to a boss challenge)
	// ===========================================
	public void NavCompetition(string _regionId, int _spotId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("region_id", _regionId);
		_parameters.Add("spot_id", _spotId.ToString());

		// Send event
		SendCustomEvent("nav_competition_show", _parameters);
		TrackScreen ("challenge_boss");
	}
	
	// ===========================================
	// PAGE: "COMPETITION RESULT" (result of a boss challenge)
	// ===========================================
	public void NavCompetitionResult(string _regionId, int _spotId, int _score) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("region_id", _regionId);
		_parameters.Add("spot_id", _spotId.ToString());
		_parameters.Add("score", _score.ToString());

		// Send event
		SendCustomEvent("nav_competition_result_show", _parameters);
		TrackScreen ("challenge_boss_result");
	}
	
	// ===========================================
	// PAGE: "QUIVER" (access to player's stats)
	// ===========================================
	public void NavQuiver() {
		// Send event
		SendCustomEvent("nav_quiver_show");
		TrackScreen ("quiver");
	}
	
	// ===========================================
	// PAGE: "QUIVER TYPE" (click Free/Shop/Account)
	// ===========================================
	public void NavQuiverType(string _type) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("type_id", _type);

		// Send event
		SendCustomEvent("nav_quiver_type_show", _parameters);
		googleAnalytics.LogEvent("quiver", "show_type", "Type " + _type + " selected", 0);
	}
	
	// ===========================================
	// PAGE: "QUIVER ITEM" (see an element of the quiver in detail)
	// ===========================================
	public void NavQuiverItem(string _itemId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("item_id", _itemId);

		// Send event
		SendCustomEvent("nav_quiver_item_show", _parameters);
		googleAnalytics.LogEvent("quiver", "show_item", "Item " + _itemId + " selected", 0);
	}
	
	// ===========================================
	// PAGE: "SHOP" (click "Get it!" for real)
	// ===========================================
	public void ShopGetItClicked(string _itemId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("item_id", _itemId);

		// Send event
		SendCustomEvent("shop_getit_clicked", _parameters);
		googleAnalytics.LogEvent("quiver","getit_clicked","Player has clicked to get the item " + _itemId + " for real", 0);
	}

	// ===========================================
	// PAGE: "RIDER SOCIAL MEDIA" (click on a social media link of a rider)
	// ===========================================
	public void RiderSocialMediaClicked(string _riderId, string _socialMedia) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("rider", _riderId);
		_parameters.Add("media", _socialMedia);

		// Send event
		SendCustomEvent("rider_socialmedia_clicked", _parameters);
		googleAnalytics.LogEvent("spot","socialmedia_clicked","Player has clicked on the social media link " + _socialMedia + " to follow " + _riderId, 0);
	}
	
	// ===========================================
	// PAGE: "TRICKS" (full list of possible tricks)
	// ===========================================
	public void NavTricks() {
		// Send event
		SendCustomEvent("nav_tricks_show");
		TrackScreen ("tricks");
	}
	
	// ===========================================
	// PAGE: "MORE LIVES" (access to the lives management)
	// ===========================================
	public void NavMoreLives() {
		// Send event
		SendCustomEvent("nav_morelives_show");
		TrackScreen ("more_lives");
	}
	
	// ===========================================
	// PAGE: "MORE YRC" (access to the yrc shop)
	// ===========================================
	public void NavMoreYRC() {
		// Send event
		SendCustomEvent("nav_moreyrc_show");
		TrackScreen ("more_yrc");
	}
	
	// ===========================================
	// PAGE: "MORE YRC ITEM" (active item clicked in the more YRC window)
	// ===========================================
	public void NavMoreYRCItemClicked(String _package) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("package_id", _package);

		// Send event
		SendCustomEvent("nav_moreyrc_item_clicked", _parameters);
		googleAnalytics.LogEvent("more_yrc","select_package","Package "+_package+" clicked", 0);
	}
	
	// ===========================================
	// FACEBOOK: Invite friend
	// ===========================================
	public void FacebookInviteSent() {
		SendCustomEvent("facebook_invite_sent");
		googleAnalytics.LogSocial("facebook", "invitation", "sent");
	}
	
	// ===========================================
	// FACEBOOK: Share an highest
	// ===========================================
	public void FacebookShareScore() {
		SendCustomEvent("facebook_share_score");
		googleAnalytics.LogSocial("facebook", "share", "score");
	}
	
	// ===========================================
	// FACEBOOK: Ask for an item
	// ===========================================
	public void FacebookItemAsked(string _itemId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("item_id", _itemId);
		
		SendCustomEvent("facebook_item_asked", _parameters);
		googleAnalytics.LogSocial("facebook", "item_asked", _itemId);
	}
	
	// ===========================================
	// FACEBOOK: Send an item
	// ===========================================
	public void FacebookItemSent(string _itemId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("item_id", _itemId);
		
		SendCustomEvent("facebook_item_sent", _parameters);
		googleAnalytics.LogSocial("facebook", "item_sent", _itemId);
	}
	
	// ===========================================
	// REPLAYS: Watch a replay
	// ===========================================
	public void ReplayWatch(string _levelId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("level_id", _levelId);
		
		SendCustomEvent("replay_watch", _parameters);
		googleAnalytics.LogEvent("replay", "watch", "Player is watching his replay at " + _levelId, 0);
	}
	
	// ===========================================
	// REPLAYS: Upload a replay
	// ===========================================
	public void ReplayUpload(string _levelId) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("level_id", _levelId);
		
		SendCustomEvent("replay_upload", _parameters);
		googleAnalytics.LogEvent("replay", "upload", "Player has uploaded his replay at " + _levelId, 0);
	}
	
	// ===========================================
	// SPECIAL EVENTS: Watch a special event
	// ===========================================
	public void SpecialEventClicked(string _code) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("special_code", _code);
		
		SendCustomEvent("special_event_clicked", _parameters);
		googleAnalytics.LogEvent("special_event", "clicked", "Player clicked the link attached to the special event: " + _code, 0);
	}
	
	// ===========================================
	// EVENT: Complete a YRC purchase
	// ===========================================
	public void YRCPurchaseSuccess(string _productId, int _priceYRC) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("product_id", _productId);
		_parameters.Add("price_yrc", _priceYRC.ToString());

		// Send event
		SendCustomEvent("yrc_purchase_success", _parameters);
		
		//avoid "_1" or "_2" at end of a productId
		String itemType = _productId;
		int separatorIndex = _productId.IndexOf('_');
		if (separatorIndex > 0)
			itemType = _productId.Substring(0, separatorIndex);

		googleAnalytics.LogItem(YRJourneyApp.Instance.getUserId(), _productId, _productId, itemType, _priceYRC, 1);
		if(USE_SWRVE)
			SwrveComponent.Instance.SDK.Purchase( _productId, "YRC", _priceYRC, 1 );
		
	}
	
	// ===========================================
	// EVENT: Fail a YRC purchase
	// ===========================================
	public void YRCPurchaseError(string _productId, int _priceYRC, string _error) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("product_id", _productId);
		_parameters.Add("price_yrc", _priceYRC.ToString());
		_parameters.Add("error", _error);

		// Send event
		SendCustomEvent("yrc_purchase_failure", _parameters);
	}
	
	// ===========================================
	// EVENT: Incentive - Start watching a video
	// ===========================================
	public void IncentiveView(string _adNetwork, string _reward) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("ad_network_id", _adNetwork);
		_parameters.Add("reward_id", _reward);
		
		// Send event
		SendCustomEvent("incentive_view", _parameters);
		googleAnalytics.LogEvent("ad_incentive", "view_started", "Video started: adNetwork=" + _adNetwork + ", reward=" + _reward, 0);
	}
	
	// ===========================================
	// EVENT: Incentive - Finish watching a video
	// ===========================================
	public void IncentivePayout(string _adNetwork, string _reward, float _payout = 0.001f) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("ad_network_id", _adNetwork);
		_parameters.Add("reward_id", _reward);
		_parameters.Add("payout", _payout.ToString());
		
		// Send event
		SendCustomEvent("incentive_payout", _parameters);
		googleAnalytics.LogEvent("ad_incentive", "view_finished", "Video finished: adNetwork=" + _adNetwork + ", reward=" + _reward, 0);

		// Additional measures to keep track of the revenue
		// => send the payout as an IAP.
		SendIAPEvent(string.Empty, "incentive_" + _adNetwork, 0, _payout, "USD");
	}
	
	// ===========================================
	// TUTORIAL: Start a tutorial
	// ===========================================
	public void TutorialStart(string _code) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("tutorial_code", _code);
		
		SendCustomEvent("tutorial_start", _parameters);
		googleAnalytics.LogEvent("tutorial", "start", "Tutorial started:" + _code, 0);
		
		if(USE_SWRVE)
			SwrveEventManager.SendCustomEvent("tutorial.start", _parameters);
	}
	
	// ===========================================
	// TUTORIAL: Change tutorial step
	// ===========================================
	public void TutorialStep(string _code, int _step, string _msgKey) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("tutorial_code", _code);
		_parameters.Add("tutorial_step_index", _step.ToString());
		_parameters.Add("tutorial_message_key", _msgKey);

		SendCustomEvent("tutorial_step", _parameters);
		googleAnalytics.LogEvent("tutorial", "next", "Tutorial: " + _code + ", step:" + _step.ToString(), 0);
		
		if(USE_SWRVE)
			SwrveEventManager.SendCustomEvent("tutorial." + _step.ToString(), _parameters);
	}
	
	// ===========================================
	// TUTORIAL: End a tutorial
	// ===========================================
	public void TutorialEnd(string _code) {
		// Prepare event payload
		Dictionary<string, string> _parameters = new Dictionary<string, string>();
		_parameters.Add("tutorial_code", _code);
		
		SendCustomEvent("tutorial_end", _parameters);
		googleAnalytics.LogEvent("tutorial", "end", "Tutorial ended:" + _code, 0);
		
		if(USE_SWRVE)
			SwrveEventManager.SendCustomEvent("tutorial.end", _parameters);
	}

	// ===========================================
	// CURRENCY: YRC given to player
	// ===========================================
	public void CurrencyGiven(int _nbYRC) {
		if(USE_SWRVE) {
			Dictionary<string, string> _parameters = new Dictionary<string, string>();
			_parameters.Add("given_currency", "YRC");
			_parameters.Add("given_amount", _nbYRC.ToString());
			SwrveEventManager.SendCustomEvent("currency_given", _parameters);
		}
	}

	// ===========================================
	// CORE
	// ===========================================

	// Entry point
	protected void SendCustomEvent(string _eventName, Dictionary<string, string> _parameters = null) {
		LogEvent(_eventName, _parameters);			// DEBUG
		SendEvent_Swrve(_eventName, _parameters);
		SendEvent_Adjust(_eventName, _parameters);
	}

	// Entry point for IAP specifically.
	// The IAP event will be sent to all targeted platforms, using the platform-specific event name.
	public void SendIAPEvent(string _orderId, string _productId, int _reward, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "", bool _sendGA = false) {
		Debug.Log("---- ANALYTICS ---- SENDING IAP EVENT for product: " + _productId);

		// Google Analytics
		if (_sendGA) {
			String tracker;
			if (GameConfig.IsIOS()) {
				tracker = "App Store";
			}
			else {
				tracker = "Google Play";
			}
			googleAnalytics.LogTransaction(_orderId, tracker, _totalPaid, 0, 0, _currency);
		}

		// Swrve
		if(USE_SWRVE)
			SwrveEventManager.SendIAPEvent(_productId, _reward, _totalPaid, _currency, _moreParam1, _moreParam2);

		// Adjust
		if(USE_ADJUST) {
			string _eventName = "iap_payout";
			string _adjustEventToken = Adjust_GetEventTokenFromName(_eventName);
			if(_adjustEventToken != string.Empty) {
				AdjustEvent _event = new AdjustEvent(_adjustEventToken);
				if ( _orderId != string.Empty )
				{
					_event.setTransactionId( _orderId );
				}
				_event.setRevenue(_totalPaid, _currency);
				Adjust.trackEvent(_event);
			} else {
				Debug.Log("---- ANALYTICS ---- [ADJUST-ERROR]: can't find token for " + _eventName);
			}
		}
	}

	// Swrve tracking
	protected void SendEvent_Swrve(string _eventName, Dictionary<string, string> _parameters = null) {
		if(!USE_SWRVE)
			return;

		SwrveEventManager.SendCustomEvent(_eventName, _parameters);
	}

	// Adjust tracking
	protected void SendEvent_Adjust(string _eventName, Dictionary<string, string> _parameters = null) {
		if(!USE_ADJUST)
			return;


		string _adjustEventToken = Adjust_GetEventTokenFromName(_eventName);
		if(_adjustEventToken != string.Empty) {
			AdjustEvent _event = new AdjustEvent(_adjustEventToken);
			Adjust.trackEvent(_event);
		} else {
			Debug.Log("---- ANALYTICS ---- [ADJUST-ERROR]: can't find token for " + _eventName);
		}
	}

	// Given an event name, return the corresponding token to be used for Adjust.
	// If no token is found, return an empty token.
	protected static string Adjust_GetEventTokenFromName(string _eventName) {
		Dictionary<string, string> _ios;
		Dictionary<string, string> _android;
		
		Dictionary<string,string> _common = new Dictionary<string, string>();
		_common.Add("A","B");
		_common.Add("X","Y");
		_common.Add("Z","A");


		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{

			_ios = new Dictionary<string, string>();
			_ios.Add("nav_signin_show", "IOS_TOKEN_01");
			_ios.Add("nav_worldmap_show", "IOS_TOKEN_02");
			_ios.Add("nav_regionmap_show", "IOS_TOKEN_03");
			_ios.Add("nav_challenge_show", "IOS_TOKEN_04");
			_ios.Add("nav_gameplay_show", "IOS_TOKEN_05");
			_ios.Add("nav_challenge_result_show", "IOS_TOKEN_06");
			_ios.Add("nav_competition_show", "IOS_TOKEN_07");
			_ios.Add("nav_competition_result_show", "IOS_TOKEN_08");
			_ios.Add("nav_quiver_show", "IOS_TOKEN_09");
			_ios.Add("nav_quiver_type_show", "IOS_TOKEN_10");
			_ios.Add("nav_quiver_item_show", "IOS_TOKEN_11");
			_ios.Add("nav_tricks_show", "IOS_TOKEN_12");
			_ios.Add("nav_morelives_show", "IOS_TOKEN_13");
			_ios.Add("nav_moreyrc_show", "IOS_TOKEN_14");
			_ios.Add("nav_moreyrc_item_clicked", "IOS_TOKEN_15");
			_ios.Add("facebook_invite_sent", "IOS_TOKEN_16");
			_ios.Add("facebook_share_score", "IOS_TOKEN_17");
			_ios.Add("facebook_item_asked", "IOS_TOKEN_18");
			_ios.Add("facebook_item_sent", "IOS_TOKEN_19");
			_ios.Add("yrc_purchase_success", "IOS_TOKEN_20");
			_ios.Add("yrc_purchase_failure", "IOS_TOKEN_21");
			_ios.Add("incentive_view", "IOS_TOKEN_22");
			_ios.Add("incentive_payout", "IOS_TOKEN_23");
			_ios.Add("tutorial_start", "IOS_TOKEN_24");
			_ios.Add("tutorial_step", "IOS_TOKEN_25");
			_ios.Add("tutorial_end", "IOS_TOKEN_26");
			_ios.Add("iap_payout", "IOS_TOKEN_27");
			_ios.Add("game_life_lost", "IOS_TOKEN_28");
			_ios.Add("replay_watch","IOS_TOKEN_29");
			_ios.Add("replay_upload", "IOS_TOKEN_30");
			_ios.Add("special_event_clicked", "IOS_TOKEN_31");
			_ios.Add("shop_getit_clicked", "IOS_TOKEN_32");
			_ios.Add("rider_socialmedia_clicked", "IOS_TOKEN_33");

			_common = _ios;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			_android = new Dictionary<string, string>();
			_android.Add("nav_signin_show", "ANDROID_TOKEN_01");
			_android.Add("nav_worldmap_show", "ANDROID_TOKEN_02");
			_android.Add("nav_regionmap_show", "ANDROID_TOKEN_03");
			_android.Add("nav_challenge_show", "ANDROID_TOKEN_04");
			_android.Add("nav_gameplay_show", "ANDROID_TOKEN_05");
			_android.Add("nav_challenge_result_show", "ANDROID_TOKEN_06");
			_android.Add("nav_competition_show", "ANDROID_TOKEN_07");
			_android.Add("nav_competition_result_show", "ANDROID_TOKEN_08");
			_android.Add("nav_quiver_show", "ANDROID_TOKEN_09");
			_android.Add("nav_quiver_type_show", "ANDROID_TOKEN_10");
			_android.Add("nav_quiver_item_show", "ANDROID_TOKEN_11");
			_android.Add("nav_tricks_show", "ANDROID_TOKEN_12");
			_android.Add("nav_morelives_show", "ANDROID_TOKEN_13");
			_android.Add("nav_moreyrc_show", "ANDROID_TOKEN_14");
			_android.Add("nav_moreyrc_item_clicked", "ANDROID_TOKEN_15");
			_android.Add("facebook_invite_sent", "ANDROID_TOKEN_16");
			_android.Add("facebook_share_score", "ANDROID_TOKEN_17");
			_android.Add("facebook_item_asked", "ANDROID_TOKEN_18");
			_android.Add("facebook_item_sent", "ANDROID_TOKEN_19");
			_android.Add("yrc_purchase_success", "ANDROID_TOKEN_20");
			_android.Add("yrc_purchase_failure", "ANDROID_TOKEN_21");
			_android.Add("incentive_view", "ANDROID_TOKEN_22");
			_android.Add("incentive_payout", "ANDROID_TOKEN_23");
			_android.Add("tutorial_start", "ANDROID_TOKEN_24");
			_android.Add("tutorial_step", "ANDROID_TOKEN_25");
			_android.Add("tutorial_end", "ANDROID_TOKEN_26");
			_android.Add("iap_payout", "ANDROID_TOKEN_27");
			_android.Add("game_life_lost", "ANDROID_TOKEN_28");
			_android.Add("replay_watch","ANDROID_TOKEN_29");
			_android.Add("replay_upload", "ANDROID_TOKEN_30");
			_android.Add("special_event_clicked", "ANDROID_TOKEN_31");
			_android.Add("shop_getit_clicked", "ANDROID_TOKEN_32");
			_android.Add("rider_socialmedia_clicked", "ANDROID_TOKEN_33");

			_common = _android;
		}
		
		// Return token
		if(_common.ContainsKey(_eventName)) {
			return _common[_eventName];
		}
		return string.Empty;
	}


	// ===========================================
	// DEBUG
	// ===========================================
	protected void LogEvent(string _eventName, Dictionary<string, string> _payload = null) {
		string _log = "---- ANALYTICS ---- SendEvent: " + _eventName;
		if(_payload != null) {
			_log += " (";
			int _nbParams = 0;
			foreach(KeyValuePair<string, string> _pair in _payload) {
				if(_nbParams > 0) { _log += ", "; }
				_nbParams++;
				_log += _pair.Key + "=" + _pair.Value;
			}
			_log += ")";
		}
		Debug.Log(_log);
	}
}
