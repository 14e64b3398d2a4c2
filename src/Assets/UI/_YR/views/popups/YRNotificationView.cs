/*
 * Slides a notification panel m_width to the left of its resting x to show it and back to hide it,
 * using Go tweens. Opening schedules an automatic close, and closing schedules closeEnd after the
 * tween so the controller's callback runs once the panel is out of view.
 */
using UnityEngine;
using ISL.Universe;
using SA.Services;
using UnityEngine.UI;

public class YRNotificationView : YRCanvasViewInterface
{
	/* PUBLIC FIELDS */
	public Image m_icon;
	public Text m_message;
	
	public RectTransform m_transform;
	
	public float m_width = 400.0f;
	public float m_tweenDuration = 0.2f;
	
	public Sprite [] m_icons;

	protected YRNotificationController __ctrl = null;
	protected bool __isOpen = false;
	
	protected float __originClosedPosition = -1.0f;

	/* PUBLIC METHODS */
	public YRNotificationView () : base () { }

	protected void initOrigin ()
	{
		// A value of -1 means the resting x is not yet recorded, so it is read from the transform
		// before the first tween moves it.
		if (__originClosedPosition == -1.0f) {
			Vector3 localPosition = m_transform.localPosition;
			__originClosedPosition = localPosition.x;
		}
	}

	public override void init (YRCanvasControllerInterface _ctrl)
	{
		__ctrl = _ctrl as YRNotificationController;
	}

	public void onBtnClose ()
	{
		__ctrl.close ();
	}

	public bool isOpen ()
	{
		return __isOpen;
	}
	
	public void setMessage (string _msg, int _icon = YRNotificationController.ICON_DEFAULT)
	{
		m_message.text = _msg;
		m_icon.sprite = getIcon (_icon);
	}

	protected Sprite getIcon (int _icon)
	{
		// Out-of-range indices are clamped; with nine sprites, 12 shows the last sprite and -1
		// shows the first.
		_icon = Mathf.Clamp (_icon, 0, m_icons.Length - 1);
		return m_icons [_icon];
	}

	public void open (int _closeTime = 5)
	{
		// Cancelling pending autoClose or closeEnd makes a reopen restart the timer and stops an
		// earlier close from firing its callback.
		CancelInvoke ();
		initOrigin ();
		__isOpen = true;
		
		Vector3 pos = m_transform.localPosition;
		pos.x = __originClosedPosition - m_width;
		Go.to (m_transform, m_tweenDuration, new GoTweenConfig ().localPosition (pos));

		Invoke ("autoClose", _closeTime);
	}

	protected void autoClose ()
	{
		if (__isOpen) {
			close ();
		}
	}
	
	public void close ()
	{
		CancelInvoke ();
		initOrigin ();
		__isOpen = false;
		
		Vector3 pos = m_transform.localPosition;
		pos.x = __originClosedPosition;
		Go.to (m_transform, m_tweenDuration, new GoTweenConfig ().localPosition (pos));
		
		Invoke ("closeEnd", m_tweenDuration);
	}

	protected void closeEnd ()
	{
		__ctrl.closeEnd ();
	}
}
