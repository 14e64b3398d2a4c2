/*
 * Settings line for the username. init shows the stored name. The edit button either warns an
 * incognito user that an account is needed or opens the username popup, and a confirmed value is
 * shown and sent to the settings view.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRInputText
/* > input line for user settings : username
/******************************************************************/
public class YRInputText : YRInputLine
{
	/***** PUBLIC PROPERTIES ******/
	public Text m_value;
	
	/***** PUBLIC FUNCTIONS ******/
	public void init( string _code, string _value )
	{ 
		__isInit = true;
		
		if( m_value != null )
		{
			if(_code == m_inputCode)
			{ m_value.text = _value; }
		}
		
		__isInit = false;
	}

	public void onBtnEdit()
	{
        // Incognito users get a confirmation popup that leads to the account warning handler
        // instead of the editor.
        if( YRJourneyApp.Instance.isUserIncognito() )
        {
            YRUIController.Instance.showPopupConfirmation( "settings_user_msg_needaccount_title", "settings_user_msg_needaccount_content", YRUIController.Instance.onUserAccountWarningConfirm, null );
        }
        else
        {
		    YRUIController.Instance.openInputUsername( m_value.text, onPopupInputSuccess, onPopupInputCancel );
        }
	}
	
	public void onPopupInputSuccess( string _value )
	{
		m_value.text = _value;
		__view.onValueChanged( m_inputCode, _value );
	}
	
	public void onPopupInputCancel()
	{}
}
