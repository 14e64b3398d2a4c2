using UnityEngine;

//! Moves and zooms the world map camera (the main camera, orthographic): drag, scroll wheel, pinch, double tap, and the travel to a region.
public class UICameraAnimator : Singleton<UICameraAnimator>
{
	public float m_SizeZoomIn = 600.0f;
	public float m_SizeZoomOut = 1024.0f;
	public float m_DoubleTapSpeed = 2000.0f;		//!< size units per second
	public float m_TravelTime = 1.0f;

	public bool InRegionMap = false;

	protected bool __doubleTapResizing = false;
	protected float __doubleTapSize;

	void Update()
	{
		if (__doubleTapResizing)
		{
			float size = Mathf.MoveTowards(Camera.main.orthographicSize, __doubleTapSize, m_DoubleTapSpeed * Time.deltaTime);
			setSize(size);
			__doubleTapResizing = size != __doubleTapSize;
		}
	}

	public void GoToRegion(Vector3 _center)
	{
		GameObject cam = Camera.main.gameObject;
		LeanTween.cancel(cam);
		LeanTween.move(cam, new Vector3(_center.x, _center.y, cam.transform.position.z), m_TravelTime).setEase(LeanTweenType.easeInOutQuad);
	}

	//! Moves by _delta, the view kept inside the map's height (the map wraps around sideways); returns the move done.
	public Vector2 TranslateMainCamera(Vector2 _delta, Bounds _bounds)
	{
		Camera cam = Camera.main;
		Vector3 pos = cam.transform.position;
		float y = Mathf.Clamp(pos.y + _delta.y, _bounds.min.y + cam.orthographicSize, _bounds.max.y - cam.orthographicSize);
		Vector2 done = new Vector2(_delta.x, y - pos.y);
		cam.transform.position = new Vector3(pos.x + done.x, y, pos.z);
		return done;
	}

	//! A positive delta zooms in.
	public void ResizeCameraScrollWheel(float _delta)
	{
		setSize(Camera.main.orthographicSize - _delta);
	}

	//! Pinch: fingers moving apart (positive delta) zoom in.
	public void ResizeCameraTouch(float _delta)
	{
		setSize(Camera.main.orthographicSize - _delta);
	}

	//! Zooms all the way in, or out when more in than half.
	public void DoubleTapResize()
	{
		float middle = (m_SizeZoomIn + m_SizeZoomOut) / 2;
		__doubleTapSize = Camera.main.orthographicSize > middle ? m_SizeZoomIn : m_SizeZoomOut;
		__doubleTapResizing = true;
	}

	public void CancelDoubleTapResize()
	{
		__doubleTapResizing = false;
	}

	protected void setSize(float _size)
	{
		Camera.main.orthographicSize = Mathf.Clamp(_size, m_SizeZoomIn, m_SizeZoomOut);
	}
}
