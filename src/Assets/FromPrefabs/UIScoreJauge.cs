/*
 * Maps a score onto a slider whose three star marks sit at fixed positions. Within whichever band
 * the score falls in, the slider value is interpolated linearly. init stores the three star
 * thresholds and resets the gauge to a score of zero.
 */
using UnityEngine;

public class UIScoreJauge : MonoBehaviour
{
    public UISlider m_JaugeSlider;

    public float m_JaugeValueStar1 = 0.2f;
    public float m_JaugeValueStar2 = 0.475f;
    public float m_JaugeValueStar3 = 0.75f;

    protected int __score1;
    protected int __score2;
    protected int __score3;


    public void init(int _score1, int _score2, int _score3)
    {
        __score1 = _score1;
        __score2 = _score2;
        __score3 = _score3;

        updateScore(0);
    }

    public void updateScore(int _score)
    {
        float __start = 0;
        float __end = m_JaugeValueStar1;
        int __startScore = 0;
        int __endScore = __score1;

        // Past the third threshold, the last band is treated as 10000 points wide. For example,
        // with thresholds 100/200/300, a score of 150 falls in the second band and gives 0.2 + 0.5
        // × 0.275 = 0.3375.
        if (_score >= __score3)
        {
            __start = m_JaugeValueStar3;
            __end = 1.0f;
            __startScore = __score3;
            __endScore = __score3 + 10000;
        }
        else if (_score >= __score2)
        {
            __start = m_JaugeValueStar2;
            __end = m_JaugeValueStar3;
            __startScore = __score2;
            __endScore = __score3;
        }
        else if (_score >= __score1)
        {
            __start = m_JaugeValueStar1;
            __end = m_JaugeValueStar2;
            __startScore = __score1;
            __endScore = __score2;
        }

        float __scoreValue = (float)(_score - __startScore) / (float)(__endScore - __startScore);

        float __jaugeValue = __start + __scoreValue * (__end - __start);

        m_JaugeSlider.sliderValue = __jaugeValue;
    }

}
