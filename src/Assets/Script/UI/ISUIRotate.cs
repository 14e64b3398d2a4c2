/*
 * Spins the object clockwise around Z at m_RotationSpeed degrees per second, independent of frame
 * rate.
 */
using UnityEngine;

public class ISUIRotate : MonoBehaviour {

	public float m_RotationSpeed = 500;

	public void Update()
	{
		transform.Rotate( 0, 0, -m_RotationSpeed * Time.deltaTime );
	}
}
