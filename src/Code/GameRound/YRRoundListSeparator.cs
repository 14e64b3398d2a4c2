/*
 * A separator row in a round list that only writes the given string into its Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRRoundListSeparator : MonoBehaviour
{
    #region --- Members ---

    public Text m_name;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // setName
    // -----------------------------------------------
    public void setName(string _name)
    {
        m_name.text = _name;
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
