/*
 * Spins the object about its local Y axis by m_RotationSpeed degrees each physics step.
 */
using UnityEngine;

public class RotateWaterAnimationCylinder : MonoBehaviour
{
    public float m_RotationSpeed = 1;

	void Start()
	{
        
	}

	void FixedUpdate()
	{
        transform.Rotate(0.0f, m_RotationSpeed, 0.0f);
	}
}
