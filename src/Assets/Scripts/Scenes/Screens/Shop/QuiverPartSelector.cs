using UnityEngine;

//! A category button of the quiver shop (board, wetsuit, fins, t-shirt): a tap sends its category; a badge shows a sale on it.
public class QuiverPartSelector : MonoBehaviour
{
	public GameObject m_special;

	protected string __code;
	protected System.Action<string> __callback;

	public void setCallback(string _code, System.Action<string> _callback)
	{
		__code = _code;
		__callback = _callback;
	}

	public void showSpecial(bool _show)
	{
		m_special.SetActive(_show);
	}

	void OnClick()
	{
		__callback(__code);
	}
}
