/*
 * Owns the journey user and drives sign-in, dataset sync and session start against the Facebook
 * and AWS wrappers. Those wrappers are given through init and must be set before any login call.
 * Login runs as a callback chain: tryLogin or skipSignIn authenticates, authentificate_back opens
 * and syncs the user dataset, and authentificate_backAfterUserSync interprets the sync status.
 * loadUserAfterLogin then loads or creates the user data and hands over to YRJourneyUser.init,
 * which calls back loadUserAfterInit, and the app hears the outcome through tryLoginBack. Later
 * user changes set a dirty flag that tryToSyncChanges pushes to AWS and Swrve.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using URRemote;
using Swrve;

public class YRJourneyUserMgr
{
	/// <summary>
	/// Maximum number of sign-out and re-authenticate rounds after a rights failure before login
	/// gives up.
	/// </summary>
	public const int AUTH_NB_TRIES = 3;
	public const string AUTH_PROVIDER_FACEBOOK = "graph.facebook.com";
	
	protected YRJourneyApp __app;
	protected YRJourneyUser __user;
	protected bool __userIncognito = false;
	protected ISFacebook __fbMgr;
	protected ISAWS __aws;
	
	protected DateTime __lastChange;
	/// <summary>
	/// Set while an AWS synchronization is in flight and cleared only by syncChanges_back, so no
	/// new sync starts before that callback.
	/// </summary>
	protected bool __isSyncing;
	protected bool __needToSync;
	/// <summary>
	/// Set when linking starts from a session with no known AWS identity, so the link ends by
	/// loading the user instead of reporting back to the app.
	/// </summary>
	protected bool __goHomeAfterLink = false;
	/// <summary>
	/// Counts rights failures across re-authentication rounds; reset only when authentificate
	/// starts a fresh attempt.
	/// </summary>
	protected int __nbAuthTries = 0;

	// ------------------------------------------------------- //
	// BUILD
	// ------------------------------------------------------- //
	
	public YRJourneyUserMgr(YRJourneyApp _app)
	{
		__app = _app;
		
		__user = new YRJourneyUser(this);
		__user.OnChanged += onUserChanged;
	}

	public void initISCommunity(ISCommunity _isCommunity)
	{
		__user.setISCommunity(_isCommunity);
	}

	// ------------------------------------------------------- //
	// ONCHANGED
	// ------------------------------------------------------- //

	protected void onUserChanged(ISEvent _event, bool _saveChanges)
	{
		switch (_event.getModule())
		{
			case "pm":
				switch (_event.getName())
				{
					case "yrc_set":
					case "yrc_add":
					case "yrc_sub":
						// Every balance event forwards the new total to subscribers; only
						// additions are also reported as currency given.
						int newBalance = _event.getParamToInt("newamount");
						int amount = _event.getParamToInt("amount");

						UserBalanceManager.CallBalanceUpdateSubscribers(newBalance);

						if (_event.getName() == "yrc_add")
						{
							AnalyticsManager.Instance.CurrencyGiven(amount);
						}
						break;
				}
				break;
		}

		// Only changes flagged for saving mark the data dirty and restart the one-second quiet
		// window checked by tryToSyncChanges.
		if (_saveChanges)
		{
			__lastChange = DateTime.Now;
			__needToSync = true;
		}
	}

	// ------------------------------------------------------- //
	// SYNC FROM CHANGE
	// ------------------------------------------------------- //

	public void tryToSyncChanges(bool _force = false)
	{
		//only if changes and not syncing
		if ((__needToSync && !__isSyncing) || _force)
		{
			//check if last change was more thatn 1sec
			double secondsLastChange = (DateTime.Now - __lastChange).TotalMilliseconds;

			// Value is in milliseconds. A change made 400 ms ago gives 400, fails this test and
			// leaves __needToSync set, so a later call retries; at 1000 or more the sync starts.
			// Forcing skips the dirty and in-flight checks but not this wait.
			if (secondsLastChange >= 1000)
			{
				//GO
				__isSyncing = true;
				// Cleared before syncing, so changes made during the sync mark the data dirty
				// again for the next round.
				__needToSync = false;

				syncChanges();
			}
		}
	}

	protected void syncChanges()
	{
		// The whole exported user data is sent each time: first to Swrve for segmentation, then
		// into the AWS dataset before synchronizing.
		Dictionary<string, string> l_export = new Dictionary<string, string>();
		__user.export(ref l_export);

		Debug.LogError("SAVE CHANGES");

		syncChangesOnSWRVE(l_export);
		__aws.updateUserDataSet(l_export);

		__aws.synchronizeUserDataset(syncChanges_back, syncChanges_conflict);
	}

	protected void syncChanges_back()
	{
		__isSyncing = false;
	}

	protected string syncChanges_conflict(string _key, string _remoteValue)
	{
		Debug.LogError("Conflict at: " + _key + ", remote value=" + _remoteValue);

		// Each conflicting key is delegated to the user object, whose answer becomes the stored
		// value.
		return __user.mergeConflict(_key, _remoteValue);
	}

	// ------------------------------------------------------- //
	// EXPORT ON SWRVE (FOR SEGMENTATION)
	// ------------------------------------------------------- //

	protected void syncChangesOnSWRVE(Dictionary<string, string> _export)
	{
		Debug.Log("[User] Update User on SWRVE");

		// Maps Swrve property names to exported field names, each built from a module prefix and a
		// field.
		Dictionary<string, string> l_keys = new Dictionary<string, string>();
		l_keys.Add("date_first_session", ISPluginUserInterface.BuildFieldName("uu", "first_session"));
		l_keys.Add("date_last_session", ISPluginUserInterface.BuildFieldName("uu", "last_session"));
		l_keys.Add("nb_sessions", ISPluginUserInterface.BuildFieldName("uu", "nb_sessions"));
		l_keys.Add("lifetime", ISPluginUserInterface.BuildFieldName("uu", "lifetime"));
		l_keys.Add("nb_lives", ISPluginUserInterface.BuildFieldName("jy", "lvsnb"));
		l_keys.Add("time_since_last_life", ISPluginUserInterface.BuildFieldName("jy", "lvsdate"));
		l_keys.Add("last_spot_unlocked", ISPluginUserInterface.BuildFieldName("jy", "lvl"));
		l_keys.Add("nb_yrcash", ISPluginUserInterface.BuildFieldName("pm", "yrc"));
		l_keys.Add("nb_yrc_orders", ISPluginUserInterface.BuildFieldName("pm", "trans_nb"));

		Dictionary<string, string> l_propertyToSend = new Dictionary<string, string>();
		l_propertyToSend["device_model"] = SystemInfo.deviceModel;
		l_propertyToSend["device_unique_id"] = SystemInfo.deviceUniqueIdentifier;
		l_propertyToSend["game_version"] = 10111.ToString();

		// Only fields present in the export are sent, while the device and version properties
		// always are. The mapped names differ from those three, so Add never meets a duplicate
		// key.
		foreach (KeyValuePair<string, string> kvp in l_keys)
		{
			if (_export.ContainsKey(kvp.Value))
			{
				l_propertyToSend.Add(kvp.Key, _export[kvp.Value]);
			}
		}

		SwrveEventManager.UpdateUserProperties(l_propertyToSend);
	}

	// ------------------------------------------------------- //
	// MANAGE
	// ------------------------------------------------------- //

	//INIT
	public void init(ISFacebook _isFb, ISAWS _isAws)
	{
		__fbMgr = _isFb;
		__aws = _isAws;
	}

	//USER
	public YRJourneyUser getUser()
	{
		return __user;
	}

	//LOGIN

	public void tryLogin()
	{
		bool l_authDone = false;

		// With a Facebook session the token is exchanged with AWS; without one,
		// authentificate_back runs at once and relies on the AWS auth state already present.
		l_authDone = __fbMgr.isUserSignedIn();

		if (l_authDone)
		{
			authentificate(AUTH_PROVIDER_FACEBOOK, authentificate_back);
		}
		else
		{
			authentificate_back();
		}
	}

	protected string getTokenFromAuth(string _authProvider)
	{
		if (_authProvider == AUTH_PROVIDER_FACEBOOK)
		{
			return __fbMgr.getUserToken().TokenString;
		}

		return string.Empty;
	}

	protected void authentificate(string _authProvider, System.Action _callback, bool _start = true)
	{
		// Only a fresh attempt resets the counter; retries from authentificate_backAfterUserSync
		// pass false, so failures add up.
		if (_start)
		{
			__nbAuthTries = 0;
		}

		string l_authToken = getTokenFromAuth(_authProvider);

		if (l_authToken != string.Empty)
		{
			__aws.authentificate(_authProvider, l_authToken, _callback);
		}
		else
		{
			// With no token the callback is not invoked, so the login chain stops here.
			Debug.LogError("[YRJourneyUserMgr.authentificate] AUTHENTIFICATION TOKEN is empty");
		}
	}

	public void skipSignIn()
	{
		Debug.LogError("SKIP SIGN IN");

		// Remembered so that a rights retry re-runs the anonymous path instead of Facebook.
		__userIncognito = true;

		__aws.authentificate(null, null, authentificate_back);
	}

	protected void authentificate_back()
	{
		if (__aws.isAuthDone())
		{
			// The dataset is opened before syncing so that the sync covers this user's stored
			// data.
			__aws.openUserDataset("yr_journey_main");

			__aws.synchronizeUserDataset(authentificate_backAfterUserSync, syncChanges_conflict);
		}
		else
		{
			// AWS auth is not done, so the app is told with no messages.
			__app.tryLoginBack(null);
		}
	}

	protected void loadUserAfterLogin()
	{
		// An empty dataset means a first launch on this identity: progression is imported from an
		// old local user, or defaults are set.
		if (__aws.isUserDataSetEmpty())
		{
			Debug.LogError("User is new!!");

			initNewUser();
		}
		else
		{
			Dictionary<string, string> l_export = __aws.getUserDataSet();

			__user.load(l_export);

			Debug.LogError("User has been here already, we load everything from it");
		}

		string l_awsId = __aws.getIdentity();
		string l_fbId = __fbMgr.getUserId();

		// Hands over to the user's id resolution, which ends by calling loadUserAfterInit.
		__user.init(l_awsId, l_fbId);
	}

	public void loadUserAfterInit()
	{
		Debug.LogError("SESSION START");

		// Session counters are advanced before being pushed to the community DB. Admin messages
		// come last because their callback reports the finished login to the app.
		__user.startNewSession();

		__user.updateSessionDB();

		updateFbUserInfos();

		loadAdminMessages();
	}
	
	protected void loadAdminMessages()
	{
		Debug.LogError("Load Admin Messages");

		__user.loadAdminMessages(loadAdminMessages_back);
	}

	protected void loadAdminMessages_back(List<YRJourneyAdminMsg> _msg)
	{
		__app.tryLoginBack(_msg);
	}
	
	protected void updateFbUserInfos()
	{
		if (__fbMgr.isUserSignedIn())
		{
			string fields = "email";

			__fbMgr.getGraphFields(fields, updateFbUserInfos_back);
		}
	}

	protected void updateFbUserInfos_back(Dictionary<string, object> _data)
	{
		if (_data != null)
		{
			string fbId = __fbMgr.getUserId();
			string email = string.Empty;

			if (_data.ContainsKey("email"))
			{
				email = _data["email"] as string;
			}

			__user.updateFbDB(fbId, email);
		}
	}

	protected void authentificate_backAfterUserSync()
	{

		int l_syncResult = __aws.getSyncStatus();

		Debug.LogError("Sync return=" + l_syncResult);

		// Status 0 is a clean sync, -3 is split by cause, and any other value ends the login with
		// no messages.
		if (l_syncResult == 0)
		{
			loadUserAfterLogin();
		}
		else
		{
			bool l_loginAgain = false;
			bool l_mergeWithIdentity = false;
			bool l_exitLoop = false;

			if (l_syncResult == -3)
			{
				//we're offline, just launch the game
				if (!ConnexionState.IsOnlineNow())
				{
					Debug.LogError("FAIL SYNC: we're offline!!!");
					
					// While offline the user loads from the local cache.
					loadUserAfterLogin();
				}
				else if (__aws.isStoppedBecauseNewIdentity())
				{
					Debug.LogError("FAIL SYNC: new identity, gonna merge the cache with the remote identity, are you sure?");

					// On an identity change the flag is reset and the sync retried, merging cached
					// data into the remote identity.
					__aws.resetChangedIdentity();

					l_mergeWithIdentity = true;
				}
				else
				{
					Debug.LogError("FAIL SYNC: don't have the rights, let's signout then sign in again");

					l_loginAgain = true;
				}
			}
			else
			{
				l_exitLoop = true;
			}

			if (l_exitLoop)
			{
				__app.tryLoginBack(null);
			}
			else if (l_mergeWithIdentity)
			{
				__aws.synchronizeUserDataset(authentificate_backAfterUserSync, syncChanges_conflict);
			}
			else if (l_loginAgain)
			{
				__aws.signOut();

				// Example: the first and second rights failures bring the count to 1 and 2 and
				// retry; the third makes it 3, which reaches AUTH_NB_TRIES, ends the login and
				// shows the error popup.
				__nbAuthTries++;

				if (__nbAuthTries >= AUTH_NB_TRIES)
				{
					__app.tryLoginBack(null);

					Singleton<YRUIController>.Instance.showPopupInformation("login_popup_error_title", "login_popup_error_toomuch_content", null);
				}
				else
				{
					if (__userIncognito)
					{
						skipSignIn();
					}
					else
					{
						// Passing false keeps the accumulated failure count.
						authentificate(AUTH_PROVIDER_FACEBOOK, authentificate_back, false);
					}
				}
			}
		}
	}
	
	protected void initNewUser()
	{
		bool l_import = importProgressionFromOldUser();

		if (!l_import)
		{
			Debug.LogError("No old user, we init by DEFAULT");

			__user.loadDefault();
		}
		else
		{
			Debug.LogError("Import from OLD user is good!");
		}
	}
	
	protected bool importProgressionFromOldUser()
	{
		// After a successful import, destroyAll is called on the old user once its progression has
		// been loaded.
		User l_old = User.CreateFromXML();
		
		if (l_old != null)
		{
			Dictionary<string, string> l_data = l_old.exportProgression();

			__user.load(l_data);

			l_old.destroyAll();

			return true;
		}

		return false;
	}

	//SIGNIN
	
	public void launchSignIn(string _authProvider)
	{
		if (_authProvider == AUTH_PROVIDER_FACEBOOK)
		{
			// Both paths end in tryLogin, which rechecks the Facebook session itself.
			__fbMgr.signIn("public_profile,email,user_friends", tryLogin);
		}
		else
		{
			tryLogin();
		}
	}
	
	public void linkAccountToFacebook()
	{
		__goHomeAfterLink = false;

		__fbMgr.signIn("public_profile,email,user_friends", linkAccountToFacebook_afterSignin);
	}

	protected void linkAccountToFacebook_afterSignin()
	{
		if (__fbMgr.isUserSignedIn())
		{
			Debug.Log("We're good with Facebook, let's authentificate with AWS, our identity=" + __aws.getIdentity());

			//if no AWS identifier, need to logout from AWS (cause we were in anonymous mode)
			if (!__aws.isIdentityKnown())
			{
				Debug.Log("NO AWS IDENTITY!");
				__goHomeAfterLink = true;
				// Signing out of the identity-less AWS session lets the following Facebook
				// authentication start a new one.
				__aws.signOut();
			}

			authentificate(AUTH_PROVIDER_FACEBOOK, linkAccountToFacebook_afterAuthentificate);
		}
		else
		{
			Debug.LogWarning("User is not signed in with Facebook");

			__app.linkAccountToFacebookOver(false);
		}
	}

	protected void linkAccountToFacebook_afterAuthentificate()
	{
		// No conflict handler is passed here, unlike the login sync.
		__aws.synchronizeUserDataset(linkAccountToFacebook_afterSync, null);
	}

	protected void linkAccountToFacebook_afterSync()
	{
		int l_synchRetun = __aws.getSyncStatus();

		Debug.Log("Sync return=" + l_synchRetun);

		bool l_success = false;

		if (l_synchRetun == 0)
		{
			l_success = true;

			// A clean sync ends anonymous mode and refreshes the stored Facebook email.
			__userIncognito = false;

			updateFbUserInfos();

			Debug.Log("LINK GOOD! we change the icon");
		}
		else if (l_synchRetun == -3)
		{
			if (__aws.isStoppedBecauseNewIdentity())
			{
				Debug.Log("LINK ACCOUNT FAIL SYNC: new identity, gonna merge the cache with the remote identity, are you sure?");

				__aws.resetChangedIdentity();
				__userIncognito = false;

				// After an identity merge, control moves to the login status handler, which loads
				// the user, so no link result is reported from here.
				__aws.synchronizeUserDataset(authentificate_backAfterUserSync, null);

				return;
			}
		}

		//WAY OUT
		if (__goHomeAfterLink)
		{
			// A link started from a session with no known AWS identity ends by loading the user;
			// otherwise the app receives success or failure.
			loadUserAfterLogin();
		}
		else
		{
			__app.linkAccountToFacebookOver(l_success);
		}
	}

	//SIGNOUT

	public void signOut()
	{
		__fbMgr.signOut();
		__aws.signOut();

		__userIncognito = false;
	}

	public void resetUserData()
	{
		if (__user != null)
		{
			__user.reset();
		}
	}

	//ACCOUNT

	public bool isUserSignedIn()
	{
		// Reflects AWS auth only, not the Facebook session.
		return __aws.isAuthDone();
	}

	public bool isUserIncognito()
	{
		return __userIncognito;
	}

	public string getUserId()
	{
		if (__user != null)
		{
			return __user.getYRId();
		}

		return string.Empty;
	}
}
