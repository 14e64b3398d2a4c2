/*
 * A trick list row that shows a trick's name with a locked or unlocked marker and highlights
 * itself when its code is selected. When clicked, it sends its code to a callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRTrickListItem : MonoBehaviour
{
    #region --- Members ---

    public Text m_name;
    public GameObject m_selectedBackground;
    public GameObject m_locked;
    public GameObject m_unlocked;

    protected string __code;
    protected System.Action<string> __callback;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // setTrick
    // -----------------------------------------------
    public void setTrick(ISSurfEngineTrick _trick, bool _unlocked)
    {
        __code = _trick.getCode();

        m_name.text = _trick.getName();
        // Exactly one of the locked and unlocked markers is visible.
        m_locked.SetActive(!_unlocked);
        m_unlocked.SetActive(_unlocked);
             
        // A newly set trick starts unselected, unless its code is empty.
        setSelected(string.Empty);
    }

    // -----------------------------------------------
    // setCallback
    // -----------------------------------------------
    public void setCallback(System.Action<string> _select)
    {
        __callback = _select;
    }
    
    // -----------------------------------------------
    // setSelected
    // -----------------------------------------------
    public bool setSelected(string _codeToSelect)
    {
        // A selected row shows the background and an orange name, and any other row shows a dark
        // gray name. The return value lets a caller that runs this on every row find the one that
        // matched.
        bool selected = _codeToSelect == __code;

        m_selectedBackground.SetActive(selected);

        if (selected)
        {
            m_name.color = GameConfig.COLOR_ORANGE;
        }
        else
        {
            m_name.color = GameConfig.COLOR_GRAY_DARK;
        }

        return selected;
    }

    // -----------------------------------------------
    // onClick
    // -----------------------------------------------
    public void onClick()
    {
        if(__callback != null)
        {
            __callback(__code);
        }
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
