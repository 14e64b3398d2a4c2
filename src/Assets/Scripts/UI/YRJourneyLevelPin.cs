/*
 * Map pin for a journey level. Awake localizes its label once, and setStatus picks which icons
 * show and one color shared by the pin and the label.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRJourneyLevelPin
/* > pin for a journey level
/******************************************************************/
public class YRJourneyLevelPin : MonoBehaviour
{
	/***** PUBLIC PROPERTIES ******/
	public string m_trCode;
	public GameObject m_iconLocked;
	public Image m_iconPin;
	public Image m_iconCheck;
	public Text m_text;
	
	/***** FUNCTIONS ******/
	public void Awake()
	{
		m_text.text = Localization.Localize( m_trCode );
	}
	
	public void setStatus( bool _unlocked, bool _success, bool _active )
	{
		m_iconLocked.SetActive( !_unlocked );
		m_iconPin.gameObject.SetActive( _unlocked );
		// The check shows only on unlocked levels that were passed.
		m_iconCheck.gameObject.SetActive( _unlocked ? _success : false );

		Color _color = GameConfig.COLOR_ORANGE;
		// Active pins are orange whatever their lock state; inactive pins are gray when locked and
		// blue when unlocked.
		if( !_active )
		{ _color = !_unlocked ? GameConfig.COLOR_GRAY_MEDIUM : GameConfig.COLOR_BLUE; }
		changeColor( _color );
	}
	
	protected void changeColor( Color _color )
	{
		m_iconPin.color = _color;
		m_text.color = _color;
	}
}
