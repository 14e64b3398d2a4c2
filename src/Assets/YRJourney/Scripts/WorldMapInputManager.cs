/*
 * Turns mouse or single-touch drags, scroll input and double taps into world-map camera moves
 * through UICameraAnimator. A drag casts a ray from the pointer onto the YRUI layer to anchor an
 * origin point. Each later drag stores the world-space offset from that origin to the pointer's
 * current hit as the pending drag. Update applies the pending drag to the camera every frame,
 * scaling it by an attenuation factor. On release, a cached recent drag becomes inertia that
 * decays until it is negligible. A press stops any inertia and camera tween, and the Delegate
 * methods let other components forward input to the same handlers.
 */
using UnityEngine;

public class WorldMapInputManager : MonoBehaviour {

	public static WorldMapInputManager Instance;
	public float m_WorldMapSpanSpeed = 1f;
	public float m_ScrollSpeed = 15.0f;
	public float m_MaxAbsScrollValue = 3.0f;
	public float m_InertiaMinimumDistance;
	public float m_InertiaFreeAttenuation = 0.9f;
	public float m_InertiaConstraintAttenuation = 1f; //Set to 1 for constant inertia.
	/// <summary>
	/// Pending camera offset consumed by Update; after a release it carries the inertia.
	/// </summary>
	private Vector2 m_RemainingDrag = new Vector2(0, 0);
	private Vector2 m_LastDragSuccess = new Vector2(0, 0);
	private Vector2 m_BackupDrag;
	public float m_MaxSpeed = 5;
	public float m_DragNegligibleMagnitude = 5;
	/// <summary>
	/// True while no origin point is anchored; it is set false only when the anchoring raycast
	/// hits.
	/// </summary>
	private bool firstTouchOnDrag = true;
	protected Bounds m_WorldMapBounds;
	public int MaxConsecutiveSmallDrags = 5;
	private Ray beamOrigin;
	private Ray beamDestination;
	private RaycastHit hitOrigin;
	private RaycastHit hitDestination;
	private Vector2 m_OriginToViewPort;
	private Vector3 m_MovementOrigin;
	private Vector3 m_MovementDestination;
	private Vector3 m_PreviousDestination;
	private int m_WorldMapLayerMask;
	
	//inertia caching
	private Vector2 CacheDrag;
	/// <summary>
	/// CacheDrag is refreshed only when a drag event arrives before m_NextDragCacheTime. With 0.3,
	/// events at 0.0 s and 0.1 s update it, but the first event after a pause longer than 0.3 s
	/// does not.
	/// </summary>
	public float m_DragCachingFrequency = 0.3f; //the higher it is, the more the inertia when releasing is "unprecised"
	float m_NextDragCacheTime = 0;
	
	
	void Awake() {
		Instance = this;
		m_WorldMapLayerMask = LayerMask.GetMask( "YRUI" );
	}

	void Start() {
		m_WorldMapBounds = GetComponent<Collider>().bounds;
	}
	
	void Update() {
		// Release path: with no button and not exactly one touch, an anchored drag turns its
		// cached value into inertia and clears the origin.
		if(!Input.GetMouseButton(0) && Input.touchCount != 1) {
			if (!firstTouchOnDrag)
			{
				firstTouchOnDrag = true;
				m_RemainingDrag = CacheDrag;
				m_MovementOrigin = Vector3.zero;
			}
		}
	
	    if (IsActive() && m_RemainingDrag != Vector2.zero)
	    {
	        // With 0.9 attenuation and m_DragNegligibleMagnitude 5, a drag of length 10 becomes 9,
	        // 8.1 and so on, and is zeroed on the seventh frame at about 4.78.
	        m_RemainingDrag = m_RemainingDrag * GetInertiaAttenuation();
	        // Negated, so the camera moves against the drag direction.
	        m_LastDragSuccess = UICameraAnimator.Instance.TranslateMainCamera(-m_RemainingDrag, m_WorldMapBounds);
	        if (m_RemainingDrag.sqrMagnitude < m_DragNegligibleMagnitude * m_DragNegligibleMagnitude){
	            m_RemainingDrag = Vector2.zero;
	        }
	        // When the returned y is 0, vertical inertia is dropped and only the x part keeps
	        // decaying.
	        if (m_LastDragSuccess.y == 0){
	            m_RemainingDrag.y = 0;
	        }
	    }
	}
	
	float GetInertiaAttenuation()
	{
	    // The free factor applies after release or before anchoring; while held, the constraint
	    // factor applies, and 1 means no decay.
	    if((Input.touchCount == 0 && !Input.GetMouseButton(0)) || firstTouchOnDrag)
	        return m_InertiaFreeAttenuation;
	    return m_InertiaConstraintAttenuation;
	}
	
	void OnScroll(float delta) {
		if (IsActive()) {
			UICameraAnimator.Instance.ResizeCameraScrollWheel( delta * m_ScrollSpeed );
		}
	}

	public void DelegateScroll(float delta)
	{
		OnScroll(delta);
	}
	
	void OnDrag(Vector2 delta) {
		if ( Input.touchCount > 1 ) {
			return;
		}
	    if(Input.GetMouseButton(0) || Input.touchCount == 1)
	    {
	    	// If the raycast misses, firstTouchOnDrag stays true, so the next drag event tries to
	    	// anchor again.
	    	if (firstTouchOnDrag || m_MovementOrigin == Vector3.zero) {
	    		LeanTween.cancel(Camera.main.gameObject);
	    		StopInertia();
	    		
	    		beamOrigin = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				if (Physics.Raycast(beamOrigin, out hitOrigin, 10000, m_WorldMapLayerMask)) {
					m_MovementOrigin = hitOrigin.point;
					firstTouchOnDrag = false;
				}
			}
			else {
				m_OriginToViewPort = Camera.main.WorldToViewportPoint(m_MovementOrigin);
				// Once the anchored point leaves the viewport, the next drag event re-anchors at
				// the pointer.
				if (m_OriginToViewPort.x < 0 || m_OriginToViewPort.x > 1 || m_OriginToViewPort.y < 0 || m_OriginToViewPort.y > 1) {
					firstTouchOnDrag = true;
					
				}
				else {
					beamDestination = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
					if (Physics.Raycast(beamDestination, out hitDestination, 10000, m_WorldMapLayerMask)) {
						m_MovementDestination = hitDestination.point;
							// Measured from the fixed anchor, not from the previous event.
							m_RemainingDrag = m_MovementDestination - m_MovementOrigin;
					}
				}
			}
		} else {
			// This runs the same release handling as Update for a drag event that arrives with no
			// button held.
			if (!firstTouchOnDrag)
			{
				firstTouchOnDrag = true;
				m_RemainingDrag = CacheDrag;
				m_MovementOrigin = Vector3.zero;
			}
		}
		
		
		
		if(Input.GetMouseButton(0) || Input.touchCount == 1) {
			if (Time.fixedTime < m_NextDragCacheTime)
				CacheDrag = m_RemainingDrag;
		}
		
		
		// Reset on every event, so the cache window always counts from the latest drag.
		m_NextDragCacheTime = Time.fixedTime + m_DragCachingFrequency;
	}
	
	void OnDoubleClick() {
		UICameraAnimator.Instance.DoubleTapResize();
	}

	public void DelegateDrag(Vector2 delta) 
	{
		OnDrag(delta);
	}
	
	public void DelegateDoubleClick()
	{
		OnDoubleClick();
	}
	
	/// <summary>
	/// Only scrolling and the inertia in Update check this; OnDrag does not.
	/// </summary>
	public bool IsActive()
	{
		if(Singleton<UIController>.Instance.OnWorldMap)
			return true;
		return false;
	}
	
	/// <summary>
	/// A release does nothing here; Update and OnDrag detect it by polling input.
	/// </summary>
	void OnPress(bool isDown)
	{
	    if(isDown)
	    {
	        LeanTween.cancel(Camera.main.gameObject);
	        UICameraAnimator.Instance.CancelDoubleTapResize();
	        StopInertia();
	    }
	    else
	    {
	    }
	}
	
	public void StopInertia()
	{
		m_RemainingDrag = Vector2.zero;
	}
}
