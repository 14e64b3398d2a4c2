/*
 * Holds one point's position, height, hollow and lip thickness plus three spread values, and each
 * randomize method draws a random offset between minus and plus its spread.
 */
using UnityEngine;

public class YRKeyPoint {
	
	public static float RANDOM_X = 6f;
	public static float RANDOM_Y = 6f;
	public static float RANDOM_HOLLOW = 1f;
	
	public float x;
	public float y;	
	public float height;
	public float hollow;
	public float lipThickness;
	public float randomX;
	public float randomY;
	public float randomHollow;
	
	public YRKeyPoint(float _random = 0f, float _x = 0f, float _y = 0f, float _height = 0f, float _hollow = 0f, float _lipThickness = 0f) {
		x = _x;
		y = _y;
		height = _height;
		hollow = _hollow;
		lipThickness = _lipThickness;
		
		// Maps _random to a spread factor: _random 5 gives 1, so randomX is 6, randomY is 6 and
		// randomHollow is 1; the default 0 gives -0.25.
		float random = (_random - 1f) / 4f;
		
		randomX = RANDOM_X * random;
		randomY = RANDOM_Y * random;
		randomHollow = RANDOM_HOLLOW * random;
	} 
	
	/// <summary>
	/// Copies the stored spreads without recomputing them, so a later change to the static RANDOM_
	/// values does not reach the copy.
	/// </summary>
	public YRKeyPoint(YRKeyPoint _keyPoint) {
		x = _keyPoint.x;
		y = _keyPoint.y;	
		height = _keyPoint.height;
		hollow = _keyPoint.hollow;
		lipThickness = _keyPoint.lipThickness;
		randomX = _keyPoint.randomX;
		randomY = _keyPoint.randomY;
		randomHollow = _keyPoint.randomHollow;
	} 
	
	public float randomizeX() {
		return Random.Range(-randomX, randomX);
	}
	
	public float randomizeY() {
		return Random.Range(-randomY, randomY);
	}
	
	public float randomizeHollow() {
		return Random.Range(-randomHollow, randomHollow);	
	} 
}
