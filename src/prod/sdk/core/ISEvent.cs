/*
 * Holds an event's name, its module and a table of parameters. getParamToInt turns a stored value
 * into text and parses it with ISString.ParseInt, so a missing key or a value that does not parse
 * gives the default.
 */
using System.Collections.Generic;

public class ISEvent
{
	protected string __name;
	protected string __module;
	protected Dictionary<string, object> __params = new Dictionary<string, object>();

	public ISEvent(string _name, string _module)
	{
		__name = _name;
		__module = _module;
	}

	public string getName() { return __name; }
	public string getModule() { return __module; }

	public void addParam(string _key, object _value)
	{
		// Assigning through the indexer replaces a key's earlier value instead of throwing.
		__params[_key] = _value;
	}

	public int getParamToInt(string _key, int _default = 0)
	{
		return __params.ContainsKey(_key) ? ISString.ParseInt(__params[_key].ToString(), _default) : _default;
	}
}
