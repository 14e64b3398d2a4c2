using UnityEngine;
using UnityEngine.UI;

public class YRColorButton : MonoBehaviour
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    //Inspector
    public Image m_img;
    public Image m_bgSelected;

    // References
    protected Color __color;
    protected System.Action<Color> __callback = null;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    /// <summary>
    /// Setup the color and a callback for event.
    /// </summary>
    /// <param name="_color">The button color.</param>
    /// <param name="_callback">The callback when user click on this button.</param>
    public void setColor(Color _color, System.Action<Color> _callback)
    {
        __color = _color;
        __callback = _callback;

        // Refresh UI color
        m_img.color = __color;
        m_bgSelected.color = GameConfig.COLOR_BLUE;
    }

    /// <summary>
    /// Set the selection color and display UI accordingly.
    /// </summary>
    /// <param name="_color">The selected color.</param>
    public void setSelected(Color _color)
    {
        m_bgSelected.gameObject.SetActive(_color == __color);
    }

    //----------------------------------------------------------
    // UI CALLBACKS
    //----------------------------------------------------------
    // Mouse/touch event
    public void onClick()
    {
        if (__callback != null)
        {
            __callback(__color);
        }
    }
}
