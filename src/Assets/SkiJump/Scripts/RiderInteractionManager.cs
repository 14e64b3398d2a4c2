/*
 * Spins a rider mesh around its vertical axis from horizontal drags, and moves the main camera's
 * height and depth from vertical drags, two-finger pinches and scroll. Awake publishes the
 * component through the static Instance and caches the camera transform. Each frame, Update clamps
 * and applies the rotation speed, then decays it, and turns pinch movement into TargetZ.
 * LateUpdate then clamps TargetZ and TargetY and eases the camera toward them. Other objects feed
 * drags in through DelegateDrag.
 */
using UnityEngine;

public class RiderInteractionManager : MonoBehaviour
{		
	public static RiderInteractionManager Instance;

	public Transform m_RiderMesh;
	public float m_MaxRotationSpeed;
	/// <summary>
	/// Degrees per frame around Y. A drag sets it, it is clamped to plus or minus
	/// m_MaxRotationSpeed before use, and it decays every frame.
	/// </summary>
	private float m_RotationSpeed;
	private Transform m_MainCameraTransform;
	public Collider2D m_Bounds;

	protected float touchDelta = 0;
	protected Vector2 curDist = Vector2.zero;
	protected Vector2 prevDist = Vector2.zero;
	
	public float m_InertiaFreeAttenuation = 0.95f;
	public float m_InertiaConstraintAttenuation = 0.5f;
	
	/// <summary>
	/// Camera z as last sampled in Start or during a pinch; ClampCameraY reads it to size the
	/// allowed height band.
	/// </summary>
	private float camZ = 0;
	private float CameraZmin = -10;
	private float CameraZmax =-9.45f;
	
	private float CameraYdefault = 1f;
	private float CameraYmin = 0.8f;
	private float CameraYmax = 1.2f;

	public float TargetZ ;
	public float TargetY ;
	
	public float zoomSpeed = 1;
	public float speed = 0.01f;

	private void Awake()
	{
		Instance = this;
		m_MainCameraTransform = Camera.main.transform;
	}

	private void Start()
	{
		if (m_RiderMesh == null)
		{
			Debug.LogError("[RiderInteractionManager] Rider Mesh has not been set. Please check the inspector.");
		}

		TargetZ = m_MainCameraTransform.position.z;
		TargetY = m_MainCameraTransform.position.y;
		camZ = m_MainCameraTransform.position.z;
	}
	
	private void Update() // We move the rider here, so that it moves on the framerate and its behaviour depends less to the delta time
	{

		if (m_RotationSpeed < -m_MaxRotationSpeed)
		{
			m_RotationSpeed = -m_MaxRotationSpeed;
		}
		if (m_RotationSpeed > m_MaxRotationSpeed)
		{
			m_RotationSpeed = m_MaxRotationSpeed;
		}
		m_RiderMesh.Rotate(0, m_RotationSpeed, 0);
		
		// At a speed of 10 with free attenuation 0.95, the next frame rotates 9.5, then 9.025, and
		// so on.
		m_RotationSpeed *= GetInertiaAttenuation();


		if(Input.touchCount == 2)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				if(Input.GetTouch(1).phase == TouchPhase.Moved)
				{
					curDist = Input.GetTouch(0).position - Input.GetTouch(1).position; //current distance between finger touches
					// Rebuilds each finger's previous position by subtracting its deltaPosition,
					// so both distances describe the same pair of touches.
					prevDist = Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition); //difference in previous locations using delta positions
					touchDelta = curDist.magnitude - prevDist.magnitude;
					// Spreading the fingers from 200 to 250 pixels apart gives +0.5, which pushes
					// TargetZ toward CameraZmax.
					touchDelta /= 100f;
					camZ = m_MainCameraTransform.position.z;
					Debug.Log("camz : " + camZ + " delta : " + touchDelta );
						TargetZ += touchDelta;
						
						Debug.Log ("Touch Delta : " + touchDelta.ToString());
				}
			}
		}
	}

	private void LateUpdate()
	{
		TargetZ = Mathf.Clamp(TargetZ, CameraZmin, CameraZmax);

		TargetY = ClampCameraY(TargetY);
		// Lerp by deltaTime times zoomSpeed moves a fraction of the remaining gap each frame, so
		// the camera eases in rather than arriving exactly.
		m_MainCameraTransform.position = new Vector3(m_MainCameraTransform.position.x, Mathf.Lerp(m_MainCameraTransform.position.y, TargetY,Time.deltaTime * zoomSpeed) , Mathf.Lerp( m_MainCameraTransform.position.z,TargetZ,Time.deltaTime * zoomSpeed));
	}

	private float ClampCameraY (float y) {
		
		float YmaxMinDisplacement = CameraYmax - CameraYmin;
		float dzomProgress;
		// Guards the division below against a zero denominator when camZ sits at CameraZmax.
		if(camZ == CameraZmax)
		{
			dzomProgress = 1;
		}
		else
		{
			dzomProgress = Mathf.Abs(CameraZmin - camZ) / Mathf.Abs(CameraZmax - camZ);
		}
		
		
		// Lerp clamps progress to 1, so at camZ -9.8 (progress 0.2/0.35 ≈ 0.57) the band is about
		// 0.886 to 1.114. At camZ CameraZmin it collapses to CameraYdefault.
		float displacement = Mathf.Lerp(0,YmaxMinDisplacement,dzomProgress);
		
		float cameraYmaxDynamic = CameraYdefault + (displacement * 0.5f);
		float cameraYminDynamic = CameraYdefault - (displacement * 0.5f);
		return Mathf.Clamp(y, cameraYminDynamic, cameraYmaxDynamic);
	}

	private void OnDrag(Vector2 delta)
	{
		if(Input.touchCount < 2)  {
		// The dominant drag axis decides between rotating the rider and shifting the camera
		// height; during a pinch drags are ignored.
		if (Mathf.Abs(delta.x) > Mathf.Abs (delta.y)) {
						m_RotationSpeed = -delta.x;
				} else {
			TargetY -= delta.y / 1000 ;
				}
		}
	}

	private void OnScroll(float delta)
	{
		TargetZ += delta ;
	}

	public void DelegateDrag(Vector2 delta)
	{
		OnDrag(delta);
	}

	private float GetInertiaAttenuation()
	{
		// The gentler free factor applies only when nothing is touching the screen and the left
		// mouse button is up.
		if (Input.touchCount == 0 && !Input.GetMouseButton(0))
		{
			return m_InertiaFreeAttenuation;
		}
		else
		{
			return m_InertiaConstraintAttenuation;
		}
	}
}
