/*
 * A selectable boost icon that shows its state through a check mark and a frame tint, with an
 * optional plus badge and a button that can be locked. Awake applies the plus flag and clears the
 * selection, and callers then set the image, lock and selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRBoostIcon : MonoBehaviour {

	public Image m_icon;
	public Image m_frame;
	public GameObject m_check;
	public GameObject m_plus;

	public bool m_showPlus = false;

	/* ****************************************** */
	// SETUP
	/* ****************************************** */
	public void Awake()
	{
		m_plus.SetActive(m_showPlus);
		setSelected(false);
	}

	public void setLocked(bool _locked)
	{
		GetComponent<Button>().interactable = !_locked;
	}

	public void setImage(Sprite _img)
	{
		m_icon.sprite = _img;
	}

	public void setSelected(bool _selected)
	{
		m_check.SetActive(_selected);
		// Selected frames take the light green config colour, and unselected ones go back to
		// white.
		m_frame.color = (!_selected) ? Color.white : GameConfig.COLOR_GREEN_LIGHT;
	}

	/* ****************************************** */
	// SHOW - HIDE
	/* ****************************************** */
	public void hide()
	{
		this.gameObject.SetActive(false);
	}

	public void show()
	{
		this.gameObject.SetActive(true);
	}
}
