using UnityEngine;

public class YRMenuView : MonoBehaviour 
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    // Inspector - Highlights
    public GameObject m_highlightLives = null;
    public GameObject m_highlightLivesClick = null;
    public GameObject m_highlightYRC = null;
    public GameObject m_highlightYRCShop = null;
    public GameObject m_highlightBtnTricks = null;
    public GameObject m_highlightBtnShop = null;

    // References
    protected YRMenuController __ctrl = null;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    /// <summary>
    /// Initialize internal structure
    /// and setup controller.
    /// </summary>
    /// <param name="_ctrl">Screen controller.</param>
    public void init(YRMenuController _ctrl)
    {
        __ctrl = _ctrl;
    }

    /// <summary>
    /// Set/unset highlight state
    /// </summary>
    /// <param name="_objectPath">Optional path to reach highlight object instead of destination itself.</param>
    /// <param name="_highlight">Set to TRUE to highlight, FALSE instead.</param>
    public void highlight(string _objectPath, bool _highlight = true)
    {
        if (_objectPath == "lives")
        {
            m_highlightLives.SetActive(_highlight);
        }
        else if (_objectPath == "lives_click")
        {
            m_highlightLivesClick.SetActive(_highlight);
        }
        else if (_objectPath == "yrc")
        {
            m_highlightYRC.SetActive(_highlight);
            m_highlightYRCShop.SetActive(_highlight);
        }
        else if (_objectPath == "btn_tricks")
        {
            m_highlightBtnTricks.SetActive(_highlight);
        }
        else if (_objectPath == "btn_shop")
        {
            m_highlightBtnShop.SetActive(_highlight);
        }
    }

}
