/*
 * Keeps a player's account state as one flat string-to-string map. Session counters are owned
 * here, app fields come from a subclass, and per-plugin fields are delegated to
 * ISPluginUserInterface objects registered by short code. load resets everything, then reads
 * session fields, app fields and each plugin's fields in turn. export writes them in the same
 * order into one dictionary. Keys have the form "prefix_field", and mergeConflict uses the part
 * before the first underscore to route a conflicting remote value to the session merge, the
 * matching plugin or the subclass.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/**
 *	Handle users account, session and global info for every plugin
 */
public abstract class ISApplicationUser
{
	#region event names

	/// <summary>
	/// Raised by startNewSession with FIELD_USER_PREFIX as its module.
	/// </summary>
	public const string EVENT_CHANGE_SESSION	= "session";

	#endregion

	#region handling plugin specifique session fields 

	/// <summary>
	/// Key prefix for session fields; mergeConflict tests it before the plugin codes, so a plugin
	/// registered as "uu" would never receive its conflicts.
	/// </summary>
	public const string FIELD_USER_PREFIX	= "uu";
	public const string FIELD_FIRST_SESSION = "first_session";
	public const string FIELD_LAST_SESSION	= "last_session";
	public const string FIELD_NB_SESSIONS	= "nb_sessions";
	public const string FIELD_LIFETIME		= "lifetime";

	#endregion

	#region security

	/// <summary>
	/// Set at the end of load and loadDefault and cleared by reset; while it is false,
	/// mergeConflictSession returns the remote value untouched.
	/// </summary>
	protected bool __isInit;

	#endregion

	#region session info

	protected DateTime __dateFirstSession;
	protected DateTime __dateLastSession;
	protected int __nbSessions;
	/// <summary>
	/// Whole days between the first and last session. It is exported but never read back, because
	/// loadSessionInfos recomputes it from the two dates.
	/// </summary>
	protected int __lifetime;

	#endregion

	#region plugins

	/// <summary>
	/// Keyed by plugin short code, which is also the key prefix that mergeConflict matches against.
	/// </summary>
	protected Dictionary<string, ISPluginUserInterface> __pluginData;

	#endregion

	#region Abstract

	// Reset all your data to default
	// do not init it, job is performed by loadDefaultAppData
	protected abstract void resetAppData();

	protected abstract void loadDefaultAppData();

	// Load application specific data
	protected abstract void loadAppData(Dictionary<string, string> _data);

	// Export application specific data
	protected abstract void exportAppData(ref Dictionary<string, string> _data);
	
	// merge app specific datas in conflictual situation
	protected abstract string mergeConflictAppData(string _keySuffix, string _remoteValue);
	
	#endregion

	#region constructor
	
	public ISApplicationUser()
	{
		__pluginData = new Dictionary<string, ISPluginUserInterface>();
	}

	#endregion

	#region OnChanged

	public delegate void callbackOnChange(ISEvent _event, bool _saveChanges);
	public event callbackOnChange OnChanged;

	#endregion

	#region handle plugins

	/// <summary>
	/// setUser runs first so the plugin can raise events through this user; Dictionary.Add throws
	/// if the code is already registered.
	/// </summary>
	public void addPlugin(string _code, ISPluginUserInterface _pluginData)
	{
		_pluginData.setUser(this);
		__pluginData.Add(_code, _pluginData);
	}

	public void sendOnChanged(string _eventName, string _eventModule = "")
	{
		sendOnChanged(new ISEvent(_eventName, _eventModule));
	}

	public void sendOnChanged(ISEvent _event, bool _saveChanges = true)
	{
		OnChanged(_event, _saveChanges);
	}

	#endregion

	#region public class

	/**
	 *	Reset the application info corresponding to a player account
	 *	No default loaded in there, it's done later in the default load
	 */
	public void reset()
	{
		resetAppData();

		foreach(KeyValuePair<string, ISPluginUserInterface> _data in __pluginData) _data.Value.reset();
		__isInit = false;
	}

	public bool isInit()
	{
		return __isInit;
	}

	public void loadDefault()
	{
		// reset clears __isInit, so the account reports initialised only after every default below
		// has been applied.
		reset();
		foreach(KeyValuePair<string, ISPluginUserInterface> _data in __pluginData) _data.Value.loadDefault();

		// loadDefaultAppData is not run by reset()
		loadDefaultAppData();
		// Both dates are set to now with zero sessions, so the first startNewSession brings the
		// count to 1.
		startNewAccount();

		__isInit = true;
	}

	protected void startNewAccount()
	{
		__dateFirstSession	= DateTime.Now;
		__dateLastSession	= DateTime.Now;

		__nbSessions		= 0;
		__lifetime			= 0;
	}

	public void startNewSession()
	{
		__dateLastSession = DateTime.Now;
		__nbSessions ++;
		// TimeSpan.Days truncates, so sessions 47 hours apart give a lifetime of 1.
		__lifetime = (__dateLastSession - __dateFirstSession).Days;

		sendOnChanged(EVENT_CHANGE_SESSION, FIELD_USER_PREFIX);
	}

	protected void loadSessionInfos(Dictionary<string, string> _data)
	{
		// load dates
		{
			string _key = ISPluginUserInterface.BuildFieldName(FIELD_USER_PREFIX, FIELD_FIRST_SESSION);
			// Parsed with the invariant culture to match the invariant text written by
			// AddFieldValue; a missing key falls back to now.
			if( _data.ContainsKey(_key) ) __dateFirstSession = DateTime.Parse(_data[_key], CultureInfo.InvariantCulture);
			else __dateFirstSession = DateTime.Now;
		}

		{
			string _key = ISPluginUserInterface.BuildFieldName(FIELD_USER_PREFIX, FIELD_LAST_SESSION);
			if( _data.ContainsKey(_key) ) __dateLastSession = DateTime.Parse(_data[_key], CultureInfo.InvariantCulture);
			else __dateLastSession = DateTime.Now;
		}

		// nb session
		{
			string _key = ISPluginUserInterface.BuildFieldName(FIELD_USER_PREFIX, FIELD_NB_SESSIONS);
			// int.Parse throws FormatException on non-numeric text.
			if( _data.ContainsKey(_key) ) __nbSessions = int.Parse(_data[_key]);
			else __nbSessions = 0;
		}

		// The saved lifetime field is ignored and recomputed from the dates just loaded.
		updateLifetime();
	}

	protected void updateLifetime()
	{
		__lifetime = (__dateLastSession - __dateFirstSession).Days;
	}

	protected void exportSessionInfos(ref Dictionary<string, string> _data)
	{
		// Produces keys such as "uu_first_session"; the Add inside throws if _data already holds
		// one of them.
		ISPluginUserInterface.AddFieldValue(ref _data, FIELD_USER_PREFIX, FIELD_FIRST_SESSION,	__dateFirstSession);
		ISPluginUserInterface.AddFieldValue(ref _data, FIELD_USER_PREFIX, FIELD_LAST_SESSION,	__dateLastSession);
		ISPluginUserInterface.AddFieldValue(ref _data, FIELD_USER_PREFIX, FIELD_NB_SESSIONS,	__nbSessions);
		ISPluginUserInterface.AddFieldValue(ref _data, FIELD_USER_PREFIX, FIELD_LIFETIME,		__lifetime);
	}

	/** Load all user data from account and apply them
	 */
	public void load(Dictionary<string, string> _data)
	{
		// State is cleared but defaults are not applied, so anything missing from _data is left to
		// each load routine's own fallback.
		reset();

		loadSessionInfos(_data);
		loadAppData(_data);

		foreach(KeyValuePair<string, ISPluginUserInterface> _item in __pluginData) _item.Value.load(_data);

		__isInit	= true;
	}

	/** Preparee the data to send a save request
	 */
	public void export(ref Dictionary<string, string> _data)
	{
		exportSessionInfos(ref _data);
		exportAppData(ref _data);
		foreach(KeyValuePair<string, ISPluginUserInterface> _item in __pluginData) _item.Value.export(ref _data);
	}

	// handle conflict in local data
	protected string mergeConflictSession(string _keySuffix, string _remoteValue)
	{
		// Before load or loadDefault the local values are meaningless, so the remote value wins.
		if( !isInit() ) return _remoteValue;

		string _ret = _remoteValue;
		if( _keySuffix == FIELD_FIRST_SESSION )
		{
			// The field is passed by ref, so the helper can update local state as well as return
			// the value to keep.
			_ret = ISUtils.MergeMin(ref __dateFirstSession, _remoteValue);
		}
		else if( _keySuffix == FIELD_LAST_SESSION )
		{
			_ret = ISUtils.MergeMax(ref __dateLastSession, _remoteValue);
		}
		else if( _keySuffix == FIELD_NB_SESSIONS )
		{
			_ret = ISUtils.MergeMax(ref __nbSessions, _remoteValue);
		}

		// Runs after every branch so the lifetime follows any merged date; other suffixes, such as
		// lifetime, return the remote value unchanged.
		updateLifetime();

		return _ret;
	}

	public string mergeConflict(string _key, string _remoteValue)
	{
		// check the underscore in the key
		string[] _tab = ISString.SplitFirst(_key, '_');
		// A key such as "uu_nb_sessions" yields "uu" and "nb_sessions"; a key that does not split
		// into two parts keeps the remote value.
		if( _tab.Length != 2 ) return _remoteValue;

		// check plugin name
		if( _tab[0] == FIELD_USER_PREFIX ) return mergeConflictSession(_tab[1], _remoteValue);
		else if( __pluginData.ContainsKey(_tab[0]) ) return __pluginData[_tab[0]].mergeConflict(_tab[1], _remoteValue);
		else return mergeConflictAppData(_key, _remoteValue);
	}

	/// <summary>
	/// Returns null for a code that was never registered.
	/// </summary>
	public ISPluginUserInterface getPlugin(string _shortName)
	{
		if( __pluginData.ContainsKey(_shortName) ) return __pluginData[_shortName];
		return null;
	}

	#endregion
}
