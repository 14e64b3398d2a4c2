/*
 * Turns a two-finger pinch into camera zoom calls, but only while the main camera's height lies
 * strictly inside the vertical bounds of this object's BoxCollider. Start caches the collider and
 * camera and works out a DPI scale. Update measures each frame's change in finger distance and
 * passes it, scaled, to UICameraAnimator.
 */
using UnityEngine;

public class SpecialInputManager : MonoBehaviour {

    protected float touchDelta = 0;
    protected Vector2 curDist;
    protected Vector2 prevDist;

    private BoxCollider m_WorldMapBounds;
    private Transform m_MainCamera;

    private float m_DPIFactor;

	// Use this for initialization
	void Start () {
        m_WorldMapBounds = this.transform.GetComponent<BoxCollider>();
        m_MainCamera = Camera.main.transform;

        if (Screen.dpi != 0)
        {
            // The scale is relative to 132 dpi: a 264 dpi screen gives 2, and an unknown dpi of 0
            // also falls back to 2.
            m_DPIFactor = Screen.dpi / 132;
        }else
        {
            m_DPIFactor = 2;
        }

        
	}

    void Update()
    {
        if (Input.touchCount == 2)
        {

                //Both fingers must be moving
                if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    if (Input.GetTouch(1).phase == TouchPhase.Moved)
                    {
                        if (m_MainCamera.position.y > m_WorldMapBounds.bounds.min.y)
                        {
                            if (m_MainCamera.position.y < m_WorldMapBounds.bounds.max.y)
                            {
                    
                                curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
                                // Previous positions are rebuilt by subtracting each touch's
                                // deltaPosition. Example: fingers 300 px apart now and 280 before
                                // give a delta of 20, positive when spreading and negative when
                                // pinching.
                                prevDist = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);

                                touchDelta = curDist.magnitude - prevDist.magnitude;

                                UICameraAnimator.Instance.ResizeCameraTouch(touchDelta * m_DPIFactor);

                                Debug.Log("Touch Delta : " + touchDelta.ToString());
                            }
                        }
                    }
                }
        }
    }
}
