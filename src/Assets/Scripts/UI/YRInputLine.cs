using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRInputLine
/* > basic input line for user settings
/******************************************************************/
public class YRInputLine : YRListItem
{
	/***** PUBLIC PROPERTIES ******/
	// inputCode defines input type
	public string m_inputCode = string.Empty;
	public string m_trCode = string.Empty;
	
	/***** PROTECTED PROPERTIES ******/
	protected YRSettingsView __view;
	
	protected bool __isInit;
	
	/***** PUBLIC FUNCTIONS ******/
	public void Awake()
	{
		// init title
		Text _title = GetComponentInChildren<Text>();
		if( _title != null )
		{ _title.text = Localization.Localize( m_trCode ); }
		
		initComponents();
	}
	
	protected virtual void initComponents(){}
	
	public void setView( YRSettingsView _view )
	{ __view = _view; }
}
