/*
 * A list item that offers three boost choices, index 0 for none and 1 or 2 for the paid levels.
 * Each icon click plays its sound and goes through setSelected, which marks the matching icon,
 * shows the price of that choice and then notifies the registered callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class YRBoostWidget : YRListItem {

	public string m_trKey;
	public bool m_showIcons;

	public Text m_title;
	public Text m_priceAmount;
	public GameObject m_price;
	public GameObject m_locked;
	public GameObject m_iconsParent;

	public List<Sprite> m_iconsImages;
	public List<YRBoostIcon> m_icons;

	protected System.Action __callback;
	protected int __selectedIndex;
	/// <summary>
	/// These prices apply until setPrices is called, and index 0 is always free.
	/// </summary>
	protected int __price1 = 2;
	protected int __price2 = 3;

	/* ***************************************** */
	// SETUP
	/* ***************************************** */
	public void Awake()
	{
		m_title.text = Localization.Localize(m_trKey);
		m_iconsParent.SetActive(m_showIcons);

		// Each icon takes the sprite at its own index, so m_iconsImages needs at least as many
		// entries as m_icons.
		if (m_showIcons)
		{
			for (int i = 0; i < m_icons.Count; i++)
			{
				m_icons[i].setImage(m_iconsImages[i]);
			}
		}
	}

	public void onIcon0Clicked()
	{
		YRUIController.Instance.sound_menu_selectionNone();
		setSelected(0);
	}

	public void onIcon1Clicked()
	{
		YRUIController.Instance.sound_menu_selection1();
		setSelected(1);
	}

	public void onIcon2Clicked()
	{
		YRUIController.Instance.sound_menu_selection2();
		setSelected(2);
	}

	public void setLocked(bool _locked)
	{
		m_locked.SetActive(_locked);

		for (int i = 0; i < m_icons.Count; i++)
		{
			m_icons[i].setLocked(_locked);
		}
	}

	public void setCallback(System.Action _callback)
	{
		__callback = _callback;
	}

	/// <summary>
	/// Leaving out the second price makes it 0, which hides the price badge when index 2 is
	/// selected.
	/// </summary>
	public void setPrices(int _price1, int _price2 = 0)
	{
		__price1 = _price1;
		__price2 = _price2;
	}

	public void setSelected(int _index)
	{
		__selectedIndex = _index;
		for (int i = 0; i < m_icons.Count; i++)
		{
			m_icons[i].setSelected(i == __selectedIndex);
		}

		int price = getPrice();
		// The price badge hides for a zero price, for example index 0 or a price set to 0; the
		// amount is written with a minus sign.
		m_price.SetActive(price > 0);
		m_priceAmount.text = "-" + price.ToString();

		// The callback runs on every selection, including those made by the click handlers.
		if (__callback != null)
		{
			__callback();
		}
	}

	/* ***************************************** */
	// GETTER
	/* ***************************************** */
	public int getSelectedIndex()
	{
		return __selectedIndex;
	}

	public int getPrice()
	{
		if (__selectedIndex == 1) { return __price1; }
		else if (__selectedIndex == 2) { return __price2; }
		return 0;
	}
}
