/*
 * Keeps one rider gear configuration per user and stores it in the plugin's string dictionary
 * under the single field config. Equipping or taking off an item changes the configuration and
 * then sends the config_changed event. Merge conflicts on the config field are resolved by the
 * configuration's own merge, and any other field takes the remote value.
 */
using UnityEngine;

using System.Collections.Generic;

public class ISSurfEngineUser : ISPluginUserInterface 
{
	// default events
	public const string EVENT_NAME_CONFIG_CHANGED = "config_changed";
	
	// default fields
	public const string FIELD_CONFIG = "config";
	
	// gear configuration
	protected YRRiderConfiguration __config;
	

	//--
	public ISSurfEngineUser(ISPluginInterface _plugin) : base(_plugin)
	{
		__config = new YRRiderConfiguration();
	}
	
	//--
	public override void reset()
	{
		__config.reset();
	}

	//--
	public override void loadDefault()
	{
		// empty configuration
		__config.reset();
	}

	//--
	public override void load(Dictionary<string, string> _data)
	{
		string _exportedConfig = readFieldValue(_data, FIELD_CONFIG, string.Empty);
		
		__config.import(_exportedConfig);
	}

	//--
	public override void export(ref Dictionary<string, string> _data)
	{
		string _exportedConfig = __config.export();

		addFieldValue(ref _data, FIELD_CONFIG, _exportedConfig);
	}
	
	//--
	public override string mergeConflict(string _keySuffix, string _remoteValue)
	{ 
		string _newValue = _remoteValue;

		if (_keySuffix == FIELD_CONFIG)
		{
			_newValue = __config.merge(_remoteValue);
		}
		
		return _newValue;
	}

	//--
	public void equipItem(string _type, string _subType, string _textureId)
	{
		__config.SetProductIDForProductType(_type, _subType, _textureId);

		sendOnChanged(EVENT_NAME_CONFIG_CHANGED, true);
	}

	//--
	public void takeoffItem(string _type, string _subType)
	{
		__config.TakeOffProduct(_type, _subType);
		
		sendOnChanged(EVENT_NAME_CONFIG_CHANGED, true);
	}

	//--
	public bool isItemUsed(string _item)
	{
		return __config.IsProductEquipped(_item);
	}

	//--
	public YRRiderConfiguration getConfiguration()
	{
		// Returns the live configuration object, so changes made through it bypass equipItem and
		// takeoffItem and send no config_changed event.
		return __config;
	}
}
