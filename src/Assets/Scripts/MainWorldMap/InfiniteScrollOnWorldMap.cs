/*
 * Wraps the world map camera horizontally. Each LateUpdate, unless the region map is shown, it
 * copies its zoom to two child cameras, then jumps to a child's world position once x passes
 * ±5000.
 */
using UnityEngine;

public class InfiniteScrollOnWorldMap : MonoBehaviour
{
    protected float m_HalfWorldMapWidth;

    protected Camera m_LeftCamera;
    protected Camera m_RightCamera;
	
	// Use this for initialization
	void Start()
    {
        // Precalculated do not touch it
        m_HalfWorldMapWidth = 5000;

        m_LeftCamera = transform.Find("Left Camera").GetComponent<Camera>();
        m_RightCamera = transform.Find("Right Camera").GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void LateUpdate()
	{
        if (UICameraAnimator.Instance.InRegionMap)
            return;
        
        TransferMainSettingsToSecondaries();

        // Infinite scroll
        if (transform.position.x > m_HalfWorldMapWidth)
        {
            // Past the right limit, the child Left Camera's world position, read before the move,
            // becomes this camera's position. The case below mirrors it with Right Camera.
            transform.position = m_LeftCamera.transform.position;
        }
        else if (transform.position.x < -m_HalfWorldMapWidth)
        {
            transform.position = m_RightCamera.transform.position;
        }
	}

    void TransferMainSettingsToSecondaries()
    {
        m_LeftCamera.orthographicSize = GetComponent<Camera>().orthographicSize;
        m_RightCamera.orthographicSize = GetComponent<Camera>().orthographicSize;
    }
}
