/*
 * Abstract plugin that builds its model and its user part when constructed, and forwards XML
 * loading and data overrides to the model.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public abstract class ISPluginInterface
{
	protected ISPluginModelInterface __model;
	protected ISPluginUserInterface __user;
	
	protected abstract void createModel();
	protected abstract void createUser();
	
	public abstract string getName();
	public abstract string getShortName();

	// Constructor
	public ISPluginInterface()
	{
		// These overrides are called from the base constructor, so they run before the derived
		// constructor's body.
		createModel();
		createUser();
	}

	public ISPluginUserInterface getUser()
	{
		return __user;
	}

	public void loadDataFromXML(XmlNode _node)
	{
		__model.loadDataFromXML(_node);
	}

	public void overrideData(string _dataSet, Dictionary<string, string> _attributes)
	{
		__model.overrideData(_dataSet, _attributes);
	}
}
