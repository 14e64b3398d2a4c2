/*
 * One region marker on the world map. init copies the region's code, level count, name, number and
 * positions, and sets up the clickable overlay. updateStatus picks the icon and progress text from
 * the unlock state and the counts. It also hides the special-event marker, so showSpecialEvent has
 * to be called after it. Clicks arrive through the overlay and are forwarded to the view along
 * with the region code.
 */
using UnityEngine;

public class YRWorldMapRegionWidget : MonoBehaviour {

	public UILabel				m_LblName;
	public UILabel              m_LblNumber;
	public UISlicedSprite		m_BackgroundName;
    public UISprite             m_IconLocked;
    public UISprite             m_IconUnlocked;
    public UISprite             m_IconStar;
    public UILabel              m_StarsUnlocked;
    public GameObject           m_Highlight;
    public GameObject           m_Infos;
    public GameObject           m_SpecialEvent;
    public YRWorldMapBtnRegion  m_Overlay;

    protected YRWorldMapView    __view;
    protected string            __regionCode;
    protected bool              __nameInit = false;
    /// <summary>
    /// Number of levels needed for completion; the star total is three per level.
    /// </summary>
    protected int               __nbLevelsToDo;
 
    public void     init(YRWorldMapView _view, ISJourneyRegion _region)
    {
        __view = _view;
        __regionCode = _region.getCode();

        __nbLevelsToDo = _region.getNbLevelsTodo();

        setNameAndIndex(_region.getName(), _region.getIndex());
        transform.position = _region.getUIPosition();
        m_Infos.gameObject.transform.localPosition = _region.getUIInfosDelta();

		m_Overlay.init(this, _region);

		// Every widget starts unhighlighted.
		highlight (false);
    }

	public void highlight(bool _show = true)
	{
		if (m_Highlight != null)
		{
			m_Highlight.SetActive(_show);
		}
	}

	/// <summary>
	/// A missing highlight object counts as not highlighted, so tutorial clicks on this region are
	/// ignored.
	/// </summary>
	public bool isHighlighted()
	{
		if (m_Highlight == null)
		{
			return false;
		}
		return m_Highlight.activeSelf;
	}

	public Vector3	getCenter()
	{
		return transform.position;
	}
	
    public void     updateStatus(bool _unlocked, int _nbSpotsDone = 0, int _nbStars = 0)
    {
        string starsText = string.Empty;

        m_IconLocked.enabled = false;
        m_IconUnlocked.enabled = false;
        m_IconStar.enabled = false;
        // There are three cases. A locked region shows the lock icon and no text. A region with
        // all levels done shows stars out of three per level, e.g. 4 levels and 9 stars give 9 /
        // 12. Otherwise it shows levels done out of levels, e.g. 2 / 4, with the unlocked icon.
        if (!_unlocked)
        {
            m_IconLocked.enabled = true;
        }
        else if (_nbSpotsDone >= __nbLevelsToDo)
        {
            int totalStars = __nbLevelsToDo * 3;
            starsText = _nbStars.ToString() + " / " + totalStars.ToString();

            m_IconStar.enabled = true;
        }
        else
        {
            starsText = _nbSpotsDone.ToString() + " / " + __nbLevelsToDo.ToString();

            m_IconUnlocked.enabled = true;
        }

        m_StarsUnlocked.text = starsText;
        m_Overlay.updateUnlockedStatus(_unlocked);

        m_SpecialEvent.SetActive(false);
    }

    public void     updateSelectedStatus(bool _selected)
    {
        m_Overlay.updateSelectedStatus(_selected);
    }

    public void     setNameAndIndex(string _name, int _index)
    {
        // Only the first call takes effect. The index is zero-based and is displayed plus one.
        if (!__nameInit)
        {
            __nameInit = true;
            
            m_LblName.text = _name;

            resizeNameBackground();

            m_LblNumber.text = (_index + 1).ToString();
        }
    }

    /// <summary>
    /// The background is sized by scaling it to the label text plus borders and padding. Example:
    /// relativeSize (4, 1), label scale (20, 20), borders 10 left and right and 8 top and bottom,
    /// and the label at (16, -12). The width is 80 + 20 + 12 + 15 = 127 and the height is 20 + 16 +
    /// 8 + 15 = 59.
    /// </summary>
    protected void  resizeNameBackground()
    {
        // Extra padding added to both the width and the height.
        float deltaSize = 15;

        Vector3 newBackgroundSize =  m_LblName.transform.localScale;
        Transform lblTransform = m_LblName.transform;
        Vector3 lblLocalPosition = lblTransform.localPosition;
        Vector3 lblLocalScale = lblTransform.localScale;

        // get the text size
        newBackgroundSize = m_LblName.relativeSize;

        // apply the local scale of the UILabel
        newBackgroundSize.x *= lblLocalScale.x;
        newBackgroundSize.y *= lblLocalScale.y;

        // add the borders and deltaSize
        newBackgroundSize.x += m_BackgroundName.border.x + m_BackgroundName.border.z + (lblLocalPosition.x - m_BackgroundName.border.x)*2 + deltaSize; // *2 to width and height because use the label position LEFT-TOP (the label pivot)
        newBackgroundSize.y += m_BackgroundName.border.y + m_BackgroundName.border.w + (-lblLocalPosition.y - m_BackgroundName.border.y)*2 + deltaSize;
        // The size is applied as a scale, so z stays at 1.
        newBackgroundSize.z = 1;

        m_BackgroundName.transform.localScale = newBackgroundSize;
    }

    public void showSpecialEvent()
    {
        m_SpecialEvent.SetActive(true);
    }

	public void onClick()
	{
        __view.onRegionClicked(__regionCode);
	}
}
