/*
 * One entry in the what's new list for an application notification. setItem fills the label, shows
 * the icon child whose name equals the notification type, and shows a warning when the version
 * check fails. onClick hands the notification to the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRWhatsNewListItem : MonoBehaviour {

	public Text m_label;
	public Transform m_icons;
	public GameObject m_warning;

	protected ISApplicationNotification __item;
	protected System.Action<ISApplicationNotification> __callback;
	
	/* ***************************************** */
	// SETUP
	/* ***************************************** */
	public void setItem(ISApplicationNotification _item)
	{
		__item = _item;
		m_label.text = _item.getLabel();

		string type = _item.getType();
		showIcon(type);

		m_warning.SetActive(!_item.isVersionGood());
	}

	protected void showIcon(string _icon)
	{
		for (int i = 0; i < m_icons.childCount; i++)
		{
			GameObject icon = m_icons.GetChild(i).gameObject;
			// Every other child is hidden, and no icon shows when no child name matches.
			icon.SetActive(icon.name == _icon);
		}
	}

	public void setCallback(System.Action<ISApplicationNotification> _select)
	{
		__callback = _select;
	}

	public void onClick()
	{
		if (__callback != null)
		{
			__callback(__item);
		}
	}

	/* ***************************************** */
	// ON NEW
	/* ***************************************** */
	public void setIsNew(bool _isNew)
	{
		// New items get the rotating icon effect and the sport label colour, while items already
		// seen stay still with a dark grey label.
		m_icons.GetComponent<YREffectRotation>().enabled = _isNew;
		m_label.color = (!_isNew) ? GameConfig.COLOR_GRAY_DARK : GameConfig.COLOR_SPORT_DARK;
	}

	/* ***************************************** */
	// GETTER
	/* ***************************************** */
	public string getCode()
	{
		// Requires setItem to have run first, since __item is only set there.
		return __item.getCode();
	}
}
