/*
 * Polls a remote lambda function for the current user's pending notifications, applies their
 * effects (rewards, purchase completion, challenge updates) and then shows them to the user one at
 * a time. It also holds a small tutorial manager that walks through lesson steps. Update applies
 * any pending turnOn/turnOff request, then moves the manager from WAITING to UPDATING once the
 * refresh interval has passed, and calls the get function. Its callback queues the parsed
 * notifications and calls processAndConsume, which applies the unread ones, marks them read,
 * acknowledges the payload, returns to WAITING and queues consumeNotifications. That pass claims
 * CONSUMING and pops read entries one by one, each shown message's close callback fetching the
 * next, until the list is empty and the state goes back to WAITING.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



public class YRNotificationMgr : MonoBehaviour
{
	public const string RETENTION_TYPE_CHALLENGE_FAIL = "challenge_fail";

	/// <summary>
	/// Notification type strings, compared against getType() in processNotifications and
	/// consumeNotification; the reward types also select the branch in giveRewardToUser.
	/// </summary>
	public const string NOTIF_TYPE_BOA_PURCHASE = "boa_purchase";
	public const string NOTIF_TYPE_CHALLENGE_HEAT_START = "challenge_heat_start";
	public const string NOTIF_TYPE_CHALLENGE_HEAT_END = "challenge_heat_end";
	public const string NOTIF_TYPE_CHALLENGE_CHALLENGE_END = "challenge_challenge_end";
	public const string NOTIF_TYPE_REWARD_LIVES = "lives";
	public const string NOTIF_TYPE_REWARD_YRC = "yrc";
	public const string NOTIF_TYPE_REWARD_SHOPITEM = "shopitem";
	public const string NOTIF_TYPE_REWARD_LEVEL = "level";
	public const string NOTIF_TYPE_REWARD_BOOSTS = "boosts";
	public const string NOTIF_TYPE_REWARD_PRACTICE = "practice";
	public const string NOTIF_TYPE_REWARD_PLAYBYPLAY = "playbyplay";

	/// <summary>
	/// Parameter names read from a purchase notification and handed to the IAP order-completion
	/// call.
	/// </summary>
	protected const string NOTIF_PARAM_BOA_ORDER_ID = "order_id";
	protected const string NOTIF_PARAM_BOA_PRODUCT_ID = "product_id";
	protected const string NOTIF_PARAM_BOA_AMOUNT = "total_paid";
	protected const string NOTIF_PARAM_BOA_CURRENCY = "currency";
	
	/// <summary>
	/// Lambda function names: get fetches the user's pending notifications, and ack is sent
	/// afterwards with the exact payload that get returned.
	/// </summary>
	protected const string USER_NOTIF_LAMBDA_FUNC_GET = "notif_get";
	protected const string USER_NOTIF_LAMBDA_FUNC_ACQ = "notif_ack";
	protected const string USER_NOTIF_LAMBDA_PARAM_GAME_ID = "game_id";
	protected const string USER_NOTIF_LAMBDA_PARAM_USER_ID = "yrid";

	protected const string USER_NOTIF_LAMBDA_RET_NOTIF = "notifications";
	
	/// <summary>
	/// Polling states: OFF stops polling; WAITING is idle and is the only state from which a poll
	/// (mustUpdate) or a consume pass (canConsume) can start; UPDATING covers a get call in flight;
	/// CONSUMING covers read notifications being displayed.
	/// </summary>
	protected const int STATE_OFF = 0;
	protected const int STATE_WAITING = 1;
	protected const int STATE_UPDATING = 2;
	protected const int STATE_CONSUMING = 3;


	protected YRJourneyApp __app;
	protected YRUIController __uiCtrl;
	protected ISAWS __aws;

	/// <summary>
	/// Poll interval in seconds, compared with the rounded real time since the last poll;
	/// mustUpdate overrides it with 30 while the user is in a multi challenge or waiting for one.
	/// </summary>
	public int m_refreshTime = 60;

	/// <summary>
	/// Shared between the lambda callback and the UI consumer and guarded by __lockNotifs; unread
	/// entries still need their effect applied, read entries are waiting to be shown and removed.
	/// </summary>
	protected List<YRJourneyAdminMsg> __notifications;
	protected object __lockNotifs = new object();

	/// <summary>
	/// Guarded by __lockState together with __mustStart, __mustStop and __lastUpdate.
	/// </summary>
	protected int __currentState;
	protected object __lockState = new object();
	/// <summary>
	/// -1 means no poll has completed yet, which makes the next check in WAITING poll at once.
	/// </summary>
	protected float __lastUpdate = -1;

	/// <summary>
	/// Requests recorded by turnOn/turnOff and applied on the next Update by tryToStart/tryToStop,
	/// so state changes happen in a single place.
	/// </summary>
	protected bool __mustStart = false;
	protected bool __mustStop = false;
	
	public YRNotificationMgr()
	{
		__notifications = new List<YRJourneyAdminMsg>();
	}

	/// <summary>
	/// Must be called before polling starts, because mustUpdate and getNotifications dereference
	/// __app and __aws without checks.
	/// </summary>
	public void init(YRJourneyApp _app, YRUIController _uiCtrl, ISAWS _aws)
	{
		__app = _app;
		__uiCtrl = _uiCtrl;
		__aws = _aws;
	}

	/// <summary>
	/// At most one of the start and stop requests is pending at a time, since turnOn clears
	/// __mustStop and turnOff clears __mustStart, so the order of the two calls below cannot undo
	/// each other.
	/// </summary>
	public void Update()
	{
		tryToStart();
		tryToStop();

		bool _mustUpdate = mustUpdate();
		if(_mustUpdate)
		{
			getNotifications();
		}
	}

	protected void tryToStart()
	{
		lock(__lockState)
		{
			if(__mustStart)
			{
				__currentState = STATE_WAITING;
				__mustStart = false;
			}
		}
	}
	
	/// <summary>
	/// A stop only takes effect from WAITING; while UPDATING or CONSUMING the request stays pending
	/// and is retried every frame until the state comes back to WAITING.
	/// </summary>
	protected void tryToStop()
	{
		lock(__lockState)
		{
			if(__mustStop && __currentState == STATE_WAITING)
			{
				__currentState = STATE_OFF;
				__mustStop = false;
			}
		}
	}

	/// <summary>
	/// Only records the request; the latest of turnOn/turnOff wins because each one clears the
	/// other's flag.
	/// </summary>
	public void turnOn()
	{
		lock(__lockState)
		{
			if(__currentState == STATE_OFF)
			{
				__mustStart = true;
			}
			__mustStop = false;
		}
	}
	
	public void turnOff()
	{
		lock(__lockState)
		{
			if(__currentState != STATE_OFF)
			{
				__mustStop = true;
			}
			__mustStart = false;	
		}
	}

	/// <summary>
	/// Example: interval 60, last poll at 100.0s; at 159.6s the rounded gap is 60, so it polls; at
	/// 159.4s it is 59, so it does not. The switch to UPDATING happens inside the same lock, so a
	/// second check or canConsume cannot start while the get call is running.
	/// </summary>
	protected bool mustUpdate()
	{
		bool _mustUpdate = false;
		lock(__lockState)
		{
			if(__currentState == STATE_WAITING)
			{
				if(__lastUpdate == -1)
				{
					_mustUpdate = true;
				}
				else
				{
					int _intTimeFromLastUpdate = Mathf.RoundToInt(Time.realtimeSinceStartup - __lastUpdate);

					int _refreshTime = m_refreshTime;
					if(__app.userInMultiChallengeOrWaiting())
					{
						_refreshTime = 30;
					}

					if(_intTimeFromLastUpdate >= _refreshTime)
					{
						_mustUpdate = true;
					}
				}
				
				if(_mustUpdate)
				{
					__currentState = STATE_UPDATING;
				}
			}
		}
		return _mustUpdate;
	}
	
	/// <summary>
	/// Passing false keeps the previous poll time, so after a consume pass the next poll is still
	/// scheduled from the last poll rather than from when the UI finished.
	/// </summary>
	protected void goBackToWaiting(bool _resetTime = true)
	{
		lock(__lockState)
		{
			__currentState = STATE_WAITING;
			if(_resetTime)
			{
				__lastUpdate = Time.realtimeSinceStartup;
			}
		}
	}

	/// <summary>
	/// Claims the consume pass atomically; it fails while OFF, UPDATING or already CONSUMING.
	/// </summary>
	protected bool canConsume()
	{
		bool _canConsume = false;
		lock(__lockState)
		{
			if(__currentState == STATE_WAITING)
			{
				_canConsume = true;
				__currentState = STATE_CONSUMING;
			}
		}
		return _canConsume;
	}

	/// <summary>
	/// Queues a local reward as an unread notification with the count stored as a string; its
	/// effect is applied on the next processNotifications pass.
	/// </summary>
	public void addReward(string _type, int _count)
	{
		YRJourneyAdminMsg _notif = new YRJourneyAdminMsg(_type, _count.ToString(), string.Empty, string.Empty, false);
		addNotification(_notif);
	}

	/// <summary>
	/// Example: retention type "challenge_fail", type "lives", value "1" gives key
	/// "common_retention_reward_challenge_fail_content_lives_one"; any "%n" in the localized text
	/// is replaced by the value. The retention flag makes giveRewardToUser send a retention event.
	/// </summary>
	public void addRetentionReward(string _retentionType, string _type, string _value)
	{
		string _transKeyPart = "common_retention_reward_" + _retentionType + "_content_" + _type;
		if(ISString.ParseInt(_value) == 1)
		{
			_transKeyPart += "_one";
		}

		string _message = Localization.Localize(_transKeyPart);
		_message = _message.Replace("%n", _value);

		YRJourneyAdminMsg _notif = new YRJourneyAdminMsg(_type, _value, string.Empty, _message, true);
		_notif.setIsRetentionAction();
		addNotification(_notif);
	}
	
	/// <summary>
	/// Locked because entries are added from the get callback as well as from local reward calls,
	/// while the consumer removes them.
	/// </summary>
	protected void addNotification(YRJourneyAdminMsg _notif)
	{
		lock(__lockNotifs)
		{
			__notifications.Add(_notif);
		}
	}

	/// <summary>
	/// Runs in UPDATING, set by mustUpdate. Without a user id it returns to WAITING with the timer
	/// reset, so the next attempt comes one refresh interval later.
	/// </summary>
	protected void getNotifications()
	{
		string _userId = __app.getUserId();

		if(string.IsNullOrEmpty(_userId))
		{
			goBackToWaiting(true);
			return;
		}

		Dictionary<string, string> _paramLam = new Dictionary<string, string>();
		_paramLam.Add(USER_NOTIF_LAMBDA_PARAM_GAME_ID, 1.ToString());
		_paramLam.Add(USER_NOTIF_LAMBDA_PARAM_USER_ID, _userId);

		// Every branch of the callback ends in processAndConsume, so the state leaves UPDATING
		// even on a lambda error, an empty payload or a missing field.
		__aws.lambdaCall(USER_NOTIF_LAMBDA_FUNC_GET,
		                 _paramLam,
		                 delegate(int _error, string _payload){
			
			Debug.Log("[YRNotificationMgr] Lambda get return: error=" + _error + ", payload=" + _payload);

			int _nbNotif = 0;

			if(_error == 0)
			{
				if(!string.IsNullOrEmpty(_payload))
				{
					JSONObject _json = JSONObject.Create(_payload);

					if(_json.HasField(USER_NOTIF_LAMBDA_RET_NOTIF))
					{
						List<JSONObject> _jnotifs = _json.GetField(USER_NOTIF_LAMBDA_RET_NOTIF).list;

						Debug.Log("[YRNotificationMgr] We found: " + _jnotifs.Count + " notifications !");

						for(int _i = 0; _i < _jnotifs.Count; _i++)
						{
							// Entries without "reward_type" are skipped and not counted, so a
							// payload made only of such entries is not acknowledged.
							if(_jnotifs[_i].HasField("reward_type"))
							{	
								YRJourneyAdminMsg _notif = new YRJourneyAdminMsg(_jnotifs[_i]);
								_nbNotif++;
								addNotification(_notif);
							}
							else
							{
								Debug.LogWarning("[YRNotificationMgr] getNotifications: notification is not good, not type!");
							}
						}
					}
					else
					{
						Debug.LogWarning("[YRNotificationMgr] getNotifications: can't find field 'notifications'");
					}
				}
				else
				{
					Debug.LogWarning("[YRNotificationMgr] getNotifications: payload is empty!");
				}
			}
			else
			{
				Debug.LogWarning("[YRNotificationMgr] getNotifications: Lambda error: " + _error);
			}

			// process notifications
			processAndConsume(_nbNotif > 0, true, _payload);
		});
	}
	
	/// <summary>
	/// Applies every unread queued notification on the calling thread first. After an online check
	/// it sends the ack with the same payload (its callback only logs) and returns to WAITING with
	/// the timer reset; then, if consuming, it queues the UI pass through the event processor.
	/// </summary>
	public void processAndConsume(bool _consume = true, bool _afterOnlineCheck = false, string _payload = "")
	{
		// don't do async because we prefer to wait until everything is processed.
		// we can't do async easily because we manage wallets, and who knows on what thread a callback will come.
		processNotifications();

		if(_afterOnlineCheck)
		{
			if(_consume)
			{
				__aws.lambdaCall(USER_NOTIF_LAMBDA_FUNC_ACQ,
				                 _payload,
				                 delegate(int _error2, string _payload2){
					Debug.Log("[YRNotificationMgr] Lambda Acq return: error=" + _error2 + ", payload=" + _payload2);
				});
			}
			else
			{
				Debug.Log("[YRNotificationMgr] no new notifications, we don't call acq");
			}
			// Must run before the UI pass is queued below, since canConsume only succeeds from
			// WAITING.
			goBackToWaiting(true);
		}

		if(_consume)
		{
			Debug.Log("[YRNotificationMgr] let's consume the notifications");
			ISEventProcessor.QueueEvent(__uiCtrl.consumeNotifications);
		}
	}
	
	/// <summary>
	/// Applies each unread notification's effect once and marks it read; read entries stay in the
	/// list until getFirstNotification removes them for display. Unknown types are marked read too,
	/// so they are not retried.
	/// </summary>
	protected void processNotifications()
	{
		lock(__lockNotifs)
		{
			for(int _i = 0; _i < __notifications.Count; _i++)
			{
				if(__notifications[_i].getIsRead())
				{
					continue;
				}

				string _type = __notifications[_i].getType();

				if(__notifications[_i].isReward())
				{
					string _par1 = __notifications[_i].getRewardP1();
					string _par2 = __notifications[_i].getRewardP2();
					// The "_admin" suffix is non-empty, so giveRewardToUser skips its immediate
					// popup; the message is shown later by consumeNotification.
					giveRewardToUser(	_type, _par1, _par2, "_admin",
					                 	__notifications[_i].getIsRetentionAction());
				}
				else if(_type == NOTIF_TYPE_BOA_PURCHASE)
				{
					string _order_id = __notifications[_i].getParamToString(NOTIF_PARAM_BOA_ORDER_ID);
					string _product_id = __notifications[_i].getParamToString(NOTIF_PARAM_BOA_PRODUCT_ID);
					float _amount = __notifications[_i].getParamToFloat(NOTIF_PARAM_BOA_AMOUNT);
					string _currency = __notifications[_i].getParamToString(NOTIF_PARAM_BOA_CURRENCY);

					YRJourneyIAP.Instance.finishBoacompraOrder(	_order_id, _product_id,
					                                           	_amount, _currency);
				}
				else if(	_type == NOTIF_TYPE_CHALLENGE_HEAT_START
				        || 	_type == NOTIF_TYPE_CHALLENGE_HEAT_END
				        || 	_type == NOTIF_TYPE_CHALLENGE_CHALLENGE_END)
				{
					__app.manageNotificationForChallenges(__notifications[_i]);
				}
				else
				{
					Debug.LogWarning("[YRNotificationMgr] Notification unknown: " + __notifications[_i].getType());
				}

				// mark as read to consume
				__notifications[_i].setIsRead();
			}
		}
	}
	
	/// <summary>
	/// An empty transaction suffix shows a reward popup at once; a non-positive count, an empty id
	/// or level, or an unknown type only logs a warning. The retention event below is sent for any
	/// type once the switch is done.
	/// </summary>
	public void giveRewardToUser(	string _type, string _param, string _extraParam = "", string _transactionSuffix = "",
	                             	bool _isRetentionAction = false)
	{
		int _count;
		switch(_type)
		{
		case NOTIF_TYPE_REWARD_LIVES:
		{
			_count = ISString.ParseInt(_param);
			if(_count > 0)
			{
				__app.addUserLives(_count);

				if(_transactionSuffix == string.Empty)
				{
					string _content = Localization.instance.Get("common_reward_content_lives").Replace("%n", _count.ToString());
					__uiCtrl.showPopupInformation("common_reward_title", _content);
				}
			}
			else
			{
				Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] bad quantity to give lives to user");
			}
			break;
		}
		case NOTIF_TYPE_REWARD_PRACTICE:
		{
			int _countt = ISString.ParseInt(_param, 0);
			if (_countt > 0)
			{
				__app.addUserPractices(_countt);
				if (_transactionSuffix == string.Empty)
				{
					string _content2 = Localization.instance.Get("common_reward_content_practice").Replace("%n", _countt.ToString());
					__uiCtrl.showPopupInformation("common_reward_title", _content2);
				}
			}
			else
			{
				Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] bad quantity to give practice runs to user");
			}
			break;
		}
		case NOTIF_TYPE_REWARD_PLAYBYPLAY:
		{
			int _countt2 = ISString.ParseInt(_param, 0);
			if (_countt2 > 0)
			{
				__app.addUserPlayByPlay(_countt2);
				if (_transactionSuffix == string.Empty)
				{
					string _content3 = Localization.instance.Get("common_reward_content_playbyplay").Replace("%n", _countt2.ToString());
					__uiCtrl.showPopupInformation("common_reward_title", _content3);
				}
			}
			else
			{
				Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] bad quantity to give play by play credits to user");
			}
			break;
		}
		case NOTIF_TYPE_REWARD_BOOSTS:
		{
			int _countt3 = ISString.ParseInt(_param, 0);
			if (_countt3 > 0)
			{
				__app.addUserBoosts(_countt3);
				if (_transactionSuffix == string.Empty)
				{
					string _content4 = Localization.instance.Get("common_reward_content_boosts").Replace("%n", _countt3.ToString());
					__uiCtrl.showPopupInformation("common_reward_title", _content4);
				}
			}
			else
			{
				Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] bad quantity to give boosts to user");
			}
			break;
		}
		case NOTIF_TYPE_REWARD_YRC:
		{
			_count = ISString.ParseInt(_param);
			if(_count > 0)
			{
				// The transaction label is "reward" plus the suffix, for example "reward_admin"
				// for server notifications.
				__app.addYRCToUser(_count, "reward" + _transactionSuffix);
				if(_transactionSuffix == string.Empty)
				{
					string _content = Localization.instance.Get("common_reward_content_yrc").Replace("%n", _count.ToString());
					__uiCtrl.showPopupInformation("common_reward_title", _content);
				}
			}
			else
			{
				Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] bad quantity to give YR Cash to user");
			}
			break;
		}
		case NOTIF_TYPE_REWARD_SHOPITEM:
		{
			if(_param != string.Empty)
			{
				// The item is added with the product id from _param, while the popup text uses
				// _extraParam.
				__app.addItemToUser(YRNotificationMgr.NOTIF_TYPE_REWARD_SHOPITEM, _param);
				if(_transactionSuffix == string.Empty)
				{
					string _content = Localization.instance.Get("common_reward_content_shopitem").Replace("%n", _extraParam);
					__uiCtrl.showPopupInformation("common_reward_title", _content);
				}
			}
			else
			{
				Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] product id of the product is empty");
			}
			break;
		}
		case NOTIF_TYPE_REWARD_LEVEL:
		{
			if(_param != string.Empty)
			{
				int _level = ISString.ParseInt(_param, 0);
				// The level is only ever raised: a user at level 5 given "3" gets a warning, and
				// given "7" is set to 7.
				if(_level > __app.getUserLevel())
				{
					__app.setUserLevel(_level);
					
					if(_transactionSuffix == string.Empty)
					{
						string _content = Localization.instance.Get("common_reward_content_level").Replace("%n", _extraParam);
						__uiCtrl.showPopupInformation("common_reward_title", _content);
					}
				}
				else
				{
					Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] the user is already at a higher level");
				}
			}
			else
			{
				Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] level is empty");
			}
			break;
		}
		default:
		{
			Debug.LogWarning("[YRJourneyApp] [giveRewardToUser] unknown type of reward: " + _type);
			break;
		}
		}

		if(_isRetentionAction)
		{
			__app.sendEventRetentionAction(_type);
		}
	}
	
	/// <summary>
	/// Queued by processAndConsume. Outside WAITING the pass is skipped, and read notifications
	/// stay in the list until a later pass succeeds.
	/// </summary>
	public void consumeNotifications()
	{
		bool _canConsume = canConsume();

		if(_canConsume)
		{
			Debug.Log("[YRNotificationMgr] Let's consume the admin messages");
			consumeNextAdminMsg();
		}
		else
		{
			Debug.Log("[YRNotificationMgr] Can't consume right now...");
		}
	}
	
	/// <summary>
	/// Returns and removes the first entry already marked read, or null; unread entries are left
	/// for processNotifications to apply first.
	/// </summary>
	protected YRJourneyAdminMsg getFirstNotification()
	{
		YRJourneyAdminMsg _res = null;
		lock(__lockNotifs)
		{
			for(int _i = 0; _i < __notifications.Count; _i++)
			{
				if(__notifications[_i].getIsRead())
				{
					_res = __notifications[_i];
					__notifications.RemoveAt(_i);
					break;
				}
			}
		}
		return _res;
	}

	/// <summary>
	/// Each shown message passes this method as its close callback, so the next one appears after
	/// dismissal; notifications that show nothing recurse at once. An empty list ends the pass in
	/// WAITING without resetting the poll timer.
	/// </summary>
	protected void consumeNextAdminMsg()
	{
		YRJourneyAdminMsg _notif = getFirstNotification();

		if(_notif != null)
		{
			bool _toShow = consumeNotification(_notif);
			if(!_toShow)
			{
				consumeNextAdminMsg();
			}
		}
		else
		{
			goBackToWaiting(false);
		}
	}

	/// <summary>
	/// Returns true when a message was shown and the UI will call consumeNextAdminMsg back; false
	/// means nothing was shown, so the caller must continue the chain itself. The image type is
	/// only passed along with the message to showNotification.
	/// </summary>
	protected bool consumeNotification(YRJourneyAdminMsg _notif)
	{
		string _type = _notif.getType();
		
		string _messageAdmin = string.Empty;
		int _adminImageType = 0;

		// REWARD NOTIFICATIONS
		if(_notif.isReward())
		{
			// A non-empty server comment replaces the default localized reward text.
			_messageAdmin = _notif.getComment();

			switch(_type)
			{
			case NOTIF_TYPE_REWARD_LIVES:
			{
				_adminImageType = 1;
				if(_messageAdmin == string.Empty)
				{
					_messageAdmin = Localization.Localize("common_reward_content_lives").Replace("%n", _notif.getParamToString("reward_p1"));
				}
				break;
			}
			case NOTIF_TYPE_REWARD_BOOSTS:
			{
				_adminImageType = 6;
				if(_messageAdmin == string.Empty)
				{
					_messageAdmin = Localization.Localize("common_reward_content_boosts").Replace("%n", _notif.getParamToString("reward_p1"));
				}
				break;
			}
			case NOTIF_TYPE_REWARD_PRACTICE:
			{
				_adminImageType = 7;
				if(_messageAdmin == string.Empty)
				{
					_messageAdmin = Localization.Localize("common_reward_content_practice").Replace("%n", _notif.getParamToString("reward_p1"));
				}
				break;
			}
			case NOTIF_TYPE_REWARD_PLAYBYPLAY:
			{
				_adminImageType = 8;
				if(_messageAdmin == string.Empty)
				{
					_messageAdmin = Localization.Localize("common_reward_content_playbyplay").Replace("%n", _notif.getParamToString("reward_p1"));
				}
				break;
			}
			case NOTIF_TYPE_REWARD_YRC:
			{
				_adminImageType = 2;
				if(_messageAdmin == string.Empty)
				{
					_messageAdmin = Localization.Localize("common_reward_content_yrc").Replace("%n", _notif.getParamToString("reward_p1"));
				}
				break;
			}
			case NOTIF_TYPE_REWARD_SHOPITEM:
			{
				_adminImageType = 4;
				if(_messageAdmin == string.Empty)
				{
					_messageAdmin = Localization.Localize("common_reward_content_shopitem").Replace("%n", string.Empty);
				}
				break;
			}
			case NOTIF_TYPE_REWARD_LEVEL:
			{
				_adminImageType = 5;
				if(_messageAdmin == string.Empty)
				{
					_messageAdmin = Localization.Localize("common_reward_content_level").Replace("%n", string.Empty);
				}
				break;
			}
			default:
			break;
			}
		}
		// NOTIFICATIONS FROM SERVER
		else if(_type == NOTIF_TYPE_BOA_PURCHASE)
		{
			_messageAdmin = Localization.Localize("popup_getmoreyrc_confirmation_boacompra_content");
			_adminImageType = 2;
		}
		else if(_type == NOTIF_TYPE_CHALLENGE_HEAT_START)
		{
			_messageAdmin = Localization.Localize("challenge_home_notification_heat_start");
			_adminImageType = 3;
		}
		else if(_type == NOTIF_TYPE_CHALLENGE_HEAT_END)
		{
			// State "1" means a win. Example: elo -1 on a loss uses the "_loser_one" key with %v =
			// 1; elo 12 on a win uses the "_winner" key with %v = 12. A matching sound is played
			// in both cases.
			bool _win = (_notif.getParamToString("state", "0") == "1");
			int _eloChange = _notif.getParamToInt("elo", 0);
			_eloChange = Mathf.Abs(_eloChange);

			if(_eloChange == 1)
			{
				_messageAdmin = Localization.Localize(_win ? 	"challenge_home_notification_heat_end_winner_one" :
				                                      			"challenge_home_notification_heat_end_loser_one");
			}
			else
			{
				_messageAdmin = Localization.Localize(_win ? 	"challenge_home_notification_heat_end_winner" :
				                                      			"challenge_home_notification_heat_end_loser");
			}
			_messageAdmin = _messageAdmin.Replace("%v", _eloChange.ToString());
			_adminImageType = 3;

			if(_win)
			{
				__uiCtrl.sound_menu_challengeSuccess();
			}
			else
			{
				__uiCtrl.sound_menu_challengeFailure();
			}
		}
		else if(_type == NOTIF_TYPE_CHALLENGE_CHALLENGE_END)
		{
			// Produces no message, so this returns false and the chain moves straight to the next
			// notification.
			AnalyticsManager.Instance.MultiChallengeFinished();
		}

		// show message if any
		if(_messageAdmin != string.Empty)
		{
			// Both the modal popup and the banner take consumeNextAdminMsg as their close
			// callback, which keeps the consume chain going.
			if(_notif.isShowModal())
			{
				__uiCtrl.showPopupInformation("common_reward_title", _messageAdmin, consumeNextAdminMsg);
			}
			else
			{
				__uiCtrl.showNotification(_messageAdmin, _adminImageType, consumeNextAdminMsg);
			}

			return true;
		}

		return false;
	}
}



/// <summary>
/// YR tutorial manager.
/// </summary>
public class YRTutorialMgr
{
	/// <summary>
	/// Set by the most recent constructor; the static wrappers below call through it, so one
	/// instance must exist before they are used.
	/// </summary>
	public static YRTutorialMgr INSTANCE;


	protected YRJourneyApp __app;
	protected ISTutorial __pluginTutorial;

	protected ISTutorialLesson __currentLesson;
	/// <summary>
	/// -1 while no lesson is running; otherwise it is the index of the step being shown.
	/// </summary>
	protected int __currentStep = -1;


	public YRTutorialMgr(YRJourneyApp _app)
	{
		INSTANCE = this;
		__app = _app;
	}

	public void setTutorialPlugin(ISTutorial _plugin)
	{
		__pluginTutorial = _plugin;
	}

	public bool inTutorial()
	{
		return (__currentLesson != null);
	}

	/// <summary>
	/// In YRPlay screens, call this method: tryToShowTutorial("YRPlay", -1, YRJourneyApp.GetLevelData().number)
	/// </summary>
	public void tryToShowTutorial(string _screen, int _userLevel, int _openLevel = -1)
	{
		// prevent to start multiple tutorials in a row
		if(inTutorial())
		{
			return;
		}

		// cond: if the user has max lives, do not show the update	
		string _condFeatType = string.Empty;
		// At or above the lives maximum, "region_lives" is passed to the lesson lookup as the
		// feature condition.
		if(__app.getUserNbLives() >= ISJourney.CONFIG_USER_LIVES_MAX)
		{
			_condFeatType = "region_lives";
		}

		ISTutorialLesson _lesson = __pluginTutorial.findLessonForScreenAndLevel(_screen, _userLevel, _openLevel, _condFeatType);
		if(_lesson != null)
		{
			startTutorial(_lesson);
		}
	}

	protected void startTutorial(ISTutorialLesson _lesson)
	{
		__currentLesson = _lesson;
		// Starts at step 0; showCurrentTutorialStep tells the app whether the step is the first
		// one by comparing the index with 0.
		__currentStep = 0;
		AnalyticsManager.Instance.TutorialStart(__currentLesson.getCode());
		showCurrentTutorialStep();
	}

	protected void showCurrentTutorialStep()
	{
		// A null step means the lesson is over, so stepping past the last step finishes the
		// tutorial.
		ISTutorialLessonStep _step = __currentLesson.getStepAt(__currentStep);
		if(_step != null)
		{
			__app.showTutorialStep(_step, (__currentStep == 0), _step.getHighlight());
			AnalyticsManager.Instance.TutorialStep(__currentLesson.getCode(), __currentStep, _step.getTxtKey());
		}
		else
		{
			finishTutorial();
		}
	}

	/// <summary>
	/// Records the lesson as done and clears the lesson and step before hiding, so inTutorial is
	/// false from then on.
	/// </summary>
	protected void finishTutorial()
	{
		// mark lesson as done
		__app.addTutorialDoneByUser(__currentLesson.getCode());

		AnalyticsManager.Instance.TutorialEnd(__currentLesson.getCode());
		
		__currentLesson = null;
		__currentStep = -1;

		__app.hideTutorial();
	}

	/// <summary>
	/// Advances and shows the next step; once no step exists at the new index,
	/// showCurrentTutorialStep finishes the lesson.
	/// </summary>
	public void tutorialNextStep()
	{
		__currentStep++;
		showCurrentTutorialStep();
	}

	/// <summary>
	/// Ends the current tutorial lesson.
	/// </summary>
	public void endTutorialIfAny()
	{
		if(inTutorial())
		{
			finishTutorial();
		}
	}


	// -- Static functions --
	
	public static bool InTutorial()
	{
		return INSTANCE.inTutorial();
	}
	
	public static void TutorialNextStep()
	{
		INSTANCE.tutorialNextStep();
	}
	
	public static void TutorialEndCurrent()
	{
		INSTANCE.endTutorialIfAny();
	}
}
