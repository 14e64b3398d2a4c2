using System;
using System.Xml;
using UnityEngine;

/**
 *	Base of the applications: creates the third party tools, the plugins, loads the plugins' data and the UI.
 *	Keeps the deep link action (from the admin area, a push or a custom button) until the application executes it.
 */
public abstract class ISApplication : ISPluginMgr
{
	//! the plugins' data file, in Resources
	public const string DATA_PATH = "Data/plugins";

	protected string __deepLinkAction = "";
	protected string __deepLinkParam1 = "";
	protected string __deepLinkParam2 = "";
	protected string __deepLinkParam3 = "";

	protected abstract void initThirdPartyTools();
	protected abstract void initPlugins();
	protected abstract void initUI();

	protected void init()
	{
		initThirdPartyTools();
		initPlugins();

		XmlDocument _doc = new XmlDocument();
		_doc.LoadXml(((TextAsset)Resources.Load(DATA_PATH)).text);
		loadDataFromXML(_doc);

		initUI();
	}

	public void setDeepLinkAction(string _action, string _param1 = "", string _param2 = "", string _param3 = "")
	{
		__deepLinkAction = _action;
		__deepLinkParam1 = _param1;
		__deepLinkParam2 = _param2;
		__deepLinkParam3 = _param3;
	}

	public void resetDeepLinkAction()
	{
		setDeepLinkAction("");
	}

	//! _action is written as a push's payload: "action?param_1=...&param_2=...&param_3=..."
	public void executeDeepLinkActionFromString(string _action)
	{
		string[] _tab = ISString.SplitFirst(_action, '?');
		string[] _params = { "", "", "" };
		foreach (string _pair in _tab[1].Split('&'))
		{
			string[] _kv = ISString.SplitFirst(_pair, '=');
			int _index = _kv[0].StartsWith("param_") ? ISString.ParseInt(_kv[0].Substring(6), 0) - 1 : -1;
			if (_index >= 0 && _index < 3) _params[_index] = Uri.UnescapeDataString(_kv[1]);
		}
		setDeepLinkAction(_tab[0], _params[0], _params[1], _params[2]);
		executeDeepLinkAction();
	}

	public abstract void executeDeepLinkAction();
}
