/*
 * Base class for one plugin's share of the user data. It reads and writes fields in the shared
 * dictionary under keys prefixed with the plugin's short name, and it forwards change events to
 * the owning ISApplicationUser. The plugin must be registered through addPlugin, which calls
 * setUser, before sendOnChanged is used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/**
 *	To be extended by all plugins
 *	Interface between plugin and ISApplicationUser
 */
public abstract class ISPluginUserInterface
{
	/// <summary>
	/// Supplies the short name used as the prefix of every key and as the module of every event.
	/// </summary>
	protected ISPluginInterface __plugin;
	protected ISApplicationUser __user;

	public abstract void reset();
	public abstract void loadDefault();
	public abstract void export(ref Dictionary<string, string> _data);
	public abstract void load(Dictionary<string, string> _data);
	public abstract string mergeConflict(string _keySuffix, string _remoteValue);

	// after a sync, the plugin may read the synced data
	public virtual void updateAfterSync(Dictionary<string, string> _data) {}
	
	public ISPluginUserInterface(ISPluginInterface _plugin)
	{
		__plugin = _plugin;
	}

	public void setUser(ISApplicationUser _user)
	{
		__user		= _user;
	}

	public ISEvent createEvent(string _name)
	{
		// The module equals the key prefix, so listeners can tell which plugin changed.
		return new ISEvent(_name, __plugin.getShortName());
	}

	public void sendOnChanged(string _eventName, bool _saveChanges = true)
	{
		ISEvent _event = createEvent(_eventName);
		sendOnChanged(_event, _saveChanges);
	}

	public void sendOnChanged(ISEvent _event, bool _saveChanges = true)
	{
		__user.sendOnChanged(_event, _saveChanges);
	}

	protected string createKeyName(string _key)
	{
		// Gives the same result as BuildFieldName with this plugin's short name.
		return __plugin.getShortName() + "_" + _key;
	}

	// static version 
	public static string BuildFieldName(string _pluginShortCode, string _fieldCode)
	{
		// BuildFieldName("uu", "nb_sessions") gives "uu_nb_sessions"; field codes can contain
		// underscores because mergeConflict only splits at the first one.
		return _pluginShortCode + "_" + _fieldCode;
	}

	public static void AddFieldValue(ref Dictionary<string, string> _data, string _pluginShortCode, string _fieldCode, object _value)
	{
		string _key = BuildFieldName(_pluginShortCode, _fieldCode);
		// The invariant culture lets dates and numbers round-trip through DateTime.Parse with the
		// invariant culture; Add throws on a key that is already present.
		_data.Add(_key, Convert.ToString(_value, CultureInfo.InvariantCulture));
	}

	// instance version 
	protected void addFieldValue(ref Dictionary<string, string> _data, string _fieldCode, object _value)
	{
		string _key = BuildFieldName(__plugin.getShortName(), _fieldCode);
		_data.Add(_key, Convert.ToString(_value, CultureInfo.InvariantCulture));
	}

	protected string readFieldValue(Dictionary<string, string> _data, string _fieldCode, string _default="")
	{
		string _key = BuildFieldName(__plugin.getShortName(), _fieldCode);
		if( _data.ContainsKey(_key) ) return _data[_key];
		else return _default;
	}

	protected int readFieldValueToInt(Dictionary<string, string> _data, string _fieldCode, int _default=0)
	{
		string _key = BuildFieldName(__plugin.getShortName(), _fieldCode);
		// int.Parse uses the current culture and throws on non-numeric text.
		if( _data.ContainsKey(_key) ) return int.Parse(_data[_key]);
		else return _default;
	}

	/// <summary>
	/// The default argument new DateTime() is DateTime.MinValue.
	/// </summary>
	protected DateTime readFieldValueToDate(Dictionary<string, string> _data, string _fieldCode, DateTime _default=new DateTime())
	{
		string _key = BuildFieldName(__plugin.getShortName(), _fieldCode);
		if( _data.ContainsKey(_key) ) return DateTime.Parse(_data[_key], CultureInfo.InvariantCulture);
		else return _default;
	}
}
