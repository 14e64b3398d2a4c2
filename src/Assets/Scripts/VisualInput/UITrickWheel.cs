using UnityEngine;

//! The tricks' swipe wheel of the gameplay layout: one slot per swipe direction (N, NE, E ... NW), each with an active and a disabled (locked) sprite
public class UITrickWheel : MonoBehaviour
{
	public GameObject[] m_active = new GameObject[8];
	public GameObject[] m_disabled = new GameObject[8];

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void ShowActive(YRSwipeDirection _direction)
	{
		m_active[(int)_direction - 1].SetActive(true);
	}

	public void HideActive(YRSwipeDirection _direction)
	{
		m_active[(int)_direction - 1].SetActive(false);
	}

	public void ShowDisabled(YRSwipeDirection _direction)
	{
		m_disabled[(int)_direction - 1].SetActive(true);
	}

	public void HideDisabled(YRSwipeDirection _direction)
	{
		m_disabled[(int)_direction - 1].SetActive(false);
	}
}
