using System;
using System.Collections.Generic;
using UnityEngine;

/**
 *	The ZalnoNor community on AWS: its users (yr_user, one YRID for all the games), their players in each game (yr_game_player)
 *	and their bank transactions (yr_bank_transaction)
 */
public class ISCommunity
{
	public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

	protected ISAWS __aws;
	protected bool __debug;

	public ISCommunity(ISAWS _aws, bool _debug)
	{
		__aws = _aws;
		__debug = _debug;
	}

	// ------------------------------------------------------- //
	// USER
	// ------------------------------------------------------- //

	//! the YRID of the player of this AWS identity, empty if none
	public void getUserYRIdFromGame(string _awsId, Action<string> _callback)
	{
		__aws.dbFindItemsFromIndex<YRGamePlayer>("awsid", _awsId, (List<YRGamePlayer> _players) => { _callback(_players.Count > 0 ? _players[0].yrid : string.Empty); });
	}

	//! the YRID of the user of this Facebook id, empty if none
	public void getUserYRIdFromFBId(string _fbId, Action<string> _callback)
	{
		if (_fbId == string.Empty)
		{
			_callback(string.Empty);

			return;
		}

		__aws.dbFindItemsFromIndex<YRUser>("fbid", _fbId, (List<YRUser> _users) => { _callback(_users.Count > 0 ? _users[0].yrid : string.Empty); });
	}

	//! a new user: his YRID in the callback, empty if not saved
	public void createUser(Action<string> _callback, string _fbId, DateTime _dateCreation)
	{
		YRUser l_user = new YRUser();
		l_user.yrid = Guid.NewGuid().ToString();
		l_user.fbid = emptyToNull(_fbId);
		l_user.date_creation = _dateCreation.ToString(DATE_FORMAT);

		__aws.dbSaveItem(l_user, (int _idError) => { _callback(_idError == 0 ? l_user.yrid : string.Empty); log("createUser", _idError); }, false);
	}

	public void updateUserFbInfos(string _yrId, string _fbId, string _email)
	{
		YRUser l_user = new YRUser();
		l_user.yrid = _yrId;
		l_user.fbid = emptyToNull(_fbId);
		l_user.email = emptyToNull(_email);

		__aws.dbSaveItem(l_user, (int _idError) => { log("updateUserFbInfos", _idError); }, true);
	}

	// ------------------------------------------------------- //
	// GAME PLAYER
	// ------------------------------------------------------- //

	//! callback: 0 saved, else error
	public void createPlayerForGame(string _yrId, int _gameId, string _awsId, Action<int> _callback, DateTime _dateFirstSession, int _nbSessions)
	{
		YRGamePlayer l_player = new YRGamePlayer();
		l_player.yrid = _yrId;
		l_player.gameid = _gameId;
		l_player.awsid = _awsId;
		l_player.session_date_first = _dateFirstSession.ToString(DATE_FORMAT);
		l_player.session_date_last = l_player.session_date_first;
		l_player.session_count = _nbSessions;

		__aws.dbSaveItem(l_player, (int _idError) => { log("createPlayerForGame", _idError); _callback(_idError); }, false);
	}

	public void updatePlayerSession(string _yrId, int _gameId, DateTime _dateLastSession, int _nbSessions)
	{
		YRGamePlayer l_player = new YRGamePlayer();
		l_player.yrid = _yrId;
		l_player.gameid = _gameId;
		l_player.session_date_last = _dateLastSession.ToString(DATE_FORMAT);
		l_player.session_count = _nbSessions;

		__aws.dbSaveItem(l_player, (int _idError) => { log("updatePlayerSession", _idError); }, true);
	}

	//! the player, null if none
	public void loadGamePlayer(string _yrId, int _gameId, Action<YRGamePlayer> _callback)
	{
		__aws.dbFindItem<YRGamePlayer>(_yrId, _gameId, _callback);
	}

	public void saveGamePlayer(YRGamePlayer _player)
	{
		__aws.dbSaveItem(_player, (int _idError) => { log("saveGamePlayer", _idError); }, false);
	}

	// ------------------------------------------------------- //
	// BANK
	// ------------------------------------------------------- //

	public void saveBankTransaction(string _yrId, int _reward, float _totalPaid, string _currency, string _moreParam1, string _moreParam2)
	{
		YRBankTransaction l_transaction = new YRBankTransaction();
		l_transaction.yrid = _yrId;
		l_transaction.date = DateTime.Now.ToString(DATE_FORMAT + ".fff");
		l_transaction.reward = _reward;
		l_transaction.total_paid = _totalPaid;
		l_transaction.currency = _currency;
		l_transaction.more_param1 = _moreParam1;
		l_transaction.more_param2 = _moreParam2;

		__aws.dbSaveItem(l_transaction, (int _idError) => { log("saveBankTransaction", _idError); }, false);
	}

	// ------------------------------------------------------- //
	// TOOLS
	// ------------------------------------------------------- //

	//! an index key can't be empty in the tables: no value then
	protected static string emptyToNull(string _value)
	{
		return string.IsNullOrEmpty(_value) ? null : _value;
	}

	protected void log(string _call, int _idError)
	{
		if (__debug)
		{
			Debug.Log("[ISCommunity." + _call + "] error=" + _idError);
		}
	}
}
