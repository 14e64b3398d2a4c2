/*
 * Drives an eight-direction swipe wheel in which each compass direction has its own image, and the
 * image's color shows its state. Directions can be greyed out or enabled one at a time or all at
 * once. At most one direction is highlighted at a time, tracked in __currentHighlight. Directions
 * arrive either as a YRSwipeDirection value or as a lowercase name such as north-east, and both
 * lookups fall back to the south image for anything unrecognized.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRSwipeWheelWidget : MonoBehaviour 
{
    #region --- Members ---

    public Image m_directionS;
    public Image m_directionSW;
    public Image m_directionW;
    public Image m_directionNW;
    public Image m_directionN;
    public Image m_directionNE;
    public Image m_directionE;
    public Image m_directionSE;

    /// <summary>
    /// The currently highlighted image, or null; every new highlight restores the previous one
    /// first.
    /// </summary>
    protected Image __currentHighlight;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // show -- hide
    // -----------------------------------------------
    public void show()
    {
        gameObject.SetActive(true);
    }
    public void hide()
    {
        gameObject.SetActive(false);
    }

    // -----------------------------------------------
    // highlight
    // -----------------------------------------------
    public void highlightTrickDirection(YRSwipeDirection _direction)
    {
        // Clearing first keeps only one image highlighted at any time.
        stopHighlightTrickDirection();
        __currentHighlight = findDirectionImage(_direction);
        __currentHighlight.color = getHighlightColor(true);
    }
    /// <summary>
    /// String form of the highlight, using names such as south-west; an unknown name highlights
    /// south.
    /// </summary>
    public void highlightTrickDirection(string _direction)
    {
        stopHighlightTrickDirection();
        __currentHighlight = findDirectionImage(_direction);
        __currentHighlight.color = getHighlightColor(true);
    }

    public void stopHighlightTrickDirection()
    {
        // The image returns to the unhighlighted white color, whatever enabled or disabled color
        // it had before.
        if(__currentHighlight != null)
        {
            __currentHighlight.color = getHighlightColor(false);
            __currentHighlight = null;
        }
    }

    // -----------------------------------------------
    // setDirectionEnabled
    // -----------------------------------------------
    public void setDirectionEnabled(YRSwipeDirection _direction, bool _active)
    {
        // Enabling and highlighting both write the same image color, so the last call wins.
        Image image = findDirectionImage(_direction);
        image.color = getColor(_active);
    }
    /// <summary>
    /// Overwrites every direction, including a highlighted one; __currentHighlight still points at
    /// that image afterwards.
    /// </summary>
    public void setAllDirectionEnabled(bool _active)
    {
        Color color = getColor(_active);
        m_directionS.color = color;
        m_directionSW.color = color;
        m_directionW.color = color;
        m_directionNW.color = color;
        m_directionN.color = color;
        m_directionNE.color = color;
        m_directionE.color = color;
        m_directionSE.color = color;
    }

    #endregion // Public.

    #region --- Private ---

    //------------------------------------------------------
    protected Color getHighlightColor(bool _highlight)
    {
        // Highlighted images are blue and others white, both with alpha 0.7.
        Color color = _highlight ? GameConfig.COLOR_BLUE : Color.white;
        color = ISUnityUtils.SetAlpha(color, 0.7f);

        return color;
    }
    protected Color getColor(bool _active)
    {
        // Disabled images are medium gray and enabled ones white, both with alpha 0.7.
        Color color = !_active ? GameConfig.COLOR_GRAY_MEDIUM : Color.white;
        color = ISUnityUtils.SetAlpha(color, 0.7f);

        return color;
    }

    //------------------------------------------------------
    protected Image findDirectionImage(YRSwipeDirection _direction)
    {
        // Maps each enum value to its image; any value outside the eight falls through to south.
        if(_direction == YRSwipeDirection.S)
        {
            return m_directionS;
        }
        if(_direction == YRSwipeDirection.SW)
        {
            return m_directionSW;
        }
        if(_direction == YRSwipeDirection.W)
        {
            return m_directionW;
        }
        if(_direction == YRSwipeDirection.NW)
        {
            return m_directionNW;
        }
        if(_direction == YRSwipeDirection.N)
        {
            return m_directionN;
        }
        if(_direction == YRSwipeDirection.NE)
        {
            return m_directionNE;
        }
        if(_direction == YRSwipeDirection.E)
        {
            return m_directionE;
        }
        if(_direction == YRSwipeDirection.SE)
        {
            return m_directionSE;
        }

        return m_directionS;
    }
    protected Image findDirectionImage(string _direction)
    {
        // Matching is exact and case-sensitive, so "North" or "northeast" falls through to south.
        if(_direction == "south")
        {
            return m_directionS;
        }
        if(_direction == "south-west")
        {
            return m_directionSW;
        }
        if(_direction == "west")
        {
            return m_directionW;
        }
        if(_direction == "north-west")
        {
            return m_directionNW;
        }
        if(_direction == "north")
        {
            return m_directionN;
        }
        if(_direction == "north-east")
        {
            return m_directionNE;
        }
        if(_direction == "east")
        {
            return m_directionE;
        }
        if(_direction == "south-east")
        {
            return m_directionSE;
        }

        return m_directionS;
    }
//------------------------------------------------------

    #endregion // Private.
}
