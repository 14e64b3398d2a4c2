/*
 * In Start, fills a Text on the same object with the localized string for the m_text key,
 * upper-cased when m_upperCase is set. If there is no Text component, nothing is written.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRTextLocalization : MonoBehaviour
{
	#region --- Members ---

	public string m_text;
	public bool m_upperCase = false;
	
	#endregion // Members.
	
	#region --- Public ---

	// -----------------------------------------------
    // Start
    // -----------------------------------------------
	public void Start()
	{
		string msg = Localization.Localize(m_text);

	    if (m_upperCase)
	    {
	    	msg = msg.ToUpper();
	    }

	    Text text = GetComponent<Text>();

	    if (text != null)
	    {
	    	text.text = msg;
	    }
	}

	#endregion // Public.
}
