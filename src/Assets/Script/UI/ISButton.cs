/*
 * Tracks a button's press, hover and one-shot "down" state through its onDown, onUp, onEnter and
 * onExit handlers, and lets other code poll them. isDown reports a press once and then clears it.
 * Otherwise Update clears the press on the second frame after onDown, so a press that is not read
 * within about a frame is lost.
 */
using UnityEngine;
using UnityEngine.UI;

public class ISButton : MonoBehaviour
{
	public Image image;

	// states
	protected bool __isDown = false;
	protected bool __resetIsDown = false;
	protected bool __isPressed = false;
	protected bool __isInside = false;

	// reset all the states
	protected void reset()
	{
		resetIsDown();
		__isPressed = false;
		__isInside = false;
	}

	// set button state
	public virtual void setActive( bool _active, bool _available=true )
	{
		if ( !_active )
		{
			// Clearing states on hide keeps the button from reporting a stale press or hover when
			// it is shown again.
			reset();
		}

		gameObject.SetActive( _active );
	}

	// selected item
	public void setExtra( bool _active, Color _color, bool _allImages=false )
	{
		if ( image != null )
		{
			image.color = !_active ? Color.white : _color;
		}

		// We color all the images
		if ( _allImages )
		{
			Image[] images = GetComponentsInChildren<Image>( true );
			for ( int i = 0; i < images.Length; ++i )
			{
				images[i].color = !_active ? Color.white : _color;
				
				// The "click_area" image stays fully transparent while all the other images are
				// tinted.
				if ( images[i].gameObject.name == "click_area" )
				{
					images[i].color = ISUnityUtils.ColorFromRGB( 255, 255, 255, 0 );
				}
			}
		}
	}

	// reset the down state
	public void resetIsDown()
	{
		__isDown = false;
		__resetIsDown = false;
	}

	void Update()
	{
		if ( __isDown )
		{
			// The first Update after a press arms __resetIsDown, and the next one clears the
			// press.
			if ( __resetIsDown )
			{
				resetIsDown();
			}
			else
			{
				__resetIsDown = true;
			}
		}
	}

	public void onDown()
	{
		__isDown = true;
		__resetIsDown = false;
		__isPressed = true;
	}

	public void onUp()
	{
		__isPressed = false;
	}

	public void onEnter()
	{
		__isInside = true;
		
		// On desktop, entering counts only while the left mouse button is held, so plain hovering
		// does not set "inside".
		if ( !Application.isMobilePlatform
			 && !Input.GetMouseButton( 0 ) )
		{
			__isInside = false;
		}
	}

	public void onExit()
	{
		__isInside = false;
	}

	public bool isInside()
	{
		return __isInside;
	}

	public bool isDown()
	{
		// Reading consumes the press, so a second call before the next onDown returns false.
		bool result = __isDown;
		resetIsDown();
		return result;
	}

	public bool isPressed()
	{
		return __isPressed;
	}
}
