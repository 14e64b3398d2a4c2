/*
 * One store button in a payment choice. setSelected highlights it only when the given store equals
 * m_store and otherwise dims the background and fades the icon to 70% alpha. A click hands m_store
 * to the callback given to init.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRBtnPayment : YRButton {

	public string m_store;
	public Image m_bg;
	public Image m_icon;
	public GameObject m_cursor;

	protected System.Action<string> __callback;

	public void init(System.Action<string> _callback)
	{
		__callback = _callback;
	}

	public void setSelected(string _store)
	{
		bool selected = (_store == m_store);
		m_cursor.SetActive(selected);
		m_bg.color = (!selected) ? GameConfig.COLOR_GRAY_MEDIUM : Color.white;
		m_icon.color = ISUnityUtils.SetAlpha(m_icon.color, (!selected) ? 0.7f : 1f);
	}

	public void onBtnClick()
	{
		if (__callback != null)
		{
			__callback(m_store);
		}
	}
}
