using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRImageColor
/* > change image color in inspector
/******************************************************************/
public class YRImageColor : MonoBehaviour
{
	/***** PUBLIC PROPERTIES ******/
	public string m_ColorName = "sport_dark";
	
	/***** PUBLIC FUNCTIONS *****/
	public void Awake()
	{
		Image _image = GetComponent<Image>();
		if( _image != null )
		{ _image.color = GameConfig.GetColorFromName( m_ColorName ); }
	}
}
