using UnityEngine;

public class YRLivesView : MonoBehaviour 
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    // Inspector - Highlights
    public GameObject m_highlightVideo = null;
    public GameObject m_highlightFriends = null;
    public GameObject m_highlightBuy = null;

    // References
    protected YRLivesController __ctrl = null;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    /// <summary>
    /// Initialize internal structure
    /// and setup controller.
    /// </summary>
    /// <param name="_ctrl">Screen controller.</param>
    public void init(YRLivesController _ctrl)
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
        if (_objectPath == "video")
        {
            m_highlightVideo.SetActive(_highlight);
        }
        else if (_objectPath == "friends")
        {
            m_highlightFriends.SetActive(_highlight);
        }
        else if (_objectPath == "buy")
        {
            m_highlightBuy.SetActive(_highlight);
        }
    }
}
