/*
 * Holds the title, two subtitles and icon of the top bar. The title and first subtitle are
 * localized from codes, while the second subtitle is shown as given.
 */
using UnityEngine;
using ISL.Universe;
using UnityEngine.UI;

public class YRTopBarViewSituation : MonoBehaviour
{
    public Text m_Title;
    public Text m_SubTitle;
    public Text m_SubTitle2;
    public Image m_Icon;

	public void setTitle (string _trCodeTitle, string _trCodeSubtitle = "", string _subtitle2 = "")
	{
		setTitleOnly (_trCodeTitle);
		setSubtitle (_trCodeSubtitle);
		setSubtitle2 (_subtitle2);
	}

	public void setTitleOnly (string _trCode)
	{
		m_Title.text = Localization.Localize (_trCode);
	}

	public void getActive (ref string _title, ref string _subTitle, ref string _subTitle2, ref Sprite _icon)
	{
		_title = m_Title.text;
		_subTitle = m_SubTitle.text;
		_subTitle2 = m_SubTitle2.text;
		_icon = m_Icon.sprite;
	}

	public void setSubtitle (string _trCodeSubtitle)
	{
		string subtitle = string.Empty;

		if (_trCodeSubtitle != string.Empty) {
			subtitle = Localization.Localize (_trCodeSubtitle);
		}

		// A non-empty subtitle gets a leading "> " only once, so a translation that already starts
		// with it is not doubled, and an empty code leaves the label empty.
		if (subtitle != string.Empty && !subtitle.StartsWith ("> ")) {
			subtitle = "> " + subtitle;
		}

		m_SubTitle.text = subtitle;
	}

	public void setIcon (Sprite _icon)
	{
		// A null sprite keeps the current icon.
		if (_icon != null) {
			m_Icon.sprite = _icon;
		}
	}

	public void setSubtitle2 (string _subtitle)
	{
		m_SubTitle2.text = _subtitle;
	}
}
