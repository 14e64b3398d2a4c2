/*
 * Settings line that wraps a child Toggle: init sets it from a stored value, and user changes are
 * forwarded to the settings view.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRInputToggle
/* > input line for user settings : toggle
/******************************************************************/
public class YRInputToggle : YRInputLine
{
	/***** PROTECTED PROPERTIES ******/
	protected Toggle __toggle;
	
	protected override void initComponents()
	{
		__toggle = GetComponentInChildren<Toggle>();
	}
	
	/***** PUBLIC FUNCTIONS ******/
	public void init( string _code, bool _value )
	{ 
		__isInit = true;
		
		if( __toggle != null )
		{
			if(_code == m_inputCode)
			{ __toggle.isOn = _value; }
		}
		
		__isInit = false;
	}
	
	public void onChanged( bool _newValue )
	{ 
		// If onChanged is wired to the Toggle's value event, setting isOn in init calls it; the
		// __isInit guard keeps that load from being reported as a user change.
		if( __view != null && !__isInit )
		{ __view.onValueChanged( m_inputCode, _newValue ); }
		
	}
}
