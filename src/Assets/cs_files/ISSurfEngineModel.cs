/*
 * Holds engine data read from an XML node: a table of tricks keyed by code and a table of
 * calibration params with string values. loadDataFromXML rebuilds both tables from scratch, so
 * each call discards whatever an earlier load stored. overrideData then patches single tricks by
 * data-set name, and the getters read the tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class ISSurfEngineModel : ISPluginModelInterface 
{
	// Calibration
	protected Dictionary<string, string> __calibration;

	// Tricks
	protected Dictionary<string, ISSurfEngineTrick> __tricks;

	//--
	public ISSurfEngineModel()
	{
		Debug.Log("[ISSurfEngineModel] creation");
	}

	//--
	public override void loadDataFromXML(XmlNode _node)
	{
		Debug.Log("[ISSurfEngineModel] loadDataFromXML");

		// clear
		__calibration = new Dictionary<string, string>();
		__tricks = new Dictionary<string, ISSurfEngineTrick>();

		// The expected children are a tricks element holding trick elements and a calibration
		// element holding param elements. Any other element is logged as a warning and skipped.
		for(int _nodeCount = 0; _nodeCount < _node.ChildNodes.Count; _nodeCount++)
		{
			XmlNode _curNode = _node.ChildNodes[_nodeCount];

			// Tricks configuration
			if (_curNode.Name == "tricks")
			{
				// parse all trick node
				for (int _trickCount = 0; _trickCount < _curNode.ChildNodes.Count; _trickCount++)
				{
					XmlNode _trickNode = _curNode.ChildNodes[_trickCount];

					if (_trickNode.Name == "trick")
					{
						// add Trick only if code not empty
						if (_trickNode.Attributes["code"].Value != string.Empty)
						{
							ISSurfEngineTrick _curTrick = new ISSurfEngineTrick();

							_curTrick.loadDataFromXML(_trickNode);

							// A second trick with the same code makes Dictionary.Add throw. A
							// repeated calibration code instead overwrites the earlier value.
							__tricks.Add(_curTrick.getCode(), _curTrick);
						}
						else
						{
							Debug.LogWarning("[ISSurfEngineModel] loadDataFromXML: can't add trick with empty CODE");
						}
					}
					else
					{
						Debug.LogWarning("[ISSurfEngineModel] loadDataFromXML: unknown trick node name=" + _trickNode.Name);
					}
				}
			}
			else if (_curNode.Name == "calibration")
			{

				// parse all param node
				for (int _paramCount = 0; _paramCount < _curNode.ChildNodes.Count; _paramCount++)
				{
					XmlNode _paramNode = _curNode.ChildNodes[_paramCount];

					if (_paramNode.Name == "param")
					{
						string _code = _paramNode.Attributes["code"].Value;
						string _value = _paramNode.Attributes["value"].Value;

						if (_code != string.Empty && _value != string.Empty)
						{
							if (__calibration.ContainsKey(_code))
							{
								__calibration[_code] = _value;
							}
							else
							{
								__calibration.Add(_code, _value);
							}
						}
						else
						{
							Debug.LogWarning("[ISSurfEngineModel] loadDataFromXML: can't add calibration param with empty CODE or empty VALUE");
						}
					}
					else
					{
						Debug.LogWarning("[ISSurfEngineModel] loadDataFromXML: unknown calibration node name=" + _paramNode.Name);
					}
				}
			}
			else
			{
				Debug.LogWarning("[ISSurfEngineModel] loadDataFromXML: unknown child node name=" + _curNode.Name);
			}
		}
	}

	//--
	public override void overrideData(string _dataSet, Dictionary<string, string> _attributes)
	{
		// Only data sets whose first part from ISString.SplitFirst is "trick" are handled, with
		// the second part used as the trick code. An unknown code is ignored without a log.
		string[] andTag = ISString.SplitFirst(_dataSet, '_');

		// tricks
		if (andTag[0] == "trick")
		{
			ISSurfEngineTrick _curTrick = (ISSurfEngineTrick)getTrick(andTag[1]);

			if (_curTrick != null)
			{ 
				_curTrick.overrideData(_attributes);

				Debug.Log("[ISSurfEngineModel] Override Trick = " + _curTrick.ToString());
			}
		}
	}

	//--
	public ISSurfEngineTrick getTrick(string _code)
	{
		// A null or empty code returns null without touching the table, and so does an unknown
		// code.
		if (_code == string.Empty || _code == null)
		{
			return null;
		}
		
		if (__tricks.ContainsKey(_code))
		{
			return __tricks[_code];
		}
		
		return null;
	}
	
	//--
	public List<ISSurfEngineTrick> getTrickList()
	{
		List<ISSurfEngineTrick> _tricks = new List<ISSurfEngineTrick>();

		foreach (KeyValuePair<string, ISSurfEngineTrick> _currentTrick in __tricks)
		{
			_tricks.Add(_currentTrick.Value);
		}

		return _tricks;
	}

	//--
	public Dictionary<string, string> getCalibration()
	{
		// Returns the live dictionary. A later loadDataFromXML replaces the field with a new
		// dictionary, so a reference taken earlier keeps the old values.
		return __calibration;
	}
}
