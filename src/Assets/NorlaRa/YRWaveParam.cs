/*
 * Holds a type, a name and a value string, which ToString prints separated by spaces.
 */
using UnityEngine;

public class YRWaveParam {
	public string type;
	public string name;
	public string val;

	public YRWaveParam(string _type, string _name, string _val)
	{
		type = _type;
		name = _name;
		val = _val;
	}
	
	override public string ToString() 
	{
		return type + " " + name + " " + val;
	}
}
