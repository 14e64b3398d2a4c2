/*
 * Static helpers that carry a point from one camera to another through screen space, and turn
 * normalized 0–1 screen coordinates into pixel offsets from the screen centre, so 0.5 maps to 0.
 */
using UnityEngine;

public class CameraTools {

	public static Vector3 WorldToScreenToWorld(Vector3 position, Camera sourceCam, Camera destCam)
	{
		Vector3 screenPos = sourceCam.WorldToScreenPoint(position);
		return (destCam.ScreenToWorldPoint(screenPos));
	}

	public static Vector2 GetWorldPosition(Vector2 screenPosition)
	{
		return new Vector2 (screenPosition.x * Screen.width - Screen.width * 0.5f,screenPosition.y * Screen.height - Screen.height * 0.5f );
	}
}
