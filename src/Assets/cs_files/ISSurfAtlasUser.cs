/*
 * Gives its plugin a user data handler that stores nothing: reset, load and export do nothing, and
 * a merge conflict always resolves to the remote value.
 */
using UnityEngine;

using System.Collections.Generic;

public class ISSurfAtlasUser : ISPluginUserInterface 
{
	public ISSurfAtlasUser(ISPluginInterface _plugin) : base(_plugin)
	{
	}

	public override void reset()
	{
	}

	public override void loadDefault()
	{
	}

	public override void load(Dictionary<string, string> _data)
	{
	}

	public override void export(ref Dictionary<string, string> _data)
	{
	}

	public override string mergeConflict(string _keySuffix, string _remoteValue)
	{ 
		string _newValue = _remoteValue;

		return _newValue;
	}
}
