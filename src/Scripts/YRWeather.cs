/*
 * Produces weather and time-of-day labels and a wind strength coefficient. getWeather picks
 * uniformly among the three weather strings, and getDaytime maps an hour, shifted by an offset, to
 * one of five daytime labels. CalculateWindCoef uses the eight DIRECTION indices to measure how
 * far the wind direction is from a spot's offshore direction, scaled by wind force.
 */
using UnityEngine;
using System;

public class YRWeather
{
    public const string DAYTIME_SUNRISE     = "sunrise";
    public const string DAYTIME_MORNING     = "morning";
    public const string DAYTIME_NOON        = "noon";
    public const string DAYTIME_AFTERNOON   = "afternoon";
    public const string DAYTIME_SUNSET      = "sunset";

    public const string WEATHER_SUNNY       = "sunny";
    public const string WEATHER_CLOUDY      = "cloudy";
    public const string WEATHER_STORMY      = "stormy";

    /// <summary>
    /// These values index the angle table in CalculateWindCoef, so only 0 to 7 are valid there.
    /// </summary>
    public const int DIRECTION_WEST         = 0;
    public const int DIRECTION_NORTH_WEST   = 1;
    public const int DIRECTION_NORTH        = 2;
    public const int DIRECTION_NORTH_EAST   = 3;
    public const int DIRECTION_EAST         = 4;
    public const int DIRECTION_SOUTH_EAST   = 5;
    public const int DIRECTION_SOUTH        = 6;
    public const int DIRECTION_SOUTH_WEST   = 7;

    //--- Const ---
    public static float WEATHER_WIND_SPEED_MAX = 10f; // m/s


    //------------------------------------------------------------------------//
    // INIT                                                                   //
    //------------------------------------------------------------------------//
    public YRWeather()
    {

    }

    public string getWeather()
    {
        string[] weathers = { WEATHER_SUNNY, WEATHER_CLOUDY, WEATHER_STORMY };
        // The integer overload excludes its maximum, so idx is 0, 1 or 2.
        int idx = UnityEngine.Random.Range(0, weathers.Length);
        return weathers[idx];
    }

    public string getDaytime(int _dtHours = 0, DateTime _time = default(DateTime))
    {
        // default(DateTime) means "now in UTC", so passing DateTime.MinValue explicitly also gives
        // the current time.
        if (_time == default(DateTime))
        {
            _time = System.DateTime.UtcNow;
        }

        // A negative offset is allowed, and AddHours carries the change across day boundaries.
        _time = _time.AddHours(_dtHours);

        string daytime = DAYTIME_SUNSET;

        // From Sunrise to Sunset
        if (_time.Hour <= 6)
        {
            daytime = DAYTIME_SUNRISE;
        }
        else if (_time.Hour <= 10)
        {
            daytime = DAYTIME_MORNING;
        }
        else if (_time.Hour <= 14)
        {
            daytime = DAYTIME_NOON;
        }
        else if (_time.Hour <= 18)
        {
            daytime = DAYTIME_AFTERNOON;
        }

        return daytime;
    }

    //------------------------------------------------------------------------//
    // Static                                                                 //
    //------------------------------------------------------------------------//
    public static float CalculateWindCoef(int _windDir, float _windForce, int _offshoreSpot)
    {
        // Index i maps to an angle that steps by -45 degrees, so 0 gives 0, 2 gives 270 and 6
        // gives 90.
        float[] directions = new float[] { 0f, 315f, 270f, 225f, 180f, 135f, 90f, 45f };

        float offshoreAngle = directions[_offshoreSpot];
        
        float xWindCoef = Mathf.Cos(offshoreAngle * Mathf.Deg2Rad);
        float zWindCoef = Mathf.Sin(offshoreAngle * Mathf.Deg2Rad);

        float windOrientation = directions[_windDir];

        float xOrientation = Mathf.Cos(windOrientation * Mathf.Deg2Rad);
        float zOrientation = Mathf.Sin(windOrientation * Mathf.Deg2Rad);

        // Distance between two unit vectors: 0 when the wind matches the offshore direction, 2
        // when opposite, and about 1.414 when 90 degrees apart.
        float scalar = Mathf.Sqrt((xWindCoef - xOrientation) * (xWindCoef - xOrientation) + (zWindCoef - zOrientation) * (zWindCoef - zOrientation));
        // scalar in [0, 2]

        float result = scalar * _windForce / (2f * WEATHER_WIND_SPEED_MAX);
        return result;
    }
}
