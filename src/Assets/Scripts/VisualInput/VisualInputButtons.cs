/*
 * Drives one on-screen input button. Awake caches the child label, anchor, "Offset" transform,
 * collider, button and the first two UIButtonMessage components, setting them to fire on press and
 * on release. SetParameters then points both messages at one receiver object and two method names,
 * so Awake must already have run. Enable and Disable switch the tint, the message sending and the
 * collider together.
 */
using UnityEngine;

public class YRVisualInputButton : MonoBehaviour
{
	
	#region components
	private Transform myTransform;
	private GameObject myGameObject;
	public UILabel label {get; set;}
	public UIAnchor anchor {get; set;}
	public Transform offset {get; set;}
	public UISprite iconSprite;
	public UISprite backgroundSprite;
	public UIButton button;
	public UIButtonMessage pushMessage {get; set;}
	public UIButtonMessage releaseMessage {get; set;}
	
	
	private BoxCollider collider;
	#endregion
  
	#region component initialization
	public void Awake()
	{
		myGameObject = gameObject;
		myTransform = transform;
		label = GetComponentInChildren<UILabel>();
		anchor = GetComponentInChildren<UIAnchor>();
		// FindChild looks only at direct children named "Offset" and yields null when there is
		// none, which SetOffset checks for.
		offset = myTransform.FindChild("Offset");
		collider = GetComponentInChildren<BoxCollider>();
		button  = GetComponentInChildren<UIButton>();
		//config messages (emissive, sender & functions)
		try
		{
			UIButtonMessage[] uiMessages	= new UIButtonMessage[2];
			// The new array is replaced by whatever is found. With no messages, index 0 throws and
			// the catch logs a warning. With one message, index 1 throws after the press message
			// is already set up, leaving releaseMessage unset.
			uiMessages						= GetComponentsInChildren<UIButtonMessage>();
			pushMessage						= uiMessages[0];
			pushMessage.trigger				= UIButtonMessage.Trigger.OnPress;
			if(uiMessages[1] != null){
				releaseMessage				= uiMessages[1];
				releaseMessage.trigger		= UIButtonMessage.Trigger.OnRelease;
			}

		}
		catch
		{
			Debug.LogWarning("Problem finding uiMessages");
		}

	}
	#endregion
	
	#region functions
	public void SetOffset(Vector2 newOffset)
	{
		if(offset == null) {
			Debug.Log ("Pas d'Offset pour " + myGameObject.name);
			return;
		}
		// The Vector2 becomes a Vector3 with z = 0.
		offset.localPosition = newOffset;
	}

	public void SetParameters(GameObject functionReceiver, string pushAction, string releaseAction)
	{
		ConfigPressMessage(functionReceiver, pushAction);
		ConfigReleaseMessage(functionReceiver, releaseAction);
	}

	private void ConfigPressMessage(GameObject target, string action)
	{
		pushMessage.target					= target;
		pushMessage.functionName			= action;
	}
	
	#endregion
	
	#region blockmanagement

	private void ConfigReleaseMessage(GameObject target, string action)
	{
		releaseMessage.target				= target;
		releaseMessage.functionName			= action;
	}

	public void Enable()
	{
		if(iconSprite!= null)
		{
			iconSprite.color				= Color.white;
		}
		if(backgroundSprite != null){
			backgroundSprite.color			= Color.white;
			// The button's defaultColor is only updated alongside a background sprite. The button
			// restores this colour after hover or press, so it keeps the new tint.
			if(button != null)
			{
				button.defaultColor			= Color.white;
			}
		}
		if(pushMessage != null)
		{
			pushMessage.enabled				= true;
		}
		if(releaseMessage != null)
		{
			releaseMessage.enabled			= true;
		}
		// The collider is what receives touches, so turning it off also stops all press and
		// release events on this button.
		collider.enabled = true;
	}
	
	public void Disable()
	{
		// A grey at half brightness and half alpha, so the disabled button looks dimmed and
		// see-through.
		Color disableColor					= new Color(0.5f, 0.5f, 0.5f, 0.5f);
		
		if(iconSprite!= null)
		{
			iconSprite.color				= disableColor;
		}
		if(backgroundSprite != null){
			backgroundSprite.color			= disableColor;
			if(button != null)
			{
				button.defaultColor			= disableColor;
			}
		}
		
		if(pushMessage != null)
		{
			pushMessage.enabled				= false;
		}
		if(releaseMessage != null)
		{
			releaseMessage.enabled			= false;
		}
		collider.enabled = false;
	}

	#endregion
}
