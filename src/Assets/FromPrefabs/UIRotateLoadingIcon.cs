/*
 * Rotates the object by minus m_RotationSpeed degrees about Z every frame, so its speed depends on
 * the frame rate.
 */
using UnityEngine;

public class UIRotateLoadingIcon : MonoBehaviour 
{

    public float m_RotationSpeed = 10.0f;
    
    
    void Update()
    {

        transform.Rotate(0, 0, - m_RotationSpeed);

    }


}
