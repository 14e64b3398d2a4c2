using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRListTextWidget
/* > list line with title and value
/******************************************************************/
public class YRListTextWidget : YRListItem
{
	/***** PUBLIC PROPERTIES ******/
	public string m_titleTrKey;
	
	/***** COMPONENTS ******/
	public Text m_title;
    public Text m_value;
	
	/***** PUBLIC FUNCTIONS *****/
	public void Start()
    { m_title.text =   Localization.Localize( m_titleTrKey ); }
    
    public void setValue( string _value, Color _color )
    { 
        m_value.text = _value;
        m_value.color = _color;
    }
}
