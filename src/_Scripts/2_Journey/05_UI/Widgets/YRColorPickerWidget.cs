using System.Collections.Generic;
using UnityEngine;

public class YRColorPickerWidget : MonoBehaviour 
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    public List<YRColorButton> m_colors;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    /// <summary>
    /// Initialize color choices.
    /// </summary>
    /// <param name="_colors">List of colors.</param>
    /// <param name="_callback">Callback for notification when user select a color.</param>
    public void initColors(List<Color> _colors, System.Action<Color> _callback)
    {
        for(int i = 0; i < _colors.Count; i++)
        {
            if(i == m_colors.Count)
            {
                break;
            }

            m_colors[i].setColor(_colors[i], _callback);
            m_colors[i].gameObject.SetActive(true);
        }

        for(int i = _colors.Count; i < m_colors.Count; i++)
        {
            m_colors[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Set the selection color.
    /// </summary>
    /// <param name="_color">Current selection.</param>
    public void setSelected(Color _color)
    {
        for (int i = 0; i < m_colors.Count; i++)
        {
            m_colors[i].setSelected(_color);
        }
    }
}
