/*
 * Turns a wind direction and force into a coefficient that is 0 when the wind matches the spot's
 * offshore direction and grows with the angle between them and with the force.
 */
using UnityEngine;


public class YRMeteoUtils {
	public static float WEATHER_WIND_SPEED_MAX = 10;
	
	public static float CalculateWindCoef(int _windDir, float _windForce, int _offshoreSpot) {
		
		// Index i maps to a compass angle in 45° steps, so both int arguments must be 0 to 7 or
		// the lookup throws.
		float[] orientations = {0, 315, 270, 225, 180, 135, 90, 45};
		
		float wind1 = Mathf.Cos(orientations[_offshoreSpot]*Mathf.Deg2Rad);
		float wind2 = Mathf.Sin(orientations[_offshoreSpot]*Mathf.Deg2Rad);
		
		float wind4 = Mathf.Cos(orientations[_windDir]*Mathf.Deg2Rad);
		float wind5 = Mathf.Sin(orientations[_windDir]*Mathf.Deg2Rad);
		
		// This is the chord between two unit vectors: 0 when the directions match, about 1.41 at
		// 90° and 2 when opposite. With force 10 and the maximum of 10, opposite winds give 1.
		float wind6 = Mathf.Sqrt((wind1 - wind4) * (wind1 - wind4) + (wind2 - wind5) * (wind2 - wind5));
		float wind7 = wind6*_windForce/(2*WEATHER_WIND_SPEED_MAX);
		
		return wind7;
	}
}
