/*
 * Drives two scene cameras for a surf ride: a main camera placed from named presets, and a
 * head-mounted camera that follows the rider. The constructor finds or creates CamerasRoot, binds
 * its cam_main and cam_goPro children, adds a disabled AudioListener under each, fills a preset
 * dictionary and selects CamFace. Once setRiderTransform and loadWave have run, each update call
 * turns the rider's x along the wave into a focus column and clamps it to the wave's column
 * bounds. It then offsets the main camera and rider along local z, places the head camera beside
 * the rider, and pushes sky and environment offsets. SwitchCamera and the to* methods choose which
 * camera and listener are enabled and record the choice in __activeCam, which later steers update
 * and the getters.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain class, not a MonoBehaviour: it gets no Unity callbacks, so an owner must construct it and
/// call update itself.
/// </summary>
public class YRCameraCtrl
{

	protected Transform camerasRoot;                   // Parent GameObject for all cameras and RiderAnchor Object

	protected GameObject __camMainGO;                  // "cam_main" GameObject : MainCam and all the other static cameras ("far" camera in the scopic view)
	protected Camera __camMain;                        // "cam_main" object's Camera component
	protected AudioListener __audioMain;               // "cam_main" object's AudioListener component
	protected GameObject __camGoProGO;                 // "cam_goPro" GameObject : GoPro camera object (head mounted camera)
	protected Camera __camGoPro;                       // "cam_goPro" object's Camera component
	protected AudioListener __audioGoPro;              // "cam_GoPro" object's AudioListener component
	protected Vector3 __deltaGoProLeft;                // delta vector between "cam_goPro" object and RiderAnchor when looking left
	protected Vector3 __deltaGoProRight;               // delta vector between "cam_goPro" object and RiderAnchor when looking right
	protected float __previousRiderX = -1;		   	  	/*! RiderAnchor's X Previous coordinate in world space, initialized with -1 value as erroneous */

	protected Transform __riderTransform;              // RiderAnchor (the surfer avatar on which all cameras are attached)

	protected Dictionary<string, YRCameraParams> __allCameras;  // dict of all the cameras and their setup => cf InitCameraConfigs() for the dict initialisation

	protected Vector3 __positionCamMain;               // Simple backup of MainCamera position, used when changing camera

	/// <summary>
	/// Written by SwitchCamera from the preset's likeGoPro flag; the methods here only write it and
	/// never read it back.
	/// </summary>
	protected bool __isMainCamLikeGoPro;               // When selecting a camera (param.likeGoPro==false), this param will be used to indicate that we are in the Cam_Main (not GoPro) mode

	/// <summary>
	/// Starts as UNDEFINED so that the first SwitchCamera call is not skipped by the early returns
	/// in toGoPro and ToCamFace.
	/// </summary>
	protected YRCameraType __activeCam;                //CAM_MAIN or CAM_GOPRO

	public Color CAMERA_BACKGROUND_COLOR = new Color(0.5f,0.6f,0.7f,1f);

	/**************************************************************************/





	public static int NB_COL_DECAL;
	public float screenOptimalRatio;
	/* @WHAT : rig of the surfer (x and z) */
	public static float  COEF_RESOL = 1.4f, /* tmp user test */
	RIDER_THIRD_Z = 1.07759f * COEF_RESOL,
	RIDER_TWO_THIRDS_Z = -1.07759f * COEF_RESOL,
	RIDER_QUART_Z = 1.7780235f * COEF_RESOL,
	RIDER_THREE_QUARTS_Z = -1.7780235f * COEF_RESOL,
	HALF_COLOMNS = YRWaveData.NB_COLUMNS / 2.0f, /*  colomns focus */
	THIRD_COLOMNS = YRWaveData.NB_COLUMNS / 3.0f,
	QUART_COLOMNS = YRWaveData.NB_COLUMNS / 4.0f;

	/// <summary>
	/// Set only when the focus column lies inside the wave bounds; update then passes it negated to
	/// SetLateralOffset on every call, so at a border the last in-bounds value is reused.
	/// </summary>
	public float zOffset { get; set; }


	
	/* @WHAT : wave section and size */
	protected float
			__boundXMin = 0,  /* starting x value of the wave */
			__boundXMax; /* ending x value of the wave */
	/// <summary>
	/// __boundColMax is computed in loadWave; update clamps __minColomn to the range
	/// [__boundColMin, __boundColMax].
	/// </summary>
	protected int
			__boundColMin = 0, /* nb start of cells in the wave */
			__boundColMax; /* max */
	
	/* @WHAT : rider coords */
	protected float
			__focusX;    /* rider x value */
	/// <summary>
	/// Index of the first rendered column, equal to the focus column minus half the column count;
	/// update also diffs it against the previous frame's value.
	/// </summary>
	protected int 
			__minColomn; /* coeff min */

	/* @WHAT : wave cell (one cell = two colomns) width*/
	protected float __resol; /* resolution */
	/**************************************************************************/
	public YRCameraCtrl ()
	{
	
		// Every later init step dereferences camerasRoot or the objects found under it, so a
		// missing root leads to failures in InitMainCam.
		FindCamerasRoot();
		if(camerasRoot==null)
		{
			Debug.LogError("[YRCameraCtrl] - unable to find Cameras Root");
		}
		
		// Must run before InitCamSound, which parents the listeners under the camera GameObjects
		// that InitCameras binds.
		InitCameras();
		
		InitCamSound();

		// Both cameras are disabled and __activeCam is reset so that SwitchCamera starts from a
		// known state and actually enables CamFace's camera and listener.
		__camGoPro.enabled = false;
		__camMain.enabled = false;

		__activeCam = YRCameraType.UNDEFINED;

		SwitchCamera("CamFace");
	}



	private Vector3 tmpPosition;
	private Vector3 tmpAngles;

	

	/// <summary>
	/// Looks up CamerasRoot by name in the scene and falls back to CreateCamerasRoot; camerasRoot
	/// stays null if both fail.
	/// </summary>
	protected void FindCamerasRoot()
	{
		GameObject go = GameObject.Find("CamerasRoot");
		if(go == null)
		{
			// Try to create automatically ?
			go = CreateCamerasRoot();
		}
		
		if(go==null)
		{
			Debug.LogError ("[YRCameraCtrl] - unable to find \"CamerasRoot\" GameObject");
			return;
		}
	
		camerasRoot = go.transform;
	}

	/// <summary>
	/// Returns null when no "Game" object exists. The new CamerasRoot is created at the scene root
	/// with no children, so the FindChild lookups that follow will not find any cameras under it.
	/// </summary>
	protected GameObject CreateCamerasRoot ()
	{
		GameObject gameRootGO = GameObject.Find("Game");
		if(gameRootGO==null)
		{
			Debug.LogError("[YRCameraCtrl] - unable to find \"Game\" GameObject");
			return null;
		}

		GameObject camsRootGO = new GameObject("CamerasRoot");
		
		return camsRootGO;
	}

	/// <summary>
	/// Builds a fresh preset dictionary, binds both cameras, then fills the dictionary with the
	/// default CamFace and GoPro presets.
	/// </summary>
	protected void InitCameras()
	{
		__allCameras = new Dictionary<string, YRCameraParams>();
		InitMainCam();
		InitGoProCam();
		
		InitCameraConfigs(); // Only MainCam & GoPro for now
	}

	/**************************************************************************/
	/** Init of MainCam **/
	

	protected void InitMainCam()
	{
		string camName = "cam_main";
		// FindChild only searches direct children of CamerasRoot; if cam_main is missing, the
		// method returns early and __camMainGO and __camMain stay null.
		Transform camTr= camerasRoot.FindChild(camName); 
		if(camTr == null)
		{
			Debug.LogError ("[YRCameraCtrl] - Unable to find " + camName);
			return;
		}
		__camMainGO = camTr.gameObject;
		if(__camMainGO==null)
			__camMainGO = new GameObject(camName);
		
		__camMain = __camMainGO.GetComponent<Camera>();
		if(__camMain == null)
			__camMain = __camMainGO.AddComponent<Camera>();

		if(camTr.parent != camerasRoot ) 
		{
			Debug.Log ("Changing cam main parent");
			camTr.parent = camerasRoot;
		}
			
		// __positionCamMain is still the zero vector here; the preset position only takes effect
		// later, when update writes localPosition.
		camTr.position = __positionCamMain;

		__camMain.nearClipPlane = 0.1f;
		__camMain.farClipPlane = 2000.0f;
		__camMain.backgroundColor = CAMERA_BACKGROUND_COLOR;
		__camMain.clearFlags = CameraClearFlags.SolidColor;
		// Both cameras share depth 1.0; the switching methods keep only one of them enabled at a
		// time.
		__camMain.depth = 1.0f;

		__camMain.clearFlags = CameraClearFlags.SolidColor;

	}
	
	/***************************************************************************/
	/** Init of GoPro Cam **/
	
	protected void InitGoProCam()
	{


		string camName = "cam_goPro";
		
		Transform camTr= camerasRoot.FindChild(camName); 
		if(camTr == null)
		{
			Debug.LogError ("[YRCameraCtrl] - Unable to find " + camName);
			return;
		}
		__camGoProGO = camTr.gameObject;
		if(__camGoProGO==null)
			__camGoProGO = new GameObject(camName);
		__camGoPro = __camGoProGO.GetComponent<Camera>();

		if(__camGoPro == null)
			__camGoPro = __camGoProGO.AddComponent<Camera>();

		if(camTr.parent != camerasRoot )
		{
			Debug.Log ("Change cam main parent");
			camTr.parent = camerasRoot;
		}

		// tmpPosition and tmpAngles are Vector3 structs, so each assignment copies their current
		// value; __deltaGoProLeft therefore keeps its value after tmpPosition is Set again for the
		// right delta.
		tmpPosition.Set(1.1f,0.41f,2.25f);
		camTr.position = tmpPosition;

		tmpAngles.Set(0,180,0);
		camTr.eulerAngles = tmpAngles;
		
		// A 110 degree field of view matches the GoPro preset; SwitchCamera never overwrites the
		// head camera's field of view.
		__camGoPro.fieldOfView = 110;
		__camGoPro.nearClipPlane = 0.01f;
		__camGoPro.farClipPlane = 2000.0f;
		__camGoPro.backgroundColor = CAMERA_BACKGROUND_COLOR;
		__camGoPro.clearFlags = CameraClearFlags.SolidColor;

		// The two deltas differ only in z sign (-0.1 vs 0.1), placing the head camera on the side
		// of the rider it faces; update adds one of them to the rider's local position.
		tmpPosition.Set(-0.15f,0.05f,-0.1f);
		__deltaGoProLeft = tmpPosition;
		tmpPosition.Set(-0.15f,0.05f,0.1f);
		__deltaGoProRight = tmpPosition;
		
		__camGoPro.depth = 1.0f;
		
		
		
	
		__camGoPro.clearFlags = CameraClearFlags.SolidColor;
	
	}


	/// <summary>
	/// Clears the dictionary and refills it. The default fills only CamFace and GoPro, while true
	/// adds all 14 presets. Each template getter builds a new YRCameraParams, so entries share no
	/// objects.
	/// </summary>
	public void InitCameraConfigs (bool _allCameras = false)
	{
		__allCameras.Clear();
		if (_allCameras) {
			AddCamera("CamFace", YRCameraTemplates.MainCam);
			AddCamera("CamFace_CloseUp_Left", YRCameraTemplates.MainCam_CloseUp_Left);
			AddCamera("CamFace_CloseUp_Right", YRCameraTemplates.MainCam_CloseUp_Right);
			AddCamera("GoPro", YRCameraTemplates.GoPro);
			AddCamera("Cam3RdPers_Left", YRCameraTemplates.Cam3RdPers_Left);
			AddCamera("Cam3RdPers_Right", YRCameraTemplates.Cam3RdPers_Right);
			AddCamera("InWaterBackBottomWave_Left", YRCameraTemplates.InWaterBackBottomWave_Left);
			AddCamera("InWaterBackBottomWave_Right", YRCameraTemplates.InWaterBackBottomWave_Right);
			AddCamera("InWaterFrontBottomWave_Left", YRCameraTemplates.InWaterFrontBottomWave_Left);
			AddCamera("InWaterFrontBottomWave_Right", YRCameraTemplates.InWaterFrontBottomWave_Right);
			AddCamera("InWaterFrontBottomWave_CloseUp_Left", YRCameraTemplates.InWaterFrontBottomWave_CloseUp_Left);
			AddCamera("InWaterFrontBottomWave_CloseUp_Right", YRCameraTemplates.InWaterFrontBottomWave_CloseUp_Right);
			AddCamera("CamDrone_Left", YRCameraTemplates.CamDrone_Left);
			AddCamera("CamDrone_Right", YRCameraTemplates.CamDrone_Right);
		} else {
			AddCamera("CamFace", YRCameraTemplates.MainCam);
			AddCamera("GoPro", YRCameraTemplates.GoPro);
		}
	}

	/// <summary>
	/// Uses the indexer rather than Add, so a repeated name replaces the earlier entry instead of
	/// throwing.
	/// </summary>
	private void AddCamera(string name, YRCameraParams camParams)
	{
		__allCameras[name] = camParams;
	}

	private void AddCamera(string name, Vector3 position, Vector3 rotation, float fieldOfView, bool likeGoPro, YRCameraSide cameraSide, Vector3 allowedMovements, Vector3 audioOffset)
	{
		__allCameras[name] = new YRCameraParams(name, position, rotation, allowedMovements, fieldOfView, likeGoPro, cameraSide, audioOffset); 
	}

	/*****************************/
	/** AUDIO **/
	
	
	private void InitCamSound()
	{
		// Each listener sits on a child object under its camera, so SwitchCamera can move it by a
		// preset's audioListenerOffset without moving the camera itself.
		GameObject gao = new GameObject("audioMainCam");
		gao.transform.parent = __camMainGO.transform;
		gao.transform.localEulerAngles = new Vector3(0,0,0);
		__audioMain = gao.AddComponent<AudioListener>();
		// Both listeners start disabled; the switching methods enable exactly one of them.
		__audioMain.enabled=false;
		
		
		GameObject gaGPro = new GameObject("audioGoPro");
		gaGPro.transform.parent = __camGoProGO.transform;
		gaGPro.transform.localEulerAngles = new Vector3(0,0,0);
		__audioGoPro = gaGPro.AddComponent<AudioListener>();
		__audioGoPro.enabled=false;
	}

	/// <summary>
	/// update returns immediately until this has been given a non-null transform.
	/// </summary>
	public void setRiderTransform(Transform _transform)
	{
		__riderTransform = _transform;
	}

	public void initSkyColor()
	{
		__camMain.backgroundColor = CAMERA_BACKGROUND_COLOR;
		__camGoPro.backgroundColor = CAMERA_BACKGROUND_COLOR;
	}

	/*! \param _resol Three dimensional array to matrix, resPosion in cell of the matrix per meter (0.0320833)
		\param _waveWidth Width of the wave (angular resolution from the ride x start value)
		\param _maxHeight No longer used
		\param _xDeb Starting x value of the wave on the sea */
	public void loadWave(float _resol, float _waveWidth, float _maxHeight, float _xDeb)
	{
		__resol = _resol;
		__boundColMin = 0;
		__boundXMin = 0;
		// Resets the sentinel so the first update of a new wave shifts the sky without rotating
		// it.
		__previousRiderX = -1;
		__boundXMax = _waveWidth;
		__boundColMax = 2 * (int)(__boundXMax / __resol) - (int)HALF_COLOMNS * 2;
		// __focusX is kept in column units, not metres: _xDeb 10 with _resol 0.5 gives column 20.
		__focusX = _xDeb / __resol ;
		__minColomn = (int) __focusX - (int)HALF_COLOMNS;
		NB_COL_DECAL = 0;
	
	}

	
	/*! Compute the camera's updates methode: the sky is also shifted and rotated.
		\param _xRider Position of the rider relatively of the wave (relative position from the cell (0,0))
		\param _coefTravel [0.0 : 1.0] Percentage factor of running along the width of the wave (elevation coefficient). */
	public void update(float _xRider, float _coefTravel, bool _goingLeft, bool _goingLeftGoPro)
	{
		if(__riderTransform == null)
			return;
		
		/* @WHAT : update of focus point : point of view pared with surf rider */
		float xriderFocus = _xRider;
		// The focus leads the rider in the direction of travel by (HALF - QUART) columns, a
		// quarter of the columns, scaled by _coefTravel. Example: _xRider 10, _coefTravel 0.5, 40
		// columns, _resol 0.5 give 10 + 0.5*10*0.5 = 12.5 m, so focus column 25.
		if(_goingLeft){
			xriderFocus += _coefTravel * (HALF_COLOMNS - QUART_COLOMNS) * __resol;
		}
		else{
			xriderFocus -= _coefTravel * (HALF_COLOMNS - QUART_COLOMNS) * __resol;
		}
		
		__focusX = xriderFocus / __resol;

		/* @WHAT : update of colomns rendering */
		int oldMinColomn = __minColomn;
		__minColomn = (int)__focusX - (int)HALF_COLOMNS;
		// Fractional column left after truncation: a focus of 25.6 with HALF 20 gives __minColomn
		// 5 and decalX 0.6.
		float decalX = __focusX - (int)HALF_COLOMNS - __minColomn;

		Vector3 posCam;
		Vector3 posRider;


		/* @WHAT : column limit per border*/
		if(__minColomn < __boundColMin)
		{
			__minColomn = __boundColMin;
			decalX = __focusX - (int)HALF_COLOMNS - __minColomn;	
			posCam = new Vector3 (0f, 0f, decalX * 0.0320513f * 6.0f * COEF_RESOL);
		}
		else if(__minColomn > __boundColMax)
		{
			__minColomn = __boundColMax;
			decalX = __focusX - (int)HALF_COLOMNS - __minColomn;	
			posCam = new Vector3 (0f, 0f, decalX * 0.0320513f * 6.0f * COEF_RESOL);	
		}
		else
		{		
			// Converts the column fraction to a z offset: 0.6 * 0.0320513 * 6 * 1.4 ≈ 0.1615.
			posCam = new Vector3 (0f, 0f, decalX * 0.0320513f * 6.0f * COEF_RESOL);
			zOffset = posCam.z;
			posRider = __positionCamMain;
			// posRider is borrowed here to hold the preset camera position; it is overwritten
			// below with the rider's real position.
			__camMainGO.transform.localPosition = posRider - posCam;
			// Positive when the window slid toward lower columns since the last frame, negative
			// when it slid higher; stored in the shared static field.
			NB_COL_DECAL = oldMinColomn - __minColomn; // if height changes, then shift
		}
		


		// The rider's local z goes from 0 at _coefTravel 0 to ±RIDER_QUART_Z at 1, minus posCam.z
		// so that it moves opposite to the main camera's offset.
		if(_goingLeft){
			posRider = new Vector3(__riderTransform.localPosition.x,
			                                   __riderTransform.localPosition.y,
			                                   RIDER_QUART_Z * _coefTravel - posCam.z);
		}
		else{
			posRider = new Vector3(__riderTransform.localPosition.x,
			                                   __riderTransform.localPosition.y,
			                                   RIDER_THREE_QUARTS_Z * _coefTravel - posCam.z);
		}
		__riderTransform.localPosition = posRider;



		// Facing left yaws the head camera 180 degrees and uses the left delta, while facing right
		// uses 0 degrees and the right delta; both deltas are relative to the rider's new local
		// position.
		if(_goingLeftGoPro)
		{
			tmpAngles.Set(0,180,0);
			__camGoProGO.transform.eulerAngles = tmpAngles;
			__camGoProGO.transform.localPosition = posRider + __deltaGoProLeft;
		} else {
			__camGoProGO.transform.eulerAngles = new Vector3(0,0,0);
			__camGoProGO.transform.localPosition = posRider + __deltaGoProRight;
		}
		
		
		
		
		// The sky shift follows the z of whichever camera is active, using the head camera's z
		// when in GoPro mode.
		float mainCamZ = __camMainGO.transform.localPosition.z;
		
		if(__activeCam == YRCameraType.CAM_GOPRO){
			mainCamZ = __camGoProGO.transform.localPosition.z;
		}

		YREnvironment.Instance.sky.shift(mainCamZ);
		// Rotation needs a previous x, so it is skipped on the first frame after loadWave and
		// whenever the stored x is -1 or lower. Example: previous 12 and current 11 rotate the sky
		// by (12 - 11) * 0.3 = 0.3.
		if(__previousRiderX > -1 && __activeCam != YRCameraType.CAM_GOPRO){
			float xshift = __previousRiderX - _xRider;
			float anglePlaneSky = xshift * 0.3f;
			YREnvironment.Instance.sky.RotateSky(anglePlaneSky);
		}
		
		
		
		YREnvironment.Instance.SetLateralOffset(-zOffset);
		// Reads NB_COL_DECAL without clearing it, unlike the static getColDecal.
		YREnvironment.Instance.SetJumps(getNbColsDecal());
		
		__previousRiderX = _xRider;
		
	}

	
	/// <summary>
	/// Names "GoPro" and "3RdPers" enable the head camera; every other name, including unknown
	/// ones, enables the main camera before the preset lookup runs.
	/// </summary>
	public void SwitchCamera(string _camName)
	{
		if(_camName == "GoPro" || _camName == "3RdPers")
		{
			toGoPro();
		} else {
			ToCamFace();
		}
		
		YRCameraParams camParams;
		// TryGetValue leaves camParams null for an unknown name, and that case only logs.
		__allCameras.TryGetValue(_camName, out camParams);
		
		if( camParams != null)
		{
			
			__isMainCamLikeGoPro = camParams.likeGoPro;
			
			
			if(_camName == "GoPro" || _camName == "3RdPers")
			{

				if(__audioGoPro!=null)
					__audioGoPro.transform.localPosition = camParams.audioListenerOffset;
				else
					Debug.LogError("AUDIO GO PRO NOT FOUND");
			}
			else
			{
				// Only stored here; the main camera moves to this position on the next update
				// whose focus column is inside the wave bounds. The rotation and field of view
				// apply at once.
				__positionCamMain = camParams.position;
				__camMainGO.transform.eulerAngles = camParams.rotations;
				
				__camMain.fieldOfView = camParams.fieldOfView;
				
				if(__audioMain != null)
					__audioMain.transform.localPosition = camParams.audioListenerOffset;
				else
					Debug.LogError("AUDIO MAIN NOT FOUND");
			}

		} else {
			Debug.Log ("Pas de camera : "+_camName);
		}
	}
	
	
	/// <summary>
	/// Resetting __activeCam lets the next toGoPro or ToCamFace call re-enable its camera instead
	/// of returning early.
	/// </summary>
	public void DisableCams()
	{
		__camGoPro.enabled = false;
		__camMain.enabled = false;
		__activeCam = YRCameraType.UNDEFINED;
	}
	
	
	
	public void EndWave()
	{
		// Clears the shared column shift so the next getColDecal or getNbColsDecal call reports
		// zero.
		NB_COL_DECAL = 0;
	}
	
	public void Reset()
	{
		SwitchCamera("CamFace");
	}
	

	/// <summary>
	/// Returns early if the head camera is already active. Enabling the cameras under __camGoProGO
	/// also re-enables that camera itself, because GetComponentsInChildren includes the parent's
	/// own components.
	/// </summary>
	public void toGoPro()
	{
		if(__activeCam == YRCameraType.CAM_GOPRO)
			return;
		
		
		__camMain.enabled = false;
		__audioMain.enabled = false;
		__audioGoPro.enabled = true;
		
		
		__camGoProGO.GetComponent<Camera>().enabled = true;
		Camera[] cams = __camGoProGO.transform.GetComponentsInChildren<Camera>(true);
		foreach(Camera cam in cams)
		{
			cam.enabled = true;
		}
		
		__activeCam = YRCameraType.CAM_GOPRO;
		
	}
	/// <summary>
	/// Enables the head camera and disables every camera under cam_main, but leaves both
	/// AudioListeners as they were; it records the state as CAM_GOPRO, so a later toGoPro call
	/// returns early.
	/// </summary>
	public void to3RdPers()
	{
		if(__activeCam == YRCameraType.CAM_GOPRO)
			return;
		
		
		__camMainGO.GetComponent<Camera>().enabled = false;
		Camera[] cams = __camMainGO.transform.GetComponentsInChildren<Camera>(true);
		foreach(Camera cam in cams)
		{
			cam.enabled = false;
		}
		
		
		
		__camGoProGO.GetComponent<Camera>().enabled = true;
		Camera[] cams2 = __camGoProGO.transform.GetComponentsInChildren<Camera>(true);
		foreach(Camera cam in cams2)
		{
			cam.enabled = true;
		}
		
		
		__activeCam = YRCameraType.CAM_GOPRO;
		
	}
	
	
	
	
	/// <summary>
	/// Mirror of toGoPro: it disables every camera under cam_goPro and enables every camera under
	/// cam_main, including inactive children because of the true argument, and swaps the enabled
	/// listener.
	/// </summary>
	public void ToCamFace()
	{
		if(__activeCam == YRCameraType.CAM_MAIN)
			return;
		
		__camGoProGO.GetComponent<Camera>().enabled = false;
		__audioGoPro.enabled = false;
		__audioMain.enabled = true;
		Camera[] cams = __camGoProGO.transform.GetComponentsInChildren<Camera>(true);
		foreach(Camera cam in cams)
		{
			cam.enabled = false;
		}
		
		__camMainGO.GetComponent<Camera>().enabled = true;
		Camera[] cams2 = __camMainGO.transform.GetComponentsInChildren<Camera>(true);
		foreach(Camera cam in cams2)
		{
			cam.enabled = true;
		}
		
		
		__activeCam = YRCameraType.CAM_MAIN;
		
	}
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Returns the live dictionary itself, so changes a caller makes to it change the presets
	/// SwitchCamera uses.
	/// </summary>
	public Dictionary<string, YRCameraParams> GetAllCameras()
	{
		return __allCameras;
	}

	/// <summary>
	/// Builds a new dictionary of presets matching side; presets marked BOTH match every side. No
	/// duplicate-key error can occur because the keys come from another dictionary.
	/// </summary>
	public Dictionary<string, YRCameraParams> GetAllCameras(YRCameraSide side)
	{
		Dictionary<string, YRCameraParams> cameras = new Dictionary<string, YRCameraParams>();

		foreach(KeyValuePair<string, YRCameraParams> camera in __allCameras)
		{
			if(camera.Value.IsSide(side))
			{
				cameras.Add(camera.Key, camera.Value);
				Debug.Log("Add Cam : " + camera.Value.name);
			}
		}

		return cameras;
	}
	
	public GameObject GetCurrentCamGameObject()
	{
		if(__activeCam == YRCameraType.CAM_GOPRO)
		{
			return __camGoProGO;
		}
		else
			return __camMainGO;
	}
	
	/// <summary>
	/// Chooses the listener by __activeCam alone; after to3RdPers this returns the GoPro listener
	/// object even though to3RdPers did not enable it.
	/// </summary>
	public  GameObject getCurrentListenerObject()
	{
		if(__activeCam == YRCameraType.CAM_GOPRO)
		{
			return __audioGoPro.gameObject;
		}
			
		else
			return __audioMain.gameObject;
	}


	

	public float getFocus()
	{
		return __focusX;
	}
	
	public int getMinColomn()
	{
		return __minColomn;
	}
	
	/// <summary>
	/// Read-and-clear: a second call in the same frame returns 0. Since the field is static, it is
	/// shared by every instance.
	/// </summary>
	public static int getColDecal()
	{
		int value = NB_COL_DECAL;
		NB_COL_DECAL = 0;
		return value;
	}
	
	/// <summary>
	/// Returns the enum value cast to int, including UNDEFINED after DisableCams or before the
	/// constructor's switch.
	/// </summary>
	public int getActiveCam()
	{
		return (int)__activeCam;
	}
	
	public int getNbColsDecal()
	{
		return NB_COL_DECAL;
	}
	
	/// <summary>
	/// Always projects through the main camera, whichever camera is active.
	/// </summary>
	public Vector3 getRiderScreenPosition()
	{
		return __camMain.WorldToScreenPoint(__riderTransform.position);
	}
	
	
	
	private void InitCameraConfigs_DEPREC ()
	{
	}
	
	
	private void OLD_skyDomeCamInit ()
	{
	}
}





/// <summary>
/// Plain data holder for one camera preset. Position and rotation are applied to the main camera
/// only for presets other than GoPro and 3RdPers, while audioListenerOffset positions the listener
/// for the chosen camera.
/// </summary>
public class YRCameraParams
{
	public string name;
	public Vector3 position;
	public Vector3 rotations;
	public Vector3 allowedMovements;
	public float fieldOfView;
	public bool likeGoPro;
	public Vector3 audioListenerOffset;
	
	public YRCameraSide side;
	
	
	public YRCameraParams (string _name, float _x, float _y, float _z, float _rotX, float _rotY, float _rotZ,  float _allowedX, float _allowedY, float _allowedZ, float _fieldOfView, bool _likeGoPro, YRCameraSide _side)
	{
		name = _name;
		position = new Vector3(_x, _y, _z);
		rotations = new Vector3(_rotX, _rotY, _rotZ);
		allowedMovements = new Vector3(_allowedX, _allowedY, _allowedZ);
		fieldOfView = _fieldOfView;
		likeGoPro = _likeGoPro;
		side = _side;
		
		// This constructor and the next one leave the listener at its parent camera's origin.
		audioListenerOffset = Vector3.zero;
	}
	
		public YRCameraParams(string _name, Vector3 _position, Vector3 _rotations, Vector3 _allowedMovements, float _fieldOfView, bool _likeGoPro, YRCameraSide _side)
		{
			name = _name;
			position = _position;
			rotations = _rotations;
			allowedMovements = _allowedMovements;
			fieldOfView = _fieldOfView;
			likeGoPro = _likeGoPro;
			side = _side;
		
			audioListenerOffset = Vector3.zero;
		}

		public YRCameraParams(string _name, Vector3 _position, Vector3 _rotations, Vector3 _allowedMovements, float _fieldOfView, bool _likeGoPro, YRCameraSide _side, Vector3 _audioListenerOffset)
		{
			name = _name;
			position = _position;
			rotations = _rotations;
			allowedMovements = _allowedMovements;
			fieldOfView = _fieldOfView;
			likeGoPro = _likeGoPro;
			side = _side;
			
			audioListenerOffset = _audioListenerOffset;
		}

	/// <summary>
	/// True for an exact side match or for a BOTH preset, so GetAllCameras(side) includes BOTH
	/// presets in either list.
	/// </summary>
	public bool IsSide(YRCameraSide compareSide)
	{
		return side == compareSide || side == YRCameraSide.BOTH;
	}

	public bool IsLeftCam()
	{
		return side == YRCameraSide.LEFT || side == YRCameraSide.BOTH;
	}

	public bool IsrightCam()
	{
		return side == YRCameraSide.RIGHT || side == YRCameraSide.BOTH;
	}

}

/// <summary>
/// Each property builds a new YRCameraParams on every access, so callers may modify the result
/// without affecting other users. MainCam is the only preset with likeGoPro false and the only one
/// with a nonzero listener offset.
/// </summary>
public class YRCameraTemplates
{
	public static YRCameraParams MainCam
	{
		get
		{
			// The listener is pushed 26 units along the camera's local z, with rotation yaw 90.
			return new YRCameraParams("Main Cam", new Vector3(-11f, 0.5f, 0), new Vector3( 0, 90, 0), Vector3.one, 25.0f, false , YRCameraSide.BOTH, new Vector3(0f, 0f, 26f));
		}
	}

	public static YRCameraParams MainCam_CloseUp_Left
	{
		get
		{
			return new YRCameraParams("Main Cam Close up Left", new Vector3(-17.0f , 0.65f, 1.42f), new Vector3(0, 90, 0), Vector3.one, 10.0f, true, YRCameraSide.LEFT);
		}
	}
	
	public static YRCameraParams MainCam_CloseUp_Right
	{
		get
		{
			return new YRCameraParams("Main Cam Close Up Right", new Vector3(-17.0f , 0.65f, -1.42f), new Vector3(0, 90, 0), Vector3.one, 10.0f, true, YRCameraSide.RIGHT);
		}
	}

	public static YRCameraParams GoPro
	{
		get
		{
			return new YRCameraParams("Main Cam Go Pro", Vector3.zero, Vector3.zero, Vector3.one, 110.0f, true, YRCameraSide.BOTH);
		}
	}

	/// <summary>
	/// Builds a left-sided third-person preset from fixed values.
	/// </summary>
	public static YRCameraParams Cam3RdPers(YRCameraSide side)
	{
		return new YRCameraParams("Main Cam 3Rd Pers", new Vector3(-0.3f, 0.85f, 5.0f), new Vector3(6, 170, 0), Vector3.one, 35.0f, true, YRCameraSide.LEFT);
	}

	public static YRCameraParams Cam3RdPers_Left
	{
		get
		{
			return new YRCameraParams("Main Cam 3Rd Pers LEFT", new Vector3(0f, 0.75f, 5.0f), new Vector3(6, 160, 0), Vector3.one, 35.0f, true, YRCameraSide.LEFT);
		}
	}
	
	public static YRCameraParams Cam3RdPers_Right
	{
		get
		{
			return new YRCameraParams("Main Cam 3Rd Pers Right", new Vector3(0f, 0.75f, -5.0f), new Vector3(0, 20, 0), Vector3.one, 35.0f, true, YRCameraSide.RIGHT);
		}
	}

	public static YRCameraParams InWaterBackBottomWave_Right
	{
		get
		{
			return new YRCameraParams("In Water Back Bottom Wave Right", new Vector3(0.5f, 0.25f, -3.5f), new Vector3(0, 0, 0), Vector3.one, 60.0f, true, YRCameraSide.RIGHT);
		}
	}

	public static YRCameraParams InWaterBackBottomWave_Left
	{
		get
		{
			return new YRCameraParams("In Water Back Bottom Wave Left", new Vector3(0.5f, 0.25f, 3.5f), new Vector3(0, 180, 0), Vector3.one, 60.0f, true, YRCameraSide.LEFT);
		}
	}

	public static YRCameraParams InWaterFrontBottomWave_Left
	{
		get
		{
			return new YRCameraParams("In Water Front Bottom Wave Left", new Vector3(-3.0f, 0.5f, 0.17f), new Vector3(0, 73, 0), Vector3.one, 45.0f, true, YRCameraSide.LEFT);
		}
	}

	public static YRCameraParams InWaterFrontBottomWave_Right
	{
		get
		{
			return new YRCameraParams("In Water Front Bottom Wave Right", new Vector3(-3.0f, 0.5f, 0.17f), new Vector3(0, 107, 0), Vector3.one, 45.0f, true, YRCameraSide.RIGHT);
		}
	}

	public static YRCameraParams InWaterFrontBottomWave_CloseUp_Left
	{
		get
		{
			return new YRCameraParams("In Water Front Bottom Wave Close Up Left", new Vector3(-0.6f, 0.15f, 0.6f), new Vector3(0, 50, 0), Vector3.one, 40.0f, true, YRCameraSide.LEFT);
		}
	}

	public static YRCameraParams InWaterFrontBottomWave_CloseUp_Right
	{
		get
		{
			return new YRCameraParams("In Water Front Bottom Wave Close Up Right", new Vector3(-0.6f, 0.15f, -0.6f), new Vector3(0, 130, 0), Vector3.one, 40.0f, true, YRCameraSide.RIGHT);
		}
	}

	public static YRCameraParams CamDrone_Left
	{
		get
		{
			return new YRCameraParams("Cam Drone Left", new Vector3(-1.5f, 10f, -0.5f), new Vector3(75, 45, 330), Vector3.one, 30.0f, true, YRCameraSide.LEFT);
		}
	}

	public static YRCameraParams CamDrone_Right
	{
		get
		{
			return new YRCameraParams("Cam Drone Right", new Vector3(1.65f, 32.0f, -0.35f), new Vector3(90, 90, 0), Vector3.one, 30.0f, true, YRCameraSide.RIGHT);
		}
	}
}
