/*
 * Sets the fill amount (0 to 1) and tint of one assigned Image, which draws the bar.
 */
using UnityEngine;

using UnityEngine.UI;

public class ISUIProgressBar : MonoBehaviour {

	public Image m_progressBar;

	public void setValue( float _value )
	{
		m_progressBar.fillAmount = _value;
	}

	public void setColor( Color _color )
	{
		m_progressBar.color = _color;
	}
}
