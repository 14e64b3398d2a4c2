/*
 * Home menu button whose Awake replaces the base one: the label comes from m_text and is always
 * upper-cased, the btn_icon child takes m_icon, and the special badge stays hidden until
 * showSpecial turns it on.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRBtnHome : YRBtnLocalize {

	public GameObject m_special;
	public Text m_specialTitle;

	public string m_text;
	public Sprite m_icon;

	public new void Awake()
	{
		setTextFromTrCode(m_text, true);

		Image img = transform.FindChild("btn_icon").GetComponent<Image>();
		if (img != null)
		{
			img.sprite = m_icon;
		}

		hideSpecial();
	}

	public void hideSpecial()
	{
		m_special.SetActive(false);
	}

	public void showSpecial(bool _show, string _trCode = "")
	{
		if (_show)
		{
			// The title is only rewritten when the badge is being shown.
			m_specialTitle.text = Localization.Localize(_trCode);
		}

		m_special.SetActive(_show);
	}
}
