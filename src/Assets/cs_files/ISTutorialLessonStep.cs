using System.Xml;

//! One message of a lesson: <step txt="localization key" highlight="object to highlight"/>
public class ISTutorialLessonStep
{
	protected string __txtKey;
	protected string __highlight;

	public void loadDataFromXML(XmlNode _node)
	{
		__txtKey = _node.Attributes["txt"].Value;
		__highlight = _node.Attributes["highlight"] != null ? _node.Attributes["highlight"].Value : string.Empty;
	}

	public string getTxtKey() { return __txtKey; }
	public string getHighlight() { return __highlight; }
}
