/*
 * Country row that shows a flag and a name and tints the name when its code matches the selected
 * code. When clicked, it passes its code to the callback given in setCountry, so setCountry must
 * run before onClick.
 */
using UnityEngine.UI;

public class YRCountryListItem: YRListItem
{
	public YRImgCountryWidget m_flag;
	public Text m_name;

	protected string __code;
	protected System.Action<string> __callback;

	public YRCountryListItem()
	{
		
	}

	public void setCountry(string _code, string _name, System.Action<string> _callback)
	{
		__code = _code;
		__callback = _callback;
		m_flag.setCountry(__code);
		m_name.text = _name;
	}

	public bool setSelected(string _code)
	{
		// Returns the match so a caller can tell which row holds the selection.
		bool selected = _code == __code;
		UnityEngine.Color color = GameConfig.COLOR_GRAY_DARK;
		if(selected) color = GameConfig.COLOR_SPORT_MEDIUM;
		m_name.color = color;
		return selected;
	}

	public void onClick()
	{
		__callback(__code);
	}
}
