/*
 * Settings line for the user's country. init shows a stored flag code, the edit button opens the
 * country popup, and a confirmed choice updates the flag and reports the code to the settings
 * view.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRInputCountry
/* > input line for user settings : country
/******************************************************************/
public class YRInputCountry : YRInputLine
{
	/***** PUBLIC PROPERTIES ******/
	public YRImgCountryWidget m_flag;
	
	/***** PROTECTED PROPERTIES ******/
	protected string __value;
	
	/***** PUBLIC FUNCTIONS ******/
	public void init( string _code, string _value )
	{ 
		__isInit = true;
		
		// Values for any code other than this line's m_inputCode are ignored.
		if(_code == m_inputCode)
		{ setValue( _value ); }
		
		__isInit = false;
	}

	protected void setValue( string _value )
	{ 
		__value = _value; 
		m_flag.setCountry( _value ); 
	}
	
	public void onBtnEdit()
	{ 
		YRUIController.Instance.openInputCountry( __value, onPopupInputSuccess, onPopupInputCancel );		
	}
	
	public void onPopupInputSuccess( string _value )
	{
	    setValue( _value );        
		// setView must have been called before this runs.
		__view.onValueChanged( m_inputCode, _value );
	}
	
	public void onPopupInputCancel()
	{}
}
