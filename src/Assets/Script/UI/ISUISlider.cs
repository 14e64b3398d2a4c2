/*
 * Slides m_slider in a straight line from m_start to m_end by a 0 to 1 value. With
 * m_horizontalStretch, Start turns both x values into insets from this object's edges: a width of
 * 400 with insets of 10 gives x from -190 to 190, so setValue(0.5) puts the slider at 0.
 */
using UnityEngine;

using UnityEngine.UI;

public class ISUISlider : MonoBehaviour {

	public RectTransform m_slider;
	public Vector2 m_start;
	public Vector2 m_end;
	public bool m_horizontalStretch = true;

	public void Start()
	{
		if ( m_horizontalStretch )
		{
			Rect parent = GetComponent<RectTransform>().rect;
			m_start.x = -parent.width / 2 + m_start.x;
			m_end.x = parent.width / 2 - m_end.x;
		}
	}

	public void setValue( float _value )
	{
		Vector2 target = new Vector2();
		Vector2 distance = m_end - m_start;
		target = distance * _value;
		target = m_start + target;
		m_slider.anchoredPosition = target;
	}
}
