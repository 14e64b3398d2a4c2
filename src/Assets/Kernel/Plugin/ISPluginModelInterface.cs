/*
 * Base for a plugin's data model, filled from XML and then overridable per dataset.
 */
using System.Xml;
using System.Collections.Generic;

public abstract class ISPluginModelInterface
{
	public ISPluginModelInterface()
	{
	}

	public abstract void loadDataFromXML(XmlNode _node);
	public abstract void overrideData(string _dataSet, Dictionary<string, string> _attributes);
}
