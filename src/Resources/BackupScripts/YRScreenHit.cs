/*
 * Pairs a screen controller with an optional parameter dictionary and forwards hide, show and the
 * history flag to that controller. Parameters can be added or replaced after construction. If none
 * were passed in, the dictionary is created on the first such call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// YR screen hit.
/// </summary>
public class YRScreenHit
{
	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------
	
	protected YRScreenControllerInterface __screen;
	protected Dictionary<string, object> __params;
	
	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
	public YRScreenHit(YRScreenControllerInterface _screen, Dictionary<string, object> _params = null)
	{
		__screen = _screen;
		__params = _params;
	}
	
	//--------------------------------------------------------------------------
	// PUBLIC METHODS
	//--------------------------------------------------------------------------
	
	public void hide(bool _doCleanup = false)
	{
		__screen.hide(_doCleanup);
	}
	
	/// <summary>
	/// Inserts or overwrites the key, so repeated calls with the same key keep only the last value.
	/// A null key makes the dictionary throw.
	/// </summary>
	public void setParameterValue(string _key, object _value)
	{
		if(__params == null)
		{
			__params = new Dictionary<string, object>();	
		}
		
		if(__params.ContainsKey(_key))
		{
			__params[_key] = _value;
		}
		else
		{
			__params.Add(_key, _value);
		}
	}
	
	public void show()
	{
		__screen.show();
	}
	public bool equalsTo(YRScreenControllerInterface _screen)
	{
		// This is a reference comparison, true only for the same controller instance.
		return (__screen == _screen);
	}
	
	public bool getIsHistory()
	{
		return __screen.getIsHistory();
	}
	
	public YRScreenControllerInterface getScreen()
	{
		return __screen;
	}
	
	public Dictionary<string, object> getParams()
	{
		// Returns the stored dictionary itself, or null if none was ever given, so changes made by
		// callers affect this object.
		return __params;	
	}
}
