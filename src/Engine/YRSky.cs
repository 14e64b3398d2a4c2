/*
 * Drives a sky object's material, position and yaw around the Y axis. Most setters only raise a
 * pending flag, and Update applies the pending position or orientation on the next frame and
 * clears the flag. InitSky restores the position captured in Awake with zero yaw, ChangeWeather
 * swaps the sky texture through YRLauncher, and shift moves the transform at once.
 */
using UnityEngine;

public class YRSky : MonoBehaviour {
	public bool initSkyRequested = false;

	public Transform skyTransform;
	private Material _skyMaterial;
	public Material skyMaterial {
		get { return _skyMaterial; }
		
		// Assigning also pushes the material onto this object's Renderer.
		set {
			_skyMaterial = value;
			UpdateSkyMaterial();
		}
	}

	/// <summary>
	/// World position captured in Awake, restored by InitSky.
	/// </summary>
	private Vector3 initialPosition;
	public Vector3 skyPosition = Vector3.zero;
	private Vector3 lastSkyPosition;
	private bool skyPositionNeedsUpdate = false;

	private float initialSkyRotation = 0;
	[Range(0, 360)]
	private float _skyOrientation = 0;
	private float lastSkyOrientation;
	private bool skyOrientationNeedsUpdate = false;
	public float skyOrientation {
		get { return _skyOrientation; }
		
		set {
			_skyOrientation = value;
		}
	}

	void Awake() {
		// cache transform
		skyTransform = transform;

		// get material
		skyMaterial = GetComponent<Renderer>().sharedMaterial;

		if (skyMaterial == null) {
			Debug.LogWarning("No material on sky O_O");
		}

		initialPosition = skyTransform.position;
		InitParams();
	} // function Awake ()
	
	void Update() {
		if (skyPositionNeedsUpdate) {
			UpdateSkyPosition();
		}
		if (skyOrientationNeedsUpdate) {
			UpdateSkyOrientation();
		}
	} // function Update ()

	private void UpdateSkyPosition() {
		// set object position
		skyTransform.localPosition = skyPosition;

		// clear flag
		skyPositionNeedsUpdate = false;
	} // function UpdatePosition ()

	private void UpdateSkyOrientation() {
		// Yaw only; the rotation is set in world space, replacing any tilt.
		Quaternion newQuaternionOrientation = Quaternion.Euler(Vector3.up * skyOrientation);
		skyTransform.rotation = newQuaternionOrientation;

		// clear flag
		skyOrientationNeedsUpdate = false;
	} // function UpdateOrientation ()

	/// <summary>
	/// Applied on the next Update, not immediately.
	/// </summary>
	public void InitSky() {
		skyPosition = initialPosition;
		skyOrientation = 0;
		skyPositionNeedsUpdate = true;
		skyOrientationNeedsUpdate = true;

		InitParams();

		// reset request
		initSkyRequested = false;
	} // function Init ()
	
	private void InitParams() {
		lastSkyPosition = skyPosition;
		lastSkyOrientation = skyOrientation;
	} // function InitParams ()
	
	private void CheckParams() {
		if (lastSkyPosition != skyPosition) {
			skyPositionNeedsUpdate = true;
		}
		if (lastSkyOrientation != skyOrientation) {
			skyOrientationNeedsUpdate = true;
		}
	} // function CheckParams ()

	/// <summary>
	/// Sets z on the stored position and writes it straight to the world position, skipping the
	/// Update flag.
	/// </summary>
	public void shift(float _deltaZ)
	{
		skyPosition.z = _deltaZ;
		transform.position = skyPosition;
	}
	
	public void SetSkyOrientation(float _angle)
	{
		skyOrientation = _angle;
		skyOrientationNeedsUpdate = true;
	}
	
	public void RotateSky(float _angle)
	{
		skyOrientation += _angle;
		// Keeps the angle inside (-360, 360): 350 + 20 gives 10, while -30 stays -30.
		skyOrientation %= 360;
			
		skyOrientationNeedsUpdate = true;
	}
	
	public void UpdateSkyMaterial()
	{
		GetComponent<Renderer>().material = skyMaterial;
	}

	public void ChangeWeather(string _newSkyboxName)
	{
		// Keeps only the text before the first dot: "storm.png" and "storm.v2.png" both load
		// "storm".
		if(_newSkyboxName.Contains("."))
		{
			_newSkyboxName = _newSkyboxName.Split(new char[]{'.'})[0];
		}
		skyMaterial.mainTexture = YRLauncher.GetSkyboxTexture(_newSkyboxName);
	}
	
	
	public void ResetSkyOrientation()
	{
		// initialSkyRotation stays 0 in this class, so this resets the yaw to 0.
		SetSkyOrientation(initialSkyRotation);
	}
	
}
