/*
 * Shows a shop item as a magazine or a movie model and spins it around the vertical axis. While a
 * mouse press or a single touch is inside m_box, horizontal drag sets the spin speed; after
 * release the speed decays to zero at m_AttenuationSpeed per second. Both models are rotated each
 * frame, and showMagazine or showMovie picks which one is active and sets its texture.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRMediaView
/* > rotating media with drag control
/******************************************************************/
public class YRMediaView : MonoBehaviour 
{	
	/***** PUBLIC PROPERTIES ******/
	public GameObject m_magazine;
	public MeshRenderer m_magazineMesh;
	public GameObject m_movie;
	public MeshRenderer m_movieMesh;
    public RectTransform m_box;
    public Camera m_camera;
	public GameObject m_light;
	public float m_DeltaMax = 10.0f;
	public float m_RotationSpeedMax = 10.0f;
	public float m_AttenuationSpeed = 10.0f;
	public bool m_activateLight = true;
	
	/// <summary>
	/// Rotation in degrees per frame; the starting 0.5 decays away in the first frames, like a
	/// released spin.
	/// </summary>
	protected float __rotationSpeed = 0.5f;
    protected bool __dragging;
    protected float __previousX;

    /***** PUBLIC FUNCTIONS ******/
	public void Awake()
    { 
		if( m_light != null )
		{ m_light.SetActive( m_activateLight ); }

        if( m_camera == null )
        { m_camera = YRUIController.Instance.m_camera; }
    }
	
	public void Update ()
    {
        bool _active = false;
        Vector2 _position = Vector2.zero;
        // The mouse button takes priority over touch, and a touch only counts when exactly one
        // finger is down.
        if(Input.GetMouseButton(0) || ( Input.touches.Length == 1 ))
        {
            if(Input.GetMouseButton(0))
            {
                _position.x = Input.mousePosition.x;
                _position.y = Input.mousePosition.y;
            }
            else
            {
                _position = Input.GetTouch(0).position;
            }
            if( m_camera != null )
            {
                _active = RectTransformUtility.RectangleContainsScreenPoint( m_box, _position, m_camera );
            }
        }
        if( _active )
        {

            if( !__dragging )
            { 
                __dragging = true;
                __previousX = _position.x;
            }
            else
            {
                float _lastX = __previousX;
                __previousX = _position.x;

                // Previous x minus current x, so dragging left spins one way and dragging right
                // the other. Example with defaults: x moving from 120 to 115 gives 5, so the speed
                // is (5/10)*10 = 5; moves over 10 pixels are clamped.
                float _delta = _lastX - __previousX;
                _delta = Mathf.Clamp( _delta, -m_DeltaMax, m_DeltaMax );
                __rotationSpeed = ( _delta / m_DeltaMax ) * m_RotationSpeedMax;
            }
        }
        else if( __dragging )
        {
            // The release frame only ends the drag; the last speed keeps going and starts decaying
            // on the next frame.
            __dragging = false;
            __previousX = 0;
        }
        else if( __rotationSpeed != 0 )
        {
            float _delta = Time.deltaTime * m_AttenuationSpeed;

            // Speed moves toward zero without overshooting; with defaults, a speed of 5 stops
            // after 0.5 s.
            if( __rotationSpeed > 0 )
            {
                __rotationSpeed -= _delta;
                if( __rotationSpeed < 0 )
                { __rotationSpeed = 0; }
            }
            else
            {
                __rotationSpeed += _delta;
                if( __rotationSpeed > 0 )
                { __rotationSpeed = 0; }
            }
        }
		// finally rotate object
		m_magazine.transform.Rotate( 0, __rotationSpeed, 0 );
		m_movie.transform.Rotate( 0, __rotationSpeed, 0 );
	}
	
	/* show as magazine */
	public void showMagazine( string _code )
	{		
		m_magazine.SetActive( true );
		m_movie.SetActive(false);
		m_magazineMesh.material.mainTexture = YRMaterialFactory.Instance.getTexture( "Shop/03_magazines", _code );
	}
	
	/* show as movie */
	public void showMovie( string _code )
	{
		m_magazine.SetActive( false );
		m_movie.SetActive( true );
		m_movieMesh.material.mainTexture = YRMaterialFactory.Instance.getTexture( "Shop/04_movies", _code );
	}
	
	public void showLight( bool _show )
	{
		m_activateLight = _show;
		if( m_light != null )
		{ m_light.SetActive( m_activateLight ); }
	}
}
