/*
 * Shows one trick in a list with a locked or unlocked marker. When clicked, it reports its code
 * through the callback given to setCallback. setSelected highlights the entry only when passed its
 * own code.
 */
using UnityEngine;

public class TrickItem : MonoBehaviour
{
	public UILabel m_name;
	public GameObject m_selectedBackground;

	public GameObject m_locked;
	public GameObject m_unlocked;

	protected  string __code;
	protected System.Action<string> __callback;

    public void setTrick(ISSurfEngineTrick _trick, bool _unlocked)
	{
		__code = _trick.getCode ();

		m_name.text = _trick.getName ();

		// Exactly one of the two markers is active at a time.
		m_locked.SetActive (!_unlocked);
		m_unlocked.SetActive(_unlocked);

		setSelected ("");
	}
	
	public void setCallback(System.Action<string> _select)
	{
		__callback = _select;	
	}

	public void setSelected(string _codeToSelect)
	{
		bool __isSelected = _codeToSelect == __code;

		m_selectedBackground.SetActive (__isSelected);
	}

    public void OnClick()
	{
		__callback(__code);
	}

}
