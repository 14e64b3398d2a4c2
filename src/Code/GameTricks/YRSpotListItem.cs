/*
 * A list row for a spot that shows its name, its location and a localized, color-coded level. When
 * clicked, it reports the stored spot to a callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRSpotListItem : MonoBehaviour
{
    #region --- Members ---

    public Text m_name;
    public Text m_location;
    public Text m_level;

    protected YRSpotListItemInfos __spot;
    protected System.Action<YRSpotListItemInfos> __callback;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // setItem
    // -----------------------------------------------
    public void setItem(YRSpotListItemInfos _spot)
    {
        __spot = _spot;

        m_name.text = _spot.getName();
        m_location.text = _spot.getLocation();

        int level = _spot.getLevel();
        // The level is zero-based while the text key is one-based, so level 0 reads the key
        // challenge_progression_level_1.
        m_level.text = Localization.Localize("challenge_progression_level_" + (level + 1));

        // Level 0 is orange, level 1 is sport medium, and any other level, including negative
        // ones, is blue.
        Color levelColor = GameConfig.COLOR_BLUE;
        // orange
        if(level == 0)
        {
            levelColor = GameConfig.COLOR_ORANGE;
        }
        // sport medium
        else if(level == 1)
        {
            levelColor = GameConfig.COLOR_SPORT_MEDIUM;
        }
        m_level.color = levelColor;
    }

    // -----------------------------------------------
    // setCallback
    // -----------------------------------------------
    public void setCallback(System.Action<YRSpotListItemInfos> _select)
    {
        __callback = _select;
    }

    // -----------------------------------------------
    // onClick
    // -----------------------------------------------
    public void onClick()
    {
        // Clicks before setCallback are ignored; a click before setItem passes a null spot.
        if(__callback != null)
        {
            __callback(__spot);
        }
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
