using System.Collections.Generic;
using System.Xml;
using UnityEngine;

//! <plugin name="tutorial"><lesson .../>...</plugin>
public class ISTutorialModel : ISPluginModelInterface
{
	protected List<ISTutorialLesson> __lessons = new List<ISTutorialLesson>();

	public override void loadDataFromXML(XmlNode _node)
	{
		Debug.Log("[ISTutorialModel] loadDataFromXML");
		__lessons.Clear();
		foreach (XmlNode n in _node.SelectNodes("lesson"))
		{
			ISTutorialLesson lesson = new ISTutorialLesson();
			lesson.loadDataFromXML(n);
			__lessons.Add(lesson);
		}
	}

	public override void overrideData(string _dataSet, Dictionary<string, string> _attributes)
	{
	}

	public List<ISTutorialLesson> getLessons() { return __lessons; }
}
