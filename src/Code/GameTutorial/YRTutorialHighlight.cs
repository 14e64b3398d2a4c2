/*
 * Colors a tutorial highlight overlay, red when it marks a button and blue otherwise, and lets
 * callers show, hide and query it.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRTutorialHighlight : MonoBehaviour
{
	#region --- Members ---

    public bool m_isButton = false;
    public string m_path;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // Awake
    // -----------------------------------------------
    public void Awake()
    {
    	Image image = GetComponent<Image>();
    	if(image != null)
    	{
    		image.color = m_isButton ? GameConfig.COLOR_RED : GameConfig.COLOR_BLUE;
    	}

    	// The overlay hides itself in Awake, so it starts hidden and stays hidden until
    	// setActive(true) is called.
    	setActive(false);
    }

    // -----------------------------------------------
    // setActive
    // -----------------------------------------------
    public void setActive(bool _active)
    {
    	gameObject.SetActive(_active);
    }

    // -----------------------------------------------
    // isActive
    // -----------------------------------------------
    public bool isActive()
    {
    	// Reports the object's own active flag, not whether its parents are active.
    	return gameObject.activeSelf;
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
