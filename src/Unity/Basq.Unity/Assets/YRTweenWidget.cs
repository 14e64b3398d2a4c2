/*
 * Shows and hides the object by scaling it between one and zero, either tweened or instantly, with
 * an optional timed hide. __isActive becomes true on show and becomes false only once the hide
 * scaling has finished.
 */
using UnityEngine;

public class YRTweenWidget : MonoBehaviour {

	public float m_tweenDuration = 1.0f;

	protected bool __useTweenAfterInvoke;
	protected bool __isActive;
	
	/* ****************************************** */
	// PUBLIC METHODS
	/* ****************************************** */
	public void show(bool _useTween = true)
	{
		// Cancels any pending timed hide or resetActive, so showing during a hide leaves the
		// widget active.
		CancelInvoke();
		scaleTo(Vector3.one, _useTween);
		__isActive = true;
	}

	public void showLimitedTime(float _duration, bool _useTween = true)
	{
		CancelInvoke();
		show(_useTween);
		startHidingProcess(_duration, _useTween);
	}

	public void startHidingProcess(float _duration, bool _useTween = true)
	{
		__useTweenAfterInvoke = _useTween;
		// Invoke calls hideAfterInvoke by name after _duration seconds, and that call reuses the
		// stored tween choice.
		Invoke("hideAfterInvoke", _duration);
	}

	protected void hideAfterInvoke()
	{
		hide(__useTweenAfterInvoke);
	}

	public void hide(bool _useTween = true)
	{
		CancelInvoke();
		scaleTo(Vector3.zero, _useTween, true);
	}

	public bool isActive()
	{
		return __isActive;
	}

	/* ****************************************** */
	// PRIVATE METHODS
	/* ****************************************** */
	protected void scaleTo(Vector3 _scale, bool _useTween = true, bool _hide = false)
	{
		if (_useTween)
		{
			Go.to(transform, m_tweenDuration, new GoTweenConfig().scale(_scale));
			if (_hide)
			{
				// With a tween, the widget still counts as active until the tween duration has
				// passed.
				Invoke("resetActive", m_tweenDuration);
			}
		}
		else
		{
			transform.localScale = _scale;
			if (_hide)
			{
				resetActive();
			}
		}
	}

	public void resetActive()
	{
		__isActive = false;
	}
}
