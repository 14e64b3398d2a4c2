/*
 * Wires a wave controller, camera controller, rider controller and input manager into one
 * per-frame game loop that an outside caller drives. The constructor builds the wave first, then
 * the camera, then the rider (which is given the camera), then the input manager (which is given
 * the rider), and hides the "Game" object. loadWave, reset, Enable and Play prepare a run. Each
 * update feeds the rider's position to the camera, the camera's minimum column to the wave, and
 * advances the rider until its update returns true. After that, falling time builds up until it
 * passes FALLING_TIME, and then the rider's fall type goes to the end callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using static ISUtils;
public class YRGameEngine
{
	public enum EngineState
	{
		DISABLED,
		WAITING,
		PLAYING,
		STOPPING
	};
	
	/// <summary>
	/// Delay, in the same units as update's _dt, between the rider's update first returning true
	/// and the end callback firing. The comparison is strict, so __fallingTime must exceed this
	/// value.
	/// </summary>
	public static float FALLING_TIME = 2;
	public static float ANIM_FALL_LENGTH = 0.75f;
	
	protected YRGameInputMgr 	__inputMgr;
	protected YRWaveCtrl 		__waveCtrl;
	protected YRRiderCtrl 		__riderCtrl;
	protected YRCameraCtrl 		__cameraCtrl;
	
	protected GameObject __waveGO;	
	protected YRWaveShader 		__waveShader;
	protected GameObject 		__mainObject;
	
	protected YRVoiceOverManager __voiceOverManager;
	
	/// <summary>
	/// Set to DISABLED only by the constructor, WAITING by reset, PLAYING by Play and STOPPING by
	/// stopPlaying. update skips the simulation only while DISABLED, so WAITING still advances the
	/// rider and wave.
	/// </summary>
	protected EngineState __state;
	protected float __fallingTime;
	/// <summary>
	/// Latches true once the rider's update returns true, and only reset clears it.
	/// </summary>
	protected bool __stopPlaying;
	
	/// <summary>
	/// Construction order matters: the rider controller takes the camera controller and the input
	/// manager takes the rider controller. The virtual InitGameComponents runs here, inside the
	/// constructor.
	/// </summary>
	public YRGameEngine()
	{
		CreateWave();
		
		__cameraCtrl = new YRCameraCtrl();
		__riderCtrl = new YRRiderCtrl(__cameraCtrl);
		__inputMgr = new YRGameInputMgr(__riderCtrl);
		
		__state = EngineState.DISABLED;
		
		InitGameComponents();
		__voiceOverManager = YRVoiceOverManager.GetInstance();
	}
	
	
	public YRWaveCtrl getWaveCtrl(){
		return __waveCtrl;
	}
	
	protected Action<string> __endCallback;
	
	public void setEndCallback(Action<string> _callback)
	{
		__endCallback = _callback;
	}
	
	/// <summary>
	/// Keeps the "Game" object inactive until Enable turns it back on.
	/// </summary>
	protected virtual void InitGameComponents()
	{
		__mainObject = GameObject.Find("Game");
		if(__mainObject == null)
		{
			Debug.LogWarning("'Game' GameObject not found !");
			return;
		}
		
		__mainObject.SetActive(false);
	}
	
	/// <summary>
	/// The shader's Start is invoked directly so it is initialised before reset or loadWave use it.
	/// </summary>
	protected void CreateWave()
	{
		__waveCtrl = new YRWaveCtrl();
		__waveGO = GameObject.Find("WaveMesh");
		
		if(__waveGO == null)
		{
			Debug.LogWarning("'WaveMesh' GameObject not found !");
			return;
		}
		
		__waveShader = __waveGO.GetComponent<YRWaveShader>();
		__waveShader.Start();
	}

	
	public void addRunListener(YREngineRunListener _listener)
	{
		__riderCtrl.addLogListener(_listener);
	}
	
	public void addInputSource(YRGameInputSource _source)
	{
		__inputMgr.addSource(_source);
	}
	
	public void Enable()
	{
		__mainObject.SetActive(true);
		__fallingTime = 0.0f;
		__cameraCtrl.ToCamFace();
	}
	
	public void acceptInputs(bool _accept = true)
	{
		__inputMgr.acceptInputs(_accept);
	}
	
	/// <summary>
	/// A zero _dt skips key handling, but exit and camera requests are still checked. The launcher
	/// sends zero right after reset and on every paused frame.
	/// </summary>
	public void update(float _dt)
	{
		if(_dt > 0.0f)
		{
			__inputMgr.manageKeys(_dt);	
		}
		
		bool exit = __inputMgr.mustExit();
		if(exit)__riderCtrl.doExit();
		
		bool changeCam = __inputMgr.mustChangeCam();
		if(changeCam) ChangeCam();
		
		
		
		if(__state != EngineState.DISABLED)
		{

			__cameraCtrl.update(__riderCtrl.x, __riderCtrl.getTravelingCoef(), __riderCtrl.isGoingLeft(), __riderCtrl.isGoingLeft());
			int minCol = __cameraCtrl.getMinColomn();
			
			__waveCtrl.update(minCol, _dt); 
			
			// After the stop, the rider keeps being updated each frame so its fall plays out while
			// the falling time accrues.
			if(!__stopPlaying)
			{
				__stopPlaying = __riderCtrl.update(_dt);
			}
			else
			{
				__fallingTime += _dt;
				__riderCtrl.update(_dt);
			}
			
			
			updateWaveShader(_dt);
			
			__voiceOverManager.update(_dt);
		}
		// The STOPPING check stops this block from firing again on later frames. Example: with
		// FALLING_TIME 2 and steady 1/60 steps, the callback runs about 121 frames after the stop.
		// setEndCallback must have been called before this point.
		if(__state != EngineState.STOPPING && __stopPlaying && __fallingTime > FALLING_TIME)
		{
			stopPlaying();
			
			string fallType = __riderCtrl.getFallType();
			__endCallback(fallType);
		}
		
		// Runs on every call, even while DISABLED.
		YREnvironment.Instance.SetRiderSpeed(__riderCtrl.getSignedXSpeed(),__riderCtrl.x);
	}

	public float getBalance()
	{
		return __riderCtrl.getBalance();
	}
	
	protected void stopPlaying()
	{
		__fallingTime = 0;
		__state = EngineState.STOPPING;
		__cameraCtrl.EndWave();
		YRVoiceOverManager.GetInstance().stopPlaying();
	}
	
	public void startPaddling()
	{
		__riderCtrl.startPaddling();
	}
	
	public void Play()
	{
		__state = EngineState.PLAYING;
	}
	
	/// <summary>
	/// The wave controller is reset before the camera reads its resolution, width and start
	/// position, and the camera only loads them if the wave is valid. A zero-length wave update
	/// follows so the rider is reset against current wave data. The camera then takes the rider's
	/// new transform.
	/// </summary>
	public void reset()
	{
		__waveShader.reset();
		
		__state = EngineState.WAITING;
		if(YRVoiceOverManager.GetInstance() != null)
		{
			YRVoiceOverManager.GetInstance().reset();
		}
		__waveCtrl.reset();
		
		if(__waveCtrl.isValid())
		{
			__cameraCtrl.loadWave(__waveCtrl.getWave().getResol(), __waveCtrl.getWaveModel().getWidth(), 0.0f, __waveCtrl.getWaveModel().getXDepart());
			__cameraCtrl.initSkyColor();
		}


		int minCol = __cameraCtrl.getMinColomn();
		ResetCam();
		__waveCtrl.update(minCol, 0.0f);
		__riderCtrl.reset(__waveCtrl);
		__cameraCtrl.setRiderTransform(__riderCtrl.getRiderTransform());
		__fallingTime = 0.0f;
		__stopPlaying = false;
		
		updateWaveShader(0.0f);
	}
	
	/// <summary>
	/// A single wind coefficient drives both the shader's choppiness and the wave controller's
	/// generation.
	/// </summary>
	public void loadWave(string _xmlWave, string _xmlParams, int _windDirection, float _windForce, int _spotOffshoreDirection, int _weather, int _bottomType, float _deltaHeight)
	{
		float windCoef = YRMeteoUtils.CalculateWindCoef(_windDirection, _windForce, _spotOffshoreDirection);
		
		__waveShader.setChoppy(windCoef);
		
		__waveCtrl.loadWave(_xmlWave, _xmlParams, windCoef, _bottomType, _deltaHeight);
		
		YREnvironment.Instance.LoadWaveShaderInfo(_xmlWave);
		
	}
	
	/// <summary>
	/// Pushes every rider, camera and wave value first and calls updateShader last, so one frame
	/// sees a consistent set. The shader receives the inverse of the rider's fall coefficient.
	/// </summary>
	protected void updateWaveShader(float _dt)
	{		
		__waveShader.setFallCoef(1 - __riderCtrl.getFallCoef());
		__waveShader.setRiderFoam(__riderCtrl.isInFoam());
		__waveShader.setActiveCam(__cameraCtrl.getActiveCam());
		__waveShader.setWaveSize(__waveCtrl.getHeightMax());
		__waveShader.setDecalTrigger(__cameraCtrl.getNbColsDecal());
		__waveShader.setBreakingTime(__waveCtrl.getBreakingTimes());
		__waveShader.setRiderXSpeed(__riderCtrl.getSignedXSpeed());

		__waveShader.updateShader(_dt);
	}
	
	public void initCameras(bool _allCameras = false) 
	{
		__cameraCtrl.InitCameraConfigs(_allCameras);
	}
	
	public void setBoosts(float _boostTube = 1, float _boostTrick = 1)
	{
		__riderCtrl.setBoosts(_boostTube, _boostTrick);
	}
	
	public void setTricks(Dictionary<string, YRTrick> _tricks, Dictionary<string, YRTurn> _turns)
	{
		__riderCtrl.setTricks(_tricks,_turns);
	}
	
	public void setAvailableTricks(List<string> _tricks)
	{
		__riderCtrl.setAvailableTricks(_tricks);
	}
	
	public void setRiderDisplay(YRRiderDisplay _riderDisplay)
	{
		__riderCtrl.setRiderDisplay(_riderDisplay);
	}
	
	public void setRiderPhysics(Dictionary<string, string> _physics)
	{
		__riderCtrl.setPhysics(_physics);
	}
	
	
	/// <summary>
	/// Index into the key list of the current side's camera dictionary.
	/// </summary>
	protected int currentCamera = 0;
	
	// CAMS
	public void ChangeCam                   (int _increment = 1)
	{
		// Ignored while the rider is falling. The camera list depends on the direction the rider
		// faces. Example: with 3 cameras and index 2, an increment of 1 gives 3 % 3 = 0 and wraps
		// to the first key.
		if(__riderCtrl.isFalling())
			return;

		
		Dictionary<string, YRCameraParams> _camsList  = null;
		if(__riderCtrl.isGoingLeft())
		{
			_camsList = getCamerasList(YRCameraSide.LEFT);
		}
		else
		{
			_camsList = getCamerasList(YRCameraSide.RIGHT);
		}
		if(_camsList == null)
		{
			Debug.LogError("NO CAM !");
			return;
		}
		
		List<string> keys = _camsList.Keys.ToList();
		currentCamera += _increment;
		currentCamera %= keys.Count;
		
		SwitchCamera(keys[currentCamera]);
	}
	/// <summary>
	/// Only rewinds the index; the active camera is unchanged until the next ChangeCam.
	/// </summary>
	public void ResetCam                    ()
	{
		currentCamera = 0;
	}
	public Dictionary<string, YRCameraParams> getCamerasList (YRCameraSide side)
	{
		return __cameraCtrl.GetAllCameras(side);
	}
	public void SwitchCamera                (string _camName)
	{
		__cameraCtrl.SwitchCamera(_camName);
	}
}
