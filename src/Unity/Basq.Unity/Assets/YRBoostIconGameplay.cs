/*
 * Shows a boost's level during gameplay. setBoostValue maps the value to a sprite and a plus
 * badge, and setActivated then marks and scales the icon unless the level is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRBoostIconGameplay : YRBoostIcon {

	public Sprite[] m_sprites;
	public Vector3 m_scaleMax;
	protected int __level;

	/* ****************************************** */
	// SETUP
	/* ****************************************** */
	public void setBoostValue(float _value)
	{
		// Only exact values count: 0.75 gives level 1, 0.5 gives level 2, and anything else gives
		// level 0, so m_sprites needs three entries.
		__level = 0;
		if (_value == 0.75f) { __level = 1; }
		else if (_value == 0.5f) { __level = 2; }
		
		m_icon.sprite = m_sprites[__level];
		m_plus.SetActive(__level == 2);
		setSelected(false);
	}
	
	public void setActivated(bool _activated)
	{
		if (__level == 0) { return; }

		setSelected(_activated);

		Vector3 s = (!_activated) ? Vector3.one : m_scaleMax;
		Go.to(transform, 0.2f, new GoTweenConfig().scale(s));
	}
}
