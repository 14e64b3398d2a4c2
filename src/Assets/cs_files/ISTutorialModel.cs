using System.Collections.Generic;
using System.Xml;
using UnityEngine;

//! <plugin name="tutorial"/>: the tutorials themselves are the scene's sequences (TutorialManager)
public class ISTutorialModel : ISPluginModelInterface
{
	public override void loadDataFromXML(XmlNode _node)
	{
		Debug.Log("[ISTutorialModel] loadDataFromXML");
	}

	public override void overrideData(string _dataSet, Dictionary<string, string> _attributes)
	{
	}
}
