/*
 * Fills the first Text on this object or its children with a localized string. Awake does this
 * only when m_TrCode is set, and nothing happens if no Text is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRBtnLocalize : MonoBehaviour {

	public bool m_ToUpper;
	public string m_TrCode = string.Empty;

	public void Awake()
	{
		if (!string.IsNullOrEmpty(m_TrCode))
		{
			setTextFromTrCode(m_TrCode, m_ToUpper);
		}
	}

	public void setTextFromTrCode(string _trCode, bool _toUpper = false)
	{
		string loc = Localization.Localize(_trCode);
		if (_toUpper) { loc = loc.ToUpper(); }

		Text txt = GetComponentInChildren<Text>();
		if (txt != null)
		{
			txt.text = loc;
		}
	}
}
