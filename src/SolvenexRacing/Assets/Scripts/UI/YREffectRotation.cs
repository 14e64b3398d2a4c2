/*
 * Swings the object back and forth about its z axis between -m_rotation and +m_rotation degrees,
 * covering m_rotation degrees every m_time seconds. It snaps back to 0 when enabled or disabled.
 */
using UnityEngine;

public class YREffectRotation: MonoBehaviour
{
	// PUBLIC MEMBERS

	public float m_rotation = 5f;
	public float m_time = 1f;

	// PROTECTED MEMBERS

	protected float __currentAngle;
	protected int __direction = 1; // Clockwise
	protected Vector3 __rotation = Vector3.zero;

	// BUILT-IN

	public YREffectRotation()
	{
		
	}

	public void Update()
	{
		// Speed is m_rotation / m_time degrees per second; with 5 and 1, going from 0 to 5 takes 1
		// second and a full swing cycle takes 4 seconds.
		float angle = Time.deltaTime * m_rotation / m_time;
		__currentAngle += angle * __direction;

        if(__currentAngle >= m_rotation) {
			// Overshoot is reflected back: reaching 5.2 with a limit of 5 gives 4.8 and reverses
			// the direction.
			__currentAngle = m_rotation - (__currentAngle - m_rotation);
			__direction = __direction == 1 ? -1 : 1;

		} else if(__currentAngle <= -m_rotation) {
			__currentAngle = -m_rotation + (-__currentAngle - m_rotation);
			__direction = __direction == 1 ? -1 : 1;
		}

		__rotation.z = __currentAngle;
        transform.localEulerAngles = __rotation;
	}

	public void OnEnable()
	{
		__currentAngle = 0f;
		__rotation.z = __currentAngle;
        transform.localEulerAngles = __rotation;
	}

	public void OnDisable()
	{
		__currentAngle = 0f;
		__rotation.z = __currentAngle;
        transform.localEulerAngles = __rotation;
	}
}
