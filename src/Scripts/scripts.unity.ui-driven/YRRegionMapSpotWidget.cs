/*
 * One pooled map marker for a level. It moves itself to the level's pin and shows either a locked
 * look or an unlocked look with zero to three stars or a boss icon. It can draw a dotted line to a
 * second point, and it forwards clicks to its view. The view calls Init once, then calls setInfos
 * each time it reuses the widget. setInfos resets the highlight and the event badge, so neither
 * carries over from an earlier region.
 */
using UnityEngine;

/*
 * Spot that is displayed on the YRRegionMap
 */
public class YRRegionMapSpotWidget : MonoBehaviour {

    public GameObject m_Highlight;
    public GameObject m_StatusLocked;
    public GameObject m_StatusUnlocked;
    public GameObject m_Star1;
    public GameObject m_Star2;
    public GameObject m_Star3;
    public GameObject m_StarBackground;
    public UILabel m_LblNumber;
    public UISprite m_Background;
    public GameObject m_WaveIcon;
    public GameObject m_BossIcon;
    public GameObject m_SpecialEvent;
    public Color m_LockedColor;
    public Color m_SelectedColor;
    public Color m_UnlockedColor;

    protected YRRegionMapView __view;
    /// <summary>
    /// This is 0 until setInfos runs. Hide does not clear it, so a hidden widget still answers
    /// getId with the level it last showed.
    /// </summary>
    protected int __levelId;

    // Methods --------------------------------------------------------

    public void Init(YRRegionMapView _view)
    {
        __view = _view;
    }

    public int getId() { return __levelId; }

    public void Hide() 
    {
        gameObject.SetActive(false);
    }

    public void Show ()
    {
        gameObject.SetActive(true);
    }

    #region Methods
    public Vector3 getPosition()
    {
        return gameObject.transform.position;
    }

    /// <summary>
    /// _x and _y are already converted by the view. A _status of -1 means locked, and any other
    /// value is taken as the star count.
    /// </summary>
    public void setInfos(int _levelId, string _name, float _x, float _y, int _status = -1, bool _isBoss = false)
    {
        __levelId = _levelId;

        transform.position = new Vector3(_x, _y, 0);

        m_LblNumber.text = _name;
        showHighlight(false);
        setStatus(_status, _isBoss);
        m_SpecialEvent.SetActive(false);
    }

    public void setStatus(int _status, bool _isBoss = false)
    {
        if (_status == -1)
        {
            setStatusLocked();
        }
        else
        {
            setStatusUnlocked(_status, _isBoss);
        }
    }

    public void setStatusUnlocked(int _nbStars = 0, bool _isBoss = false)
    {
        showStatusWidgets(false);

        m_WaveIcon.SetActive(!_isBoss);
        m_StarBackground.SetActive(!_isBoss);
        m_BossIcon.SetActive(_isBoss);

        // A boss shows no stars, so it always gets the selected colour. An unlocked level with
        // zero stars gets the same colour, and one or more stars gives the unlocked colour.
        if (_isBoss)
            _nbStars = 0;

        m_Star1.SetActive(_nbStars >= 1);
        m_Star2.SetActive(_nbStars >= 2);
        m_Star3.SetActive(_nbStars >= 3);

        if (_nbStars == 0)
            m_Background.color = m_SelectedColor;
        else
            m_Background.color = m_UnlockedColor;
    }

    public void setStatusLocked()
    {
        showStatusWidgets(true);

        m_Background.color = m_LockedColor;
    }

    protected void showStatusWidgets(bool _locked)
    {
        m_StatusLocked.SetActive(_locked);
        m_StatusUnlocked.SetActive(!_locked);
    }

    public void showHighlight(bool _show = true)
    {
        m_Highlight.SetActive(_show);
    }

    /// <summary>
    /// The line runs from the pin (end) to the point (start). Its dot count is the distance times
    /// 0.04, floored. For example, a 100-unit gap gives 4 dots and the shared material keyed
    /// "nbdot_4". A gap that gives 2 dots or fewer removes any existing line instead.
    /// </summary>
    public void showLine(int _ptX, int _ptY, int _pinX, int _pinY)
    {
        Vector3 end = new Vector3(_pinX, _pinY, 0);
        Vector3 start = new Vector3(_ptX, _ptY, 0);

        int length = Mathf.FloorToInt((end - start).magnitude * 0.04f);

        if (length > 2)
        {
            LineRenderer line = gameObject.GetComponent<LineRenderer>();
            if (line == null)
            {
                // The LineRenderer is added on first use and reused on later calls.
                line = gameObject.AddComponent<LineRenderer>();
            }
            line.SetVertexCount(2);
            end.z = -1;
            start.z = -1;
            line.SetPosition(0, end);
            line.SetPosition(1, start);
            line.SetWidth(25, 25);

            Color c = Color.black;
            c.a = 0.5f;
            line.SetColors(c, c);

            line.sharedMaterial = YRMaterialFactory.Instance.getMaterial(
                "region_dot_line", "nbdot_" + length.ToString(),
                length.ToString(), string.Empty);
        }
        else
        {
            hideLine();
        }
    }

    public void hideLine()
    {
        LineRenderer line = gameObject.GetComponent<LineRenderer>();
        if (line != null)
        {
            // With the component destroyed, the next showLine that passes the threshold adds a new
            // one.
            Destroy(line);
        }
    }

    public void showSpecialEvent()
    {
        m_SpecialEvent.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Runs on a click on this object. While a tutorial is running, only a spot whose highlight is
    /// active passes the click on to the view.
    /// </summary>
    void OnClick()
    {
        //for the tutorial block function
        bool clickAllowed = true;
        if (TutorialManager.InTutorial())
        {
            clickAllowed = m_Highlight.activeSelf;
        }

        if (clickAllowed)
            __view.OnSpotClicked(__levelId);
    }
}
