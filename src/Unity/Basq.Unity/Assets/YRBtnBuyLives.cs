/*
 * Button for one lives package. init shows the given sprite, the package's number of lives and its
 * price with a localized currency label, and getPackage returns the package passed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRBtnBuyLives : MonoBehaviour {

	public Text m_count;
	public Text m_price;

	protected string __package;

	public void init(string _package, Sprite _sprite)
	{
		__package = _package;

		GetComponent<Image>().sprite = _sprite;
		m_count.text = "x" + GameConfig.LivesGetNbLives(_package);
		m_price.text = GameConfig.LivesGetPrice(_package) + " " + Localization.Localize("common_yrc_txt_yrc");
	}

	public string getPackage()
	{
		return __package;
	}
}
