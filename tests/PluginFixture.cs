using System.Collections.Generic;
using System.Xml;
using UnityEngine;

//! The plug-ins as the app joins them: their data loaded from Resources/Data/plugins.xml, their users in an application user
public class PluginFixture
{
	public class AppUser : ISApplicationUser
	{
		public AppUser() { OnChanged += (_event, _save) => { }; }
		protected override void resetAppData() { }
		protected override void loadDefaultAppData() { }
		protected override void loadAppData(Dictionary<string, string> _data) { }
		protected override void exportAppData(ref Dictionary<string, string> _data) { }
		protected override string mergeConflictAppData(string _keySuffix, string _remoteValue) { return _remoteValue; }
	}

	public static AppUser Load(params ISPluginInterface[] _plugins)
	{
		ISPluginMgr mgr = new ISPluginMgr();
		AppUser user = new AppUser();
		foreach (ISPluginInterface plugin in _plugins)
		{
			mgr.addPlugin(plugin);
			user.addPlugin(plugin.getShortName(), plugin.getUser());
		}
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(Resources.Load<TextAsset>("Data/plugins").text);
		mgr.loadDataFromXML(doc);
		user.loadDefault();
		return user;
	}
}
