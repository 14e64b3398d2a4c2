/*
 * Drives three target-area bars for rider height, speed and angle. The maneuver overload reads
 * each goal string and lets YRTimingCalculator turn it into min/max thresholds. It then hands them
 * to the numeric overload, which gives every bar a green-inside, red-outside window.
 * updateRiderValues moves each bar's marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRRiderTimingWidget : MonoBehaviour
{
   
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    public ISUIProgressTargetArea m_timingHeight;
    public ISUIProgressTargetArea m_timingSpeed;
    public ISUIProgressTargetArea m_timingAngle;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    public void initTrickTiming(YRManeuver _maneuver)
    {
        string heightThresholds = _maneuver.getTimingGoalRiderHeight();
        // The defaults of 0 and 1 go in by ref and stay whenever the calculator leaves them
        // unchanged, which gives a window over the whole bar.
        float heightMin = 0f, heightMax = 1f;
        YRTimingCalculator.GetRiderHeightThresholds(heightThresholds, ref heightMin, ref heightMax);

        string angleThresholds = _maneuver.getTimingGoalRiderAngle(); 
        float angleMin = 0f, angleMax = 1f;
        YRTimingCalculator.GetRiderAngleThresholds(angleThresholds, ref angleMin, ref angleMax);

        string speedThresholds = _maneuver.getTimingGoalRiderSpeed();
        float speedMin = 0f, speedMax = 1f;
        YRTimingCalculator.GetRiderSpeedThresholds(speedThresholds, ref speedMin, ref speedMax);

        initTrickTiming(heightMin, heightMax, angleMin, angleMax, speedMin, speedMax);
    }

    public void initTrickTiming(float _heightMin, float _heightMax, float _angleMin, float _angleMax, float _speedMin, float _speedMax)
    {
        m_timingHeight.initArea(_heightMin, _heightMax, GameConfig.COLOR_GREEN_BRIGHT, GameConfig.COLOR_RED);
        m_timingSpeed.initArea(_speedMin, _speedMax, GameConfig.COLOR_GREEN_BRIGHT, GameConfig.COLOR_RED);
        m_timingAngle.initArea(_angleMin, _angleMax, GameConfig.COLOR_GREEN_BRIGHT, GameConfig.COLOR_RED);
    }
    
    public void updateRiderValues(float _height, float _angle, float _speed)
    {
        // The parameters arrive as height, angle, speed but the bars are set as height, speed,
        // angle; each value still goes to the bar of its own name.
        m_timingHeight.setValue(_height);
        m_timingSpeed.setValue(_speed);
        m_timingAngle.setValue(_angle);
    }

}
