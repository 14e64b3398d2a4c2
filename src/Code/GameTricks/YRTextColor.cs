/*
 * In Awake, sets the color of a Text on the same object from a named game color; if there is no
 * Text component it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRTextColor : MonoBehaviour
{
	#region --- Members ---

	// Code
	public string m_ColorName = "sport_dark";
	
	#endregion // Members.
	
	#region --- Public ---

	// -----------------------------------------------
    // Awake
    // -----------------------------------------------
	public void Awake()
	{
	   	Text text = GetComponent<Text>();

	   	if (text != null)
	   	{
	    	text.color = GameConfig.GetColorFromName(m_ColorName);
	   	}
	}

	#endregion // Public.
}
