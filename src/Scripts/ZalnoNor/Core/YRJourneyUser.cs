/*
 * Resolves the player's community id after a load through a chain of asynchronous lookups. It
 * first tries the id stored for the game under the AWS identity, then one tied to the Facebook id,
 * then a newly created user. When the id comes from either of the last two, it also creates the
 * game player record. Each branch of the chain ends by calling loadUserAfterInit on the owning
 * YRJourneyUserMgr. The community service must be set through setISCommunity before init or any DB
 * update runs, because every remote call goes through it.
 */
using System.Collections.Generic;
using UnityEngine;

public class YRJourneyUser : ISApplicationUser
{
	/// <summary>
	/// Community service used for every remote lookup and save; null until setISCommunity is
	/// called.
	/// </summary>
	protected ISCommunity __isCommunity;
	protected YRJourneyUserMgr __userMgr;
	/// <summary>
	/// Community id; stays empty when no lookup or creation succeeds, and getYRId then returns
	/// empty.
	/// </summary>
	protected string __yrId = string.Empty;
	protected string __awsId = string.Empty;
	protected string __fbId = string.Empty;

	// ------------------------------------------------------- //
	// BUILD
	// ------------------------------------------------------- //

	public YRJourneyUser(YRJourneyUserMgr _userMgr)
	{
		__userMgr = _userMgr;
	}

	public void setISCommunity(ISCommunity _isCommunity)
	{
		__isCommunity = _isCommunity;
	}

	public string getYRId()
	{
		return __yrId;
	}

	// ------------------------------------------------------- //
	// INIT
	// ------------------------------------------------------- //

	//AFTER LOAD (PXS), SETUP OR GET ID
	public void init(string _awsId, string _fbId = "")
	{
		// Cleared first so that a re-init failing on every lookup does not keep the previous id.
		__yrId = string.Empty;

		__awsId = _awsId;
		__fbId = _fbId;

		Debug.LogError("USER INIT: aws=" + __awsId + ", FB=" + __fbId);

		// Without an AWS identity no lookup is attempted, and the session starts with no community
		// id.
		if (__awsId != string.Empty)
		{
			__isCommunity.getUserYRIdFromGame(__awsId, (string _yrId) => { init_afterYRIdFromGame(_yrId); });
		}
		else
		{
			Debug.LogError("USER INIT: aws is empty, probably offline?");

			__userMgr.loadUserAfterInit();
		}
	}

	// ------------------------------------------------------- //

	//PART A GET THE ID IN THE GAME 
	protected void init_afterYRIdFromGame(string _yrId)
	{
		//if we get it
		if (_yrId != string.Empty)
		{
			Debug.LogError("we're good, we have an id!");

			__yrId = _yrId;

			__userMgr.loadUserAfterInit();

			return;
		}


		// 2. TEST WITH IS_USER (FB ID)


		Debug.LogError("no id in the game, let's see if there is a user in ZalnoNor with us (fbid)...");

		// Second lookup by Facebook id, which may be empty; an empty result leads to creating a
		// brand new user.
		__isCommunity.getUserYRIdFromFBId(__fbId, init_afterYRIdFromFBId);
	}

	protected void init_afterYRIdFromFBId(string _yrId)
	{
		//if we get it
		if (_yrId != string.Empty)
		{
			Debug.LogError("we're good, we have an id! But we need to create the player in game");

			__yrId = _yrId;

			// The id exists but the player for this game does not, so the player is created with
			// the AWS id and the current session counters.
			__isCommunity.createPlayerForGame(__yrId, 1, __awsId, (int _idError) => { init_afterPlayerCreation(_idError); }, __dateFirstSession, __nbSessions);

			return;
		}

		//NEW USER
		Debug.LogError("still no user with us, we need to create a new one, then we'll create a player for the game");

		__isCommunity.createUser(init_afterUserCreation, __fbId, __dateFirstSession);
	}

	protected void init_afterUserCreation(string _yrId)
	{
		//if we get it
		if (_yrId != string.Empty)
		{
			Debug.LogError("we're good, we have an id! But we need to create the player in game");

			__yrId = _yrId;

			__isCommunity.createPlayerForGame(__yrId, 1, __awsId, (int _idError) => { init_afterPlayerCreation(_idError); }, __dateFirstSession, __nbSessions);
		}
		else
		{
			Debug.LogError("not good, we were not able to create a new user, probably offline...");

			__userMgr.loadUserAfterInit();
		}
	}

	protected void init_afterPlayerCreation(int _idError)
	{
		// Zero means success; either way the session goes on, so a failed creation only logs.
		if (_idError == 0)
		{
			Debug.LogError("Player is saved online");
		}
		else
		{
			Debug.LogError("Error while creating the player");
		}

		__userMgr.loadUserAfterInit();
	}

	public void updateSessionDB()
	{
		__isCommunity.updatePlayerSession(__yrId, 1, __dateLastSession, __nbSessions);
	}

	public void updateFbDB(string _fbId, string _email)
	{
		__fbId = _fbId;

		__isCommunity.updateUserFbInfos(__yrId, __fbId, _email);
	}

	public void loadAdminMessages(System.Action<List<YRJourneyAdminMsg>> _callback)
	{
		__isCommunity.loadGamePlayer(__yrId, 1, (YRGamePlayer player) =>
			{
				List<YRJourneyAdminMsg> l_return = new List<YRJourneyAdminMsg>();

				// A null player or a null message list yields an empty list and no save.
				if (player != null && player.admin_msg != null)
				{
					if (player.admin_msg_old == null)
					{
						player.admin_msg_old = new List<Dictionary<string, string>>();
					}

					// Each pending message is returned and copied into the old list. The pending
					// list is then cleared and the player saved, so the next load does not deliver
					// the same messages again. A save happens even when the pending list was
					// already empty.
					for (int i = 0; i < player.admin_msg.Count; i++)
					{
						YRJourneyAdminMsg msg = new YRJourneyAdminMsg(player.admin_msg[i]);

						l_return.Add(msg);

						player.admin_msg_old.Add(player.admin_msg[i]);
					}

					player.admin_msg.Clear();

					__isCommunity.saveGamePlayer(player);
				}

				// Invoked in every case, with an empty list when nothing was pending.
				_callback(l_return);
			});
	}

	protected override void resetAppData()
	{
	}

	protected override void loadDefaultAppData()
	{
		// Grants four shop items and equips three of them; each block is skipped when its plugin
		// is absent.
		ISPermissionUser pm = getPlugin("pm") as ISPermissionUser;

		if (pm != null)
		{
			pm.addItem("shopitem", "bodyboard_zalnonor_yr_bodyboard_crescent_tail", true);
			pm.addItem("shopitem", "bodyboard_fins_zalnonor_yr_fins_delta_shape", true);
			pm.addItem("shopitem", "wetsuit_zalnonor_yr_boardshort_boardshort", true);
			pm.addItem("shopitem", "wetsuit_zalnonor_yr_tshirt_tshirt", true);
		}

		ISSurfEngineUser se = getPlugin("se") as ISSurfEngineUser;

		if (se != null)
		{
			se.equipItem("bodyboard", "crescent_tail", "bodyboard_zalnonor_yr_bodyboard_crescent_tail");
			se.equipItem("bodyboard_fins", "delta_shape", "bodyboard_fins_zalnonor_yr_fins_delta_shape");
			se.equipItem("wetsuit", "boardshort", "wetsuit_zalnonor_yr_boardshort_boardshort");
		}
	}

	protected override void loadAppData(Dictionary<string, string> _data)
	{
	}

	protected override void exportAppData(ref Dictionary<string, string> _data)
	{
	}

	protected override string mergeConflictAppData(string _keySuffix, string _remoteValue)
	{
		// The remote value always wins a merge conflict.
		return _remoteValue;
	}
}
