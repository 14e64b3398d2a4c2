/*
 * Pans and zooms an orthographic camera over a square map through mouse drag, one-finger drag,
 * two-finger pinch and a glide after release. Update acts only while the UI controller reports the
 * region map. __status records whether the camera is idle, being dragged or gliding on a
 * LeanTween. cancelTween stops a running glide whenever new input starts. Every zoom change
 * recomputes the pixel-to-world ratio and the movement bounds, then clamps the position. This
 * keeps the view inside a 4096-unit square centred on the origin.
 */
using System;
using UnityEngine;

/*
 * Manage the camera to move and zoom onto the 'Region Map'
 */
public class YRRegionMapCamera : MonoBehaviour {
    #region STATUS //////////////////////////////////////////////
    protected const int STATUS_NONE                     = 0;
    protected const int STATUS_DRAG                     = 1;
    protected const int STATUS_TWEEN_TO_TARGET          = 2;
    #endregion END - STATUS //////////////////////////////////////

    public Camera m_Camera;

    protected int __status;
    protected Vector3 __firstPosition;
    protected Vector3 __lastPosition;
    protected float __oldT;
    protected float __cameraRatio;
    protected float __boundX;
    protected float __boundY;
    protected float __zoomDefault = 900.0f;
    /// <summary>
    /// Values are orthographicSize, so __zoomMin (1024) is the widest view and __zoomMax (600) the
    /// closest; Clamp uses __zoomMax as its lower limit.
    /// </summary>
    protected float __zoomMin = 1024.0f;
    protected float __zoomMax = 600.0f;

    #region Life management /////////////////////////////////////

	void Awake () {
        init();
    }

    protected void init()
    {
        setZoom(__zoomDefault);
    }

    public void resetMovement()
    {
        cancelTween();
        __status = STATUS_NONE;
    }
    #endregion END - Life management /////////////////////////////
    
    #region Update //////////////////////////////////////////////
    void Update () {
        YRUIController uiCtrl = Singleton<YRUIController>.Instance;
        if (!uiCtrl.InRegionMap())
            return;

        // Double touch check or Zoom Check
        if (Input.touchCount > 1)
        {
            if (Input.touchCount == 2)
            {
                Touch t1 = Input.GetTouch(0);
                // Pinch runs only once neither touch has just begun, so both deltaPosition values
                // describe movement since the last frame.
                if (t1.phase != TouchPhase.Began)
                {
                    Touch t2 = Input.GetTouch(1);
                    if (t2.phase != TouchPhase.Began)
                    {
                        
                        Vector2 diff = Input.GetTouch(0).position - Input.GetTouch(1).position;
                        // The previous distance is rebuilt by subtracting each touch's
                        // deltaPosition; e.g. a distance going from 200 to 210 gives +10, which
                        // OnScroll turns into +100 on orthographicSize.
                        Vector2 diffPrev = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - ((Input.GetTouch(1).position) - Input.GetTouch(1).deltaPosition);

                        float zoomDiff = diff.magnitude - diffPrev.magnitude;
                        OnScroll(zoomDiff);
                    }
                }
            }
        }
        // Dragging
        else if (Input.GetMouseButton(0) || Input.touchCount == 1)
        {
            // No Move -> Drag
            switch (__status)
            {
                // First frame of a press: stops any glide and records the start time and position
                // used for the release glide.
                case STATUS_NONE:
                case STATUS_TWEEN_TO_TARGET:
                    cancelTween();
                    __status = STATUS_DRAG;
                    __oldT = Time.time;
                    __firstPosition = Input.mousePosition;
                    __lastPosition = Input.mousePosition;
                    break;

                case STATUS_DRAG:
                    Vector3 newPosititon = Input.mousePosition;
                    // Last minus new moves the camera opposite to the pointer, so the map appears
                    // to follow it.
                    Vector3 delta = ((__lastPosition - newPosititon));
                    MoveCamera(delta);
                    __lastPosition = newPosititon;
                    break;
            }
        }
        // Drop
        else if (!Input.GetMouseButton(0) && Input.touchCount == 0)
        {
            // Only a drag reacts to release; during a glide status is STATUS_TWEEN_TO_TARGET, so
            // later idle frames do nothing.
            switch (__status)
            {
                case STATUS_DRAG:
                    Vector3 newPosititon = Input.mousePosition;
                    Vector3 delta = ((__lastPosition - newPosititon));
                    MoveCamera(delta);

                    float t = Time.time - __oldT;

                    // go continue for 2 sec
                    float dt = 2;

                    // Velocity is the whole drag's screen displacement over its duration, added to
                    // the world position without __cameraRatio; e.g. 300 px in 0.5 s gives 600 per
                    // second, a target 1200 units away before clamping.
                    Vector3 aest = ((__firstPosition - Input.mousePosition) / t);
                    Vector3 target = m_Camera.transform.position + aest * dt;
                    moveToPoint(target, dt, LeanTweenType.easeOutQuad);
                    break;
            }
        }
    }

    public void moveToPointNoTween(Vector3 _target)
    {
        Vector3 pos = m_Camera.transform.position;
        // Only x and y are clamped; z is kept.
        pos.x = Mathf.Clamp(_target.x, -__boundX, __boundX);
        pos.y = Mathf.Clamp(_target.y, -__boundY, __boundY);
        m_Camera.transform.position = pos;
    }

    public void moveToPoint(Vector3 _target, float _duration = 1.0f, LeanTweenType _leanType = LeanTweenType.easeInOutQuad)
    {
        Vector2 target = new Vector2();

        target.x = Mathf.Clamp(_target.x, -__boundX, __boundX);
        target.y = Mathf.Clamp(_target.y, -__boundY, __boundY);


        LeanTween.move(m_Camera.gameObject, target, _duration).setEase(_leanType);
        __status = STATUS_TWEEN_TO_TARGET;
    }

    protected void MoveCamera(Vector3 _deltaScreen)
    {
        // __cameraRatio converts screen pixels to world units at the current zoom.
        Vector3 deltaMoving = _deltaScreen * __cameraRatio;
        Vector3 target = m_Camera.transform.position + deltaMoving;

        target.x = Mathf.Clamp(target.x, -__boundX, __boundX);
        target.y = Mathf.Clamp(target.y, -__boundY, __boundY);

        m_Camera.transform.position = target;
    }

    public void DelegateDrag(Vector2 delta)
    {
    }

    void OnDoubleClick()
    {
        float currentZoom = getZoom();
        if (currentZoom == __zoomMax)
        {
            setZoom(__zoomMin);
        }
        else if (currentZoom == __zoomMin)
        {
            setZoom(__zoomMax);
        }
        else
        {
            // With the default limits the midpoint is 600 + 424 / 2 = 812; above it zooms fully
            // out to 1024, otherwise fully in to 600.
            float middle = __zoomMax + (__zoomMin - __zoomMax) / 2;
            if (getZoom() > middle)
            {
                setZoom(__zoomMin);
            }
            else
            {
                setZoom(__zoomMax);
            }
        }
    }

    void OnScroll(float _delta)
    {
        // Each unit of finger-distance change moves orthographicSize by 10.
        float newZoom = getZoom() + _delta*10;
        setZoom(newZoom);
    }

    protected float getZoom()
    {
        if (m_Camera != null)
            return m_Camera.orthographicSize;
        return 0;
    }

    protected void setZoom(float _newZoom)
    {
        if (m_Camera != null)
        {
            // Any zoom stops a running glide.
            cancelTween();
            m_Camera.orthographicSize = Mathf.Clamp(_newZoom, __zoomMax, __zoomMin);
            initCameraTransformation();
            // A zero move re-clamps the current position into the bounds just recomputed for the
            // new size.
            MoveCamera(Vector3.zero);
        }
    }

    protected void initCameraTransformation()
    {
        if (m_Camera != null)
        {
            // orthographicSize is half the view height in world units, so e.g. size 900 on a
            // 1800-pixel-high screen gives 1 unit per pixel.
            __cameraRatio = (2 * m_Camera.orthographicSize) / Screen.height;
            float viewEdgeX = Screen.width * m_Camera.orthographicSize / Screen.height;
            // The bounds keep the view edges inside ±2048; e.g. size 900 at 1920x1080 gives
            // viewEdgeX 1600, boundX (4096 − 3200) / 2 = 448 and boundY (4096 − 1800) / 2 = 1148.
            __boundX = (4096 - viewEdgeX * 2) / 2;
            __boundY = (4096 - m_Camera.orthographicSize * 2) / 2;
        }
    }
    
    protected void cancelTween()
    {
        if (__status == STATUS_TWEEN_TO_TARGET)
        {
            LeanTween.cancel(m_Camera.gameObject);
        }
        // Status ends at STATUS_NONE even when called during a drag, so the next pressed frame
        // starts a fresh drag.
        __status = STATUS_NONE;
    }

    #endregion END - Update //////////////////////////////////////
}
