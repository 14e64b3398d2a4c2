/*
 * A clickable category entry in the shop list, shown either as a localized title or as a brand
 * image tile. setCallback stores the category and filter pair that identifies the entry. onClicked
 * hands that same pair back to the callback, and setSelected compares a given pair against it to
 * swap between the selected and normal backgrounds.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRShopListCategory : MonoBehaviour
{
    #region --- Members ---

    public Text m_title;
    public YRImgTileWidget m_icon;
    public GameObject m_bgSelected;
    public GameObject m_bgNormal;
    public GameObject m_separator;

    /// <summary>
    /// Together with __filter this identifies the entry; both are set by setCallback and both must
    /// match in setSelected.
    /// </summary>
    protected string __category;
    protected string __filter;
    protected System.Action<string, string> __callback;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // setCallback
    // -----------------------------------------------
    public void setCallback(string _category, string _filter, System.Action<string, string> _callback)
    {
        __category = _category;
        __filter = _filter;
        __callback = _callback;
    }

    // -----------------------------------------------
    // init
    // -----------------------------------------------
    public void init(string _trCode, bool _showSeparator = false)
    {
        // The text and image overloads of init are exclusive: each shows one of the title or the
        // icon and hides the other.
        m_title.text = Localization.Localize(_trCode);

        m_title.gameObject.SetActive(true);
        m_icon.gameObject.SetActive(false);

        showSeparator(_showSeparator);
    }

    // -----------------------------------------------
    // init
    // -----------------------------------------------
    public void init(ISImgTilesItem _image, bool _showSeparator = false)
    {
        m_title.gameObject.SetActive(false);
        m_icon.setImage(_image, "Shop/brands");
        m_icon.gameObject.SetActive(true);

        showSeparator(_showSeparator);
    }

    // -----------------------------------------------
    // setSelected
    // -----------------------------------------------
    public void setSelected(string _category, string _filter)
    {
        // Both values must match, so an entry with the same category but a different filter counts
        // as not selected.
        bool selected = _category == __category && _filter == __filter;
        m_bgNormal.SetActive(!selected);
        m_bgSelected.SetActive(selected);
    }

    // -----------------------------------------------
    // showSeparator
    // -----------------------------------------------
    protected void showSeparator(bool _show)
    {
        m_separator.SetActive(_show);
    }

    // -----------------------------------------------
    // onClicked
    // -----------------------------------------------
    public void onClicked()
    {
        // Clicks that arrive before setCallback has run do nothing.
        if (__callback != null)
        {
            __callback(__category, __filter);
        }
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
