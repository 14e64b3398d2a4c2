/*
 * Registry of plugins keyed by full name. It ignores duplicates, gives each XML plugin element to
 * the plugin named in its name attribute, and gives override datasets to the plugin whose short
 * name starts their key.
 */
using System.Xml;
using UnityEngine;
using System.Collections.Generic;

public class ISPluginMgr
{
	protected Dictionary<string, ISPluginInterface> __plugins;
	
	// Constructor
	public ISPluginMgr()
	{
		__plugins = new Dictionary<string, ISPluginInterface>();
	}

	public ISPluginInterface addPlugin(ISPluginInterface _plugin)
	{
		if( _plugin == null )return null;

		string _name = _plugin.getName();
		// When the name is already registered, the existing plugin is returned and the argument is
		// not stored.
		ISPluginInterface _ret = findPlugin(_name);
		if( _ret == null )
		{
			__plugins.Add(_name, _plugin);
			_ret = _plugin;
		}

		return _ret;
	}

	protected ISPluginInterface findPlugin(string _name)
	{
		if( __plugins.ContainsKey(_name) ) return __plugins[_name];
		return null;
	}

	protected ISPluginInterface findPluginFromShortName(string _shortName)
	{
		// Scans every plugin in turn. An empty short name matches none.
		if( _shortName == string.Empty ) return null;

		foreach(KeyValuePair<string, ISPluginInterface> _data in __plugins)
		{
			if( _data.Value.getShortName() == _shortName ) return _data.Value;
		}
		
		return null;
	}

	public void loadDataFromXML(XmlDocument _doc)
	{
		XmlNodeList _modules = _doc.GetElementsByTagName("plugin");
		for(int i=0 ; i<_modules.Count ; i++ )
		{
			// Elements whose name matches no registered plugin are skipped.
			string _moduleName = _modules[i].Attributes["name"].Value;
			ISPluginInterface _module = findPlugin(_moduleName);

			if (_module != null)
			{
				_module.loadDataFromXML(_modules[i]);
			}
		}
	}

	public void overrideApplicationData(Dictionary<string, Dictionary<string, string>> _data)
	{
		foreach(KeyValuePair<string, Dictionary<string, string>> _item in _data)
		{
			// For a key "xx_levels", the plugin with short name "xx" gets dataset "levels".
			string[] _tab	= ISString.SplitFirst(_item.Key, '_');
			ISPluginInterface _plugin = findPluginFromShortName(_tab[0]);
			if( _plugin != null ) _plugin.overrideData(_tab[1], _item.Value);
			else Debug.LogWarning("[ISPluginMgr] overrideApplicationData: can't find plugin for dataset: " + _item.Key);
		}
	}
}
