/*
 * A two-sprite toggle button whose callback fires on click only while the on sprite is active;
 * setActive shows one sprite and hides the other.
 */
using System;
using UnityEngine;

public class ISUIButton : MonoBehaviour
{
	public GameObject m_spriteOn;
	public GameObject m_spriteOff;

	protected Action __callback;
	
	public void setCallback(Action _callback)
	{
		__callback = _callback;
	}

	public void setActive(bool _active = true)
	{
		m_spriteOn.SetActive(_active);
		m_spriteOff.SetActive(!_active);
	}

	private void OnClick()
	{
		if (m_spriteOn.activeSelf && __callback != null)
		{
			__callback();
		}
	}
}
