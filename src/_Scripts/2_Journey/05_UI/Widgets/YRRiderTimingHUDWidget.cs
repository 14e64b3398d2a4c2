/*
 * Adds a maneuver name and a timing sprite to the rider timing bars. setManeuver must run first,
 * because it stores the maneuver that getTimingImage reads and sets up the bars. updateValues then
 * picks the sprite from the wave-breaking value and passes height, angle and speed on to the bars.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRRiderTimingHUDWidget : YRRiderTimingWidget
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    public Text m_name;
    public Image m_waveTiming;
    public Sprite m_imgTimingAmazing;
    public Sprite m_imgTimingGood;
    public Sprite m_imgTimingBad;

    protected YRManeuver __maneuver = null;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    public void setManeuver(YRManeuver _maneuver, string _name)
    {
        __maneuver = _maneuver;
        m_name.text = _name;

        initTrickTiming(_maneuver);
    }

    public void updateValues(float _waveBreaking, float _height, float _angle, float _speed)
    {
        m_waveTiming.sprite = getTimingImage(_waveBreaking);
        updateRiderValues(_height, _angle, _speed);
    }

    protected Sprite getTimingImage(float _waveBreaking)
    {
        int timing = __maneuver.calculateTiming(_waveBreaking);
        if (timing == YRTimingCalculator.TIMING_AMAZING)
        {
            return m_imgTimingAmazing;
        }
        else if (timing == YRTimingCalculator.TIMING_GOOD)
        {
            return m_imgTimingGood;
        }
        else
        {
            // Any timing result other than amazing or good gets the bad sprite.
            return m_imgTimingBad;
        } 
    } 
}
