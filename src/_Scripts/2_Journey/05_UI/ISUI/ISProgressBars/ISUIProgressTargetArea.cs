/*
 * Shows a target window on a progress bar: initArea scales the bar graphic to cover the range from
 * min to max and centers it there. setValue then moves a marker to the current value and colors
 * the bar by whether that value is in the window, with both ends counted as inside.
 */
using UnityEngine;
using UnityEngine.UI;

public class ISUIProgressTargetArea : ISUIProgressBar 
{
    protected float __areaMin = 0;
    protected float __areaMax = 1;
    protected Color __colorIn = Color.white;
    protected Color __colorOut = Color.red;

    public void initArea(float _min, float _max, Color _in, Color _out)
    {
        __areaMin = _min;
        __areaMax = _max;

        __colorIn = _in;
        __colorOut = _out;

        float size = _max - _min;
        Vector3 scale = Vector3.one;
        if (m_lineBarHorizontal)
        {
            scale.x = size;
        }
        else
        {
            scale.y = size;
        }

        m_progressBar.rectTransform.localScale = scale;
        // This is the midpoint of the window, so min 0.2 and max 0.6 give 0.4. The marker starts
        // there, in the inside color; Vector2.Lerp clamps, so values outside 0..1 sit at the bar
        // ends.
        float pos = _min + (_max - _min) / 2.0f;
        m_progressBar.rectTransform.anchoredPosition = Vector2.Lerp(__posMin, __posMax, pos);
        setValue(pos);
    }

    public override void setValue(float _value)
    {
        Color color = (_value >= __areaMin && _value <= __areaMax) ? __colorIn : __colorOut;
        setColor(color); 

        if (m_lineBar != null)
        {
            m_lineBar.anchoredPosition = Vector2.Lerp(__posMin, __posMax, _value);
        }
    }
}
