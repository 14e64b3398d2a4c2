using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class YRRiderCtrl
{
    #region Properties

    /// <summary>
    /// Values held in __currentState; updatePosition switches on them, and STATE_WAITING has no
    /// per-frame branch.
    /// </summary>
    public const int STATE_WAITING = 0;
	public const int STATE_PADDLING = 1;
	public const int STATE_TAKINGOFF = 2;
	public const int STATE_RIDING = 3;
	public const int STATE_CLAIMING = 4;
	public const int STATE_TURNING = 5;
	public const int STATE_DOINGTRICK_RIDE = 6;
	public const int STATE_DOINGTRICK_AIR = 7;
	public const int STATE_LANDING = 8;
	public const int STATE_FALLING = 9;
	
    /// <summary>
    /// WHITEWASH sits below NONE, so tests such as "depth &gt;= NORMAL" or "depth &gt; NONE" mean
    /// inside a barrel and exclude the foam.
    /// </summary>
    public const int BARREL_DEPTH_WHITEWASH = -1;
    public const int BARREL_DEPTH_NONE = 0;
    public const int BARREL_DEPTH_NORMAL = 1;
    public const int BARREL_DEPTH_DEEP = 2;
    public const int BARREL_DEPTH_SUPER_DEEP = 3;
    /// <summary>
    /// Seconds spent at depth NORMAL or deeper before barrelIn is logged and the barrel counts as
    /// good.
    /// </summary>
    public static float BARREL_MIN_LENGTH = 0.5f;
    /// <summary>
    /// Seconds at DEEP or deeper, and at SUPER_DEEP, before the matching depth bonus is granted in
    /// updateBarrelStatus.
    /// </summary>
    public static float BARREL_LENGTH_DEEP = 1f;
    public static float BARREL_LENGTH_SUPER_DEEP = 1f;
    /// <summary>
    /// Seconds of claiming while inside the barrel before the claim bonus is granted.
    /// </summary>
    public static float BARREL_LENGTH_CLAIM = 2f;

	/// <summary>
	/// A column height at or below this makes update_ride_balance drop the rider with
	/// FALL_TYPE_RIDE_WAVETOOSMALL.
	/// </summary>
	public static float WAVE_MIN_HEIGHT = 0.4f;

	/// <summary>
	/// Gravity used in the energy-style speed update of update_ride_speedApplyGravity.
	/// </summary>
	public static float CALIBRATION_ENV_GRAVITY = 9.81f;
	/// <summary>
	/// Speed forced on every paddling frame, so the first takeoff frame starts from a known speed.
	/// </summary>
	public const float SPEED_TAKEOFF = 5f;
	/// <summary>
	/// Seconds over which getTravelingCoef ramps from 0 to 1 after takeoff.
	/// </summary>
	public static float CALIBRATION_CAMERA_TAKEOFF_TRAVELING = 1f;
	public static float CALIBRATION_SPEED_TAKEOFF = 3f;
	/// <summary>
	/// Upper clamp of setSpeed and divisor for every speed percentage; setPhysics can change it at
	/// runtime.
	/// </summary>
	public static float CALIBRATION_SPEED_MAX = 8f;
	/// <summary>
	/// Below this speed balance drains in update_ride_balance; at or above it balance recovers.
	/// </summary>
	public static float CALIBRATION_SPEED_LOW_LIMIT = 1.5f;
	/// <summary>
	/// Automatic acceleration only applies below this speed, and downhill gravity gain is doubled
	/// at or above it.
	/// </summary>
	public static float CALIBRATION_SPEED_AUTO_MAX = 5f;
	public static float CALIBRATION_STALL_LOSS = 7f;
	public static float CALIBRATION_SPEED_AUTO_GAIN = 4f;
	public static float CALIBRATION_SPEED_LOSS_FRICTION = 0.4f;
	/// <summary>
	/// Multipliers on g*dy: climbing (dy &lt;= 0) costs very little speed squared, while descending
	/// adds much more.
	/// </summary>
	public static float CALIBRATION_SPEED_LOSS_GRAVITY_UP = 0.02f;
	public static float CALIBRATION_SPEED_GAIN_GRAVITY_DOWN = 2.5f;
	/// <summary>
	/// Balance rates are in percent per second against the 0..100 balance scale.
	/// </summary>
	public static float CALIBRATION_BALANCE_LOSS_TOO_SLOW = 60f;
	public static float CALIBRATION_BALANCE_GAIN_AUTO = 20f;
	public static float CALIBRATION_BALANCE_LOSS_BARREL_DEPTH = 6.5f;
	public static float CALIBRATION_BALANCE_LOSS_BARREL = 150f;
	/// <summary>
	/// Base vertical and curl-direction terms passed into YRAir by air_start.
	/// </summary>
	public static float CALIBRATION_AIR_PROJECTION_Y = 0.8f;
	public static float CALIBRATION_AIR_PROJECTION_Z = 4f;

	/// <summary>
	/// When true startClaiming snaps the heading to CALIBRATION_CLAIM_ANGLE; otherwise it clamps
	/// the current angle between the MIN and MAX values.
	/// </summary>
	public static bool CALIBRATION_CLAIM_FORCE_ANGLE = false;
	public static float CALIBRATION_CLAIM_ANGLE;
	public static float CALIBRATION_CLAIM_ANGLE_MIN = -15f;
	public static float CALIBRATION_CLAIM_ANGLE_MAX;

	/// <summary>
	/// Upward drift per second added to y while riding, chosen between MIN and MAX by hollow and
	/// wave time in update_ride_positionAndBarrel.
	/// </summary>
	public static float CALIBRATION_WAVE_FORCE_UP_MIN = 0.1f;
	public static float CALIBRATION_WAVE_FORCE_UP_MAX = 0.4f;
	/// <summary>
	/// Steering rate in degrees per second used by changeRotation.
	/// </summary>
	public static float CALIBRATION_ROTATION_SPEED = 150f;
	public static float CALIBRATION_ROTATION_SPEED_TAKEOFF_NORMAL = 120f;
	public static float CALIBRATION_ROTATION_SPEED_TAKEOFF_BOTTOM = 120f;
	/// <summary>
	/// Largest allowed heading deviation from the straight-along-the-wave heading; also the divisor
	/// that turns a deviation into a -1..1 coefficient.
	/// </summary>
	public static float CALIBRATION_ROTATION_MAX_UP = 45f;
	public static float CALIBRATION_ROTATION_MAX_DOWN = 45f;
	/// <summary>
	/// Target heading that ends a normal takeoff; a left-going rider targets 360 minus this value.
	/// </summary>
	public static float CALIBRATION_TAKEOFF_NORMAL_ANGLE_DEST = 60f;
	/// <summary>
	/// A bottom takeoff only starts rotating once y has dropped to this height.
	/// </summary>
	public static float CALIBRATION_TAKEOFF_BOTTOM_START_HEIGHT = 1.2f;
	public static float CALIBRATION_TAKEOFF_BOTTOM_ANGLE_DEST = 70f;
	/// <summary>
	/// Distance below the lip within which checkCrouchingState makes the rider crouch.
	/// </summary>
	public static float CALIBRATION_CROUCH_THRESHOLD = 0.3f;

	public const bool TAKEOFF_LATE_ACTIVATED = false;

	/// <summary>
	/// Passed to doTakeoff; LEFT sets __isGoingLeft, anything else rides right.
	/// </summary>
	public const int TAKEOFF_DIRECTION_RIGHT = 1;
	public const int TAKEOFF_DIRECTION_LEFT = -1;

	public const int TAKEOFF_TYPE_NORMAL = 0;
	public const int TAKEOFF_TYPE_BOTTOM = 1;
	public const int TAKEOFF_TYPE_LATE = 2;


	/// <summary>
	/// UP steers toward the top of the wave: rotationY grows for a right-going rider and shrinks
	/// for a left-going one; DOWN does the opposite.
	/// </summary>
	public const int RIDING_DIRECTION_UP = 1;
	public const int RIDING_DIRECTION_DOWN = -1;

	/// <summary>
	/// Ranges lerped by speed percent in air_start to size the jump particle burst.
	/// </summary>
	public static float JUMP_SPEED_X_MIN = 0f;
	public static float JUMP_SPEED_X_MAX = 0f;
	public static float JUMP_SPEED_Y_MIN = 1f;
	public static float JUMP_SPEED_Y_MAX = 3f;
	public static float JUMP_SPEED_Z_MIN = 0f;
	public static float JUMP_SPEED_Z_MAX = 5f;
	public static float JUMP_POWER_MIN = 100f;
	public static float JUMP_POWER_MAX = 150f;


	/// <summary>
	/// Reasons passed to fall and forwarded to the run log; the last one is kept in __fallType for
	/// getFallType.
	/// </summary>
	public const string FALL_TYPE_EXIT = "exit";
	public const string FALL_TYPE_TAKEOFF_NOCMD = "takeoff_nocmd";
	public const string FALL_TYPE_TAKEOFF_BOTTOMLIP = "takeoff_bottomlip";
	public const string FALL_TYPE_AIR_TRICK = "air_trick";
	public const string FALL_TYPE_AIR_TRICK_LANDING = "air_trick_landing";
	public const string FALL_TYPE_RIDE_OUTOFBOUNDS = "ride_outofbounds";
	public const string FALL_TYPE_RIDE_WAVETOOSMALL = "ride_wavetoosmall";
	public const string FALL_TYPE_RIDE_ONTHESHORE = "ride_ontheshore";
	public const string FALL_TYPE_RIDE_TOOSLOW = "ride_tooslow";
	public const string FALL_TYPE_RIDE_BARRELTOODEEP = "ride_barreltoodeep";
	public const string FALL_TYPE_RIDE_TRICK = "ride_trick";
	protected string __fallType = string.Empty;
	/// <summary>
	/// Timing and power passed to the main particle manager when a fall starts.
	/// </summary>
	public static float FALL_START_TIME;
	public static float FALL_END_TIME = 0.5f;
	public static float FALL_TIME = 0.6f;
	public static float FALL_POWER = 150f;

	public const string BOOST_NAME_TUBE = "tube";
	public const string BOOST_NAME_TRICK = "trick";

	/// <summary>
	/// Reason logged by update_ride_turnEnd when the cutback never reached the speed-check heading.
	/// </summary>
	public const string TURN_STEP_NONE = "none";


	public float x
	{
		get { return __x; }
		set { __x = value; }
	}

	/// <summary>
	/// The setter keeps y at 0.01 or above, so the rider never reaches or goes below the base of
	/// the wave.
	/// </summary>
	public float y
	{
		get { return __y; }
		set { __y = Mathf.Max(0.01f, value); }
	}

	public float z
	{
		get { return __z; }
		set { __z = value; }
	}

	public float rotationX
	{
		get;
		set;
	}

	/// <summary>
	/// The setter wraps into [0, 360): -10 gives -10 % 360 = -10, then +360 = 350; 370 gives 10.
	/// </summary>
	public float rotationY
	{
		get { return __rotationY; }
		set
		{
			__rotationY = value;
			__rotationY %= 360;

			if (__rotationY < 0)
			{
				__rotationY += 360;
			}
		}
	}

	public float rotationZ
	{
		get;
		set;
	}

	/// <summary>
	/// Clamped to 0..100; getBalance scales it to 0..1.
	/// </summary>
	protected float balance
	{
		get { return __balance; }
		set
		{
			__balance = Mathf.Clamp(value, 0, 100);
		}
	}

	/// <summary>
	/// True from the release of a turn (StopCutBackInCutback) until update_ride_turnEnd reaches its
	/// final angle; startTurning refuses while it is set.
	/// </summary>
	public bool isFinishingCutBack
    { 
        get; 
        protected set; 
    }
    
	protected int __currentState;

	protected YRRiderDisplay __riderDisplay;
	protected YRWaveCtrl __waveCtrl;
	protected YRCameraCtrl __cameraCtrl;

	protected float __x;
	private float __y;
	private float __z;
	protected float __rotationY;
	protected float __speed;
	/// <summary>
	/// Signed rate of change of x per second, from the ride projection or from the horizontal speed
	/// of an air arc.
	/// </summary>
	protected float __speedX;
	protected float __balance;

	/// <summary>
	/// Margin in wave units from either end of the wave model; crossing it makes isRiderOutOfBounds
	/// true.
	/// </summary>
	public static float X_MIN = 5f;



	public static float ROTATION_SPEED_FINISHING_CUT_BACK = 200f;



	/// <summary>
	/// Set at takeoff and cleared by the display through the ReleasePreTakeOff callback; takeoff
	/// rotation waits until it clears.
	/// </summary>
	protected bool __isPreTakeOff = false;

	protected bool __isTakeOff;
	protected bool __isBottomTakeOff = false;

	/// <summary>
	/// Barrel run state, zeroed by startBarrel and advanced by updateBarrelStatus; the depth bonus
	/// only ever rises within one barrel.
	/// </summary>
	protected bool __barrelIsGood = false;
	protected int __barrelDepth = BARREL_DEPTH_NONE;
	protected float __barrelLength = 0f;
	protected int __barrelDepthBonus = BARREL_DEPTH_NONE;
	protected float __barrelDepthDeepLength = 0f;
	protected float __barrelDepthSuperDeepLength = 0f;
	protected bool __barrelClaimBonus = false;
	protected float __barrelClaimLength = 0f;

	protected bool __isCrouching = false;
	protected bool __isFallingAir = false;
	protected bool __isGoingLeft = false;
	protected bool __isStalling = false;

	/// <summary>
	/// Two neighbouring wave columns fetched by getColomnsData; __currentColomnData is interpolated
	/// between them at the rider's x.
	/// </summary>
	protected YRColomnData __currentColomnData;
	protected YRColomnData[] __columnsDataBuf;

	public static float LATE_TAKE_OFF_MIN_HOLLOW = 4f;
	public static float LATE_TAKE_OFF_MIN_STATEANDTIME = 2.85f;

	/// <summary>
	/// Cutback progress; __sensRotCutBack is -1 for right and +1 for left while turning, and is
	/// negated on release.
	/// </summary>
	protected bool __finishingCutBack2 = false;
	protected bool __cutBack2ndPart = false;
	protected bool __cutBackLimitPassed = false;
	protected float __destRotCutBack = 90f;
	protected float __sensRotCutBack;

	/// <summary>
	/// Phase flags set by CutbackRight and CutbackLeft; speed-check and full decide the reason
	/// logged when the turn ends.
	/// </summary>
	public bool cutbackTopReached = false;
	public bool cutbackVerticalReached = false;
	public bool cutbackBackReached = false;
	public bool cutbackSpeedCheckReached = false;
	public bool cutbackFullReached = false;

	protected YRGerbesManager __gerbesManager;
	protected YRCutbackGerbesManager __cutbackGerbesManager;
	protected YRParticleManager __recepGerbesManager;
	protected YRParticleManager __jumpGerbesManager;
	public static bool GERBES_ACTIVEES = true;
	public static float RECEP_NB_PARTICULES = 300f;
	public static float CUTBACK_NB_PARTICULES = 250f;
	public static float TRICKS_NB_PARTICULES = 250f;

	protected YREngineRunLog __runLog = null;

	protected YRTurn __currentTurn = null;
	protected YRTurnCtrl __turnCtrl;
	protected float __turnTiming = 0f;

	protected YRTrick __currentTrick = null;
	protected YRTrickAnimation __trickAnimation = null;
	protected float __trickTiming = 0f;

	/// <summary>
	/// Snapshot taken in launchTrick so trick and landing updates can interpolate speed and balance
	/// from start toward start minus loss.
	/// </summary>
	protected float __trickStartSpeed = 0f;
	protected float __trickSpeedLoss = 0f;
	protected float __trickStartBalance = 0f;
	protected float __trickBalanceLoss = 0f;

	protected float __trickDt = 0f;
	protected float __trickLength = 0f;

	protected YRAir __currentAir = null;

	protected float __landingDt = 0f;
	protected float __landingLength = 0f;

	protected bool __inCutBack = false;
	protected float __slowingDownTime = 0f;

	protected Dictionary<string, YRTrick> __tricks;
	protected Dictionary<string, YRTurn> __turns;
    /// <summary>
    /// isTrickAvailable treats null as allow-all and checks membership otherwise, so the empty list
    /// built by the constructor blocks every trick until setAvailableTricks is called.
    /// </summary>
    protected List<string> __availableTricks;

	/// <summary>
	/// -1 means no takeoff yet; getTravelingCoef returns 0 while it holds.
	/// </summary>
	protected float __takeOffTime = -1;

	/// <summary>
	/// Multipliers clamped to 0..1 by setBoosts; they scale barrel balance loss, trick losses and
	/// the speed decay during turns.
	/// </summary>
	protected float __boostTube = 1f;
	protected float __boostTrick = 1f;

	/// <summary>
	/// Returned by update; false after resetRider and true again once fall runs.
	/// </summary>
	protected bool __stopPlaying = true;

    protected ParticleEmitter __lightTrail;

    #endregion

    /// <summary>
    /// Scene objects are looked up by name, so the emitters and the light trail path must exist
    /// when this runs; the particle managers are only built if GERBES_ACTIVEES is true at
    /// construction.
    /// </summary>
    public YRRiderCtrl(YRCameraCtrl _cameraCtrl)
	{
		__runLog = new YREngineRunLog();

		__cameraCtrl = _cameraCtrl;

		__currentColomnData = new YRColomnData();
		__columnsDataBuf = new YRColomnData[2];
		__columnsDataBuf[0] = new YRColomnData();
		__columnsDataBuf[1] = new YRColomnData();

		if (GERBES_ACTIVEES)
		{
			createGerbesManager();
            
			__cutbackGerbesManager = new YRCutbackGerbesManager(GameObject.Find("CutbackEmitter"), 15, 2f);
			__recepGerbesManager = new YRParticleManager(GameObject.Find("RecepEmitter"), 4, 2f);
			__jumpGerbesManager = new YRParticleManager(GameObject.Find("JumpEmitter"), 4, 2f);
		}

        // Automatic emission is off; EmitNewTrailParticles emits one particle per frame by hand.
        __lightTrail = GameObject.Find("Engine/Environment/TrailParticles/LightTrail").GetComponent<ParticleEmitter>();
        __lightTrail.emit = false;

        initZonesData();

        __tricks = new Dictionary<string, YRTrick>();
		__turns = new Dictionary<string, YRTurn>();
        __availableTricks = new List<string>();

		__turnCtrl = new YRTurnCtrl();

        YRSummerSound.Instance.Rider_Init(this, __cameraCtrl);
		// Sound is initialised with this rider before the state is set to waiting.
		__currentState = STATE_WAITING;
	}

	public void addLogListener(YREngineRunListener _listener)
	{
		__runLog.addListener(_listener);
	}

	public int getCurrentState()
	{
		return __currentState;
	}

	public void startPaddling()
	{
		if (__currentState != STATE_WAITING)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't start paddling because we're not in WAITING state. Current state is:" + __currentState);
			return;
		}

		__currentState = STATE_PADDLING;

		if (__riderDisplay != null)
		{
			__riderDisplay.startPaddling();
		}

		// The wave side is read only for the log; it does not change the rider.
		int waveSide = __waveCtrl.getWaveSide();
		__runLog.startPaddling(waveSide);
	}
	
	/// <summary>
	/// Each frame pins the rider to the wave's start x, half a metre (in world units) below the
	/// crest, at takeoff speed, until columns exist for that x. Pitch follows the face fully, while
	/// roll is damped to a tenth. Foam starting before takeoff ends the run with
	/// FALL_TYPE_TAKEOFF_NOCMD.
	/// </summary>
	protected void update_paddling()
	{
		x = __waveCtrl.getXDepart();
		bool columnOk = updateColomns();
		if (!columnOk)
		{
			return; // Wait for waveModel changes
		}

		y = __currentColomnData.yMax - 0.5f * YRWaveDisplay.METERS_TO_WORLD;
		__speed = SPEED_TAKEOFF;
		__speedX = 0;
		updateZAndRotation(1f, 0.1f);
		if (__riderDisplay != null)
		{
			__riderDisplay.setRotations(rotationX, rotationY, rotationZ, rotationY);
		}

		if (__currentColomnData.whiteWashHasStarted())
		{
			fall(FALL_TYPE_TAKEOFF_NOCMD);
		}
	}

	/// <summary>
	/// Valid only while paddling. It fixes the riding direction, chooses a normal or bottom
	/// takeoff, sets takeoff speed and stamps realtime for the camera traveling coefficient.
	/// </summary>
	public void doTakeoff(int _direction, int _type)
	{
		if (__currentState != STATE_PADDLING)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't start takeoff because we're not in PADDLING state. Current state is:" + __currentState);
			return;
		}

		__currentState = STATE_TAKINGOFF;

		__isGoingLeft = _direction == TAKEOFF_DIRECTION_LEFT;
		__riderDisplay.setRidingDirection(__isGoingLeft);

		bool isLate = isTakeOffLate();
        if (isLate)
        {
            _type = TAKEOFF_TYPE_LATE;
            takeoffLate();
        }
        else
        {
			__isBottomTakeOff = _type == TAKEOFF_TYPE_BOTTOM;

			__isTakeOff = true;
			__isPreTakeOff = true;
			// ReleasePreTakeOff is handed to the display as a callback; until it fires,
			// update_takeoff applies physics but no rotation.
			__riderDisplay.startPreTakeOff(ReleasePreTakeOff, __isBottomTakeOff);
			setSpeed(CALIBRATION_SPEED_TAKEOFF);
			__takeOffTime = Time.realtimeSinceStartup;
        }
        
		// The log gets the column height and hollow scaled by getWaveTime, which lies in 0..1.
		__runLog.startTakeoff(_direction, _type, getHeight(), getHollow() * getWaveTime());
	}

	protected bool isTakeOffLate()
	{
		bool isLate = false;

		return isLate;
	}

    protected void takeoffLate()
    {
		Vector3 riderPos = __riderDisplay.getPosition();
		Vector3 riderRotationRaw = __riderDisplay.getRealRotations();

		float heightImpact = 1f;
		float curlImpact = 2f * getHollow() * 0.2f;
		float v0 = __speed * 0.8f;

		float degreesOnYAxis;
		if (__isGoingLeft)
		{
			degreesOnYAxis = (rotationY - 270f) / CALIBRATION_ROTATION_MAX_UP;
		}
		else
		{
			degreesOnYAxis = (rotationY - 90f) / CALIBRATION_ROTATION_MAX_UP;
		}

		float vRot = degreesOnYAxis * 26f;
		curlImpact *= 0.1f;

		__currentAir = new YRAir(riderPos.x, riderPos.y, riderPos.z, v0, heightImpact, curlImpact, vRot, rotationY, rotationZ, riderRotationRaw, __riderDisplay.getQuaternion(), new Vector3(x, y, z));
		__currentAir.predictLanding(__waveCtrl, __isGoingLeft, 0f);

		float duration = __currentAir.predictedDt - __currentAir.dt;
		__riderDisplay.launchLateTakeOff(duration);
	}

	public void ReleasePreTakeOff()
	{
		__isPreTakeOff = false;
	}

	/// <summary>
	/// Returns to riding; any later direction changes go through changeRotation.
	/// </summary>
	protected void endTakeoff()
	{
		__currentState = STATE_RIDING;
		__isTakeOff = false;
		__isBottomTakeOff = false;
		__riderDisplay.endTakeOff();
	}

	/// <summary>
	/// Steers the heading at CALIBRATION_ROTATION_SPEED degrees per second, clamped to 45..135
	/// going right or 225..315 going left with the default limits. _force lets boundary handling
	/// steer outside RIDING, but it is dropped during turns and ride tricks, and any pending trick
	/// blocks steering. The multiplier becomes _analogicValue only when _useAnalogicInput is false.
	/// </summary>
	public void changeRotation(int _direction, float _dt, bool _useAnalogicInput = true, float _analogicValue = 1f, bool _force = false)
	{
		if (__currentState == STATE_TURNING || __currentState == STATE_DOINGTRICK_RIDE)
		{
			_force = false;
		}

		if (__currentState != STATE_RIDING && !_force)
		{
			return;
		}

		if (__currentTrick != null)
		{
			return;
		}

		// Example going right: rotationY 100, dt 0.1 gives 100 + 150*0.1 = 115; a value past 135
		// is clamped back to 135.
		if (_direction == YRRiderCtrl.RIDING_DIRECTION_UP)
		{
			float analogicMultiplier = 1f;
			if (!_useAnalogicInput)
			{
				analogicMultiplier = _analogicValue;
			}

			if (!__isGoingLeft)
			{
				rotationY += CALIBRATION_ROTATION_SPEED * analogicMultiplier * _dt;
				if (rotationY > 90 + CALIBRATION_ROTATION_MAX_UP)
				{
					rotationY = 90 + CALIBRATION_ROTATION_MAX_UP;
				}
			}
			else
			{
				rotationY -= CALIBRATION_ROTATION_SPEED * analogicMultiplier * _dt;
				if (rotationY < 270 - CALIBRATION_ROTATION_MAX_UP)
				{
					rotationY = 270 - CALIBRATION_ROTATION_MAX_UP;
				}
			}
		}
		else if (_direction == YRRiderCtrl.RIDING_DIRECTION_DOWN)
		{
			float analogicMultiplier = 1f;
			if (!_useAnalogicInput)
			{
				analogicMultiplier = _analogicValue;
			}

			if (__isGoingLeft)
			{
				rotationY += CALIBRATION_ROTATION_SPEED * analogicMultiplier * _dt;
				if (rotationY > 270 + CALIBRATION_ROTATION_MAX_DOWN)
				{
					rotationY = 270 + CALIBRATION_ROTATION_MAX_DOWN;
				}
			}
			else
			{
				rotationY -= CALIBRATION_ROTATION_SPEED * analogicMultiplier * _dt;
				if (rotationY < 90 - CALIBRATION_ROTATION_MAX_DOWN)
				{
					rotationY = 90 - CALIBRATION_ROTATION_MAX_DOWN;
				}
			}
		}
	}

	/// <summary>
	/// Claiming is refused while a trick waits to launch, because update_ride would start that
	/// trick first.
	/// </summary>
	public void startClaiming()
	{
		if (__currentState != STATE_RIDING)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't claim because we're not in RIDING state. Current state is:" + __currentState);
			return;
		}

        if (__currentTrick != null)
        {
            Debug.LogWarning("[YRRiderCtrl] Can't claim because we're waiting to launch a TRICK");
            return;
        }

		__currentState = STATE_CLAIMING;

		__riderDisplay.startClaim();
		if (CALIBRATION_CLAIM_FORCE_ANGLE)
		{
			if (__isGoingLeft)
			{
				rotationY = 270 + CALIBRATION_CLAIM_ANGLE;
			}
			else
			{
				rotationY = 90 - CALIBRATION_CLAIM_ANGLE;
			}
		}
		else
		{
			// The universal angle is the deviation from straight, positive toward the top, so one
			// clamp works for both directions.
			float universalAngle;
			universalAngle = getUniversalAngle();
			float clampedAngle = Mathf.Clamp(universalAngle, CALIBRATION_CLAIM_ANGLE_MIN, CALIBRATION_CLAIM_ANGLE_MAX);
			setUniversalAngle(clampedAngle);
		}

		__runLog.startClaim();
	}

	/// <summary>
	/// The claim timer is zeroed so the claim bonus needs a fresh BARREL_LENGTH_CLAIM of claiming.
	/// </summary>
	public void stopClaiming()
	{
		if (__currentState != STATE_CLAIMING)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't stop claiming because we're not in CLAIMING state. Current state is:" + __currentState);
			return;
		}

		__currentState = STATE_RIDING;

		__barrelClaimLength = 0f;

		__riderDisplay.stopClaim();

		__runLog.stopClaim();
	}

	/// <summary>
	/// The slowing-down timer restarts so the stall voice cue in update_ride fires once per stall.
	/// </summary>
	public void startStalling()
	{
		if (__currentState != STATE_CLAIMING && __currentState != STATE_RIDING)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't start stalling because we're not in RIDING or CLAIMING state. Current state is:" + __currentState);
			return;
		}

        if (__currentTrick != null)
        {
            Debug.LogWarning("[YRRiderCtrl] Can't stall because we're waiting to launch a TRICK");
            return;
        }

        __slowingDownTime = 0f;
        __isStalling = true;
	}

	public void stopStalling()
	{
		__isStalling = false;
	}

	public bool isStalling()
	{
		return __isStalling;
	}

	/// <summary>
	/// Exit is a fall of type exit; it is ignored while waiting or already falling.
	/// </summary>
	public void doExit()
	{
		if (__currentState == STATE_FALLING || __currentState == STATE_WAITING)
		{
			return;
		}

		fall(FALL_TYPE_EXIT);
	}

	protected YRTurn findTurn(string _code)
	{
        if (__turns.ContainsKey(_code))
        {
            return __turns[_code];
        }

		return null;
	}

	/// <summary>
	/// Timing is scored from the rider's state before the switch to TURNING. InitCutback then takes
	/// the heading from the display and puts the turn controller into its start phase.
	/// </summary>
	public void startTurning(string _turn)
	{
		if (__currentState != STATE_RIDING)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't start turning because we're not in RIDING state. Current state is:" + __currentState);
			return;
		}

		if (isFinishingCutBack)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't start turning because we're already finishing to turn!");
			return;
		}

        if (__currentTrick != null)
        {
            Debug.LogWarning("[YRRiderCtrl] Can't turn because we're waiting to launch a TRICK");
            return;
        }

        __currentTurn = findTurn(_turn);
		if (__currentTurn == null)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't turn because we can't find the turn '" + _turn + "'");
			return;
		}

		__turnTiming = calculateManeuverTiming(__currentTurn);

		__currentState = STATE_TURNING;

		__runLog.turnStart(__currentTurn.getCode(), __turnTiming);
		// CUTBACK START - to give to FSM in enter state (Takeoff end)
		InitCutback();
		InitCutbackFSM();
	}

	/// <summary>
	/// Releasing the turn begins the finishing rotation; if it is already finishing, the call does
	/// nothing.
	/// </summary>
	public void stopTurning()
	{
		if (__currentState != STATE_TURNING)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't stop turning because we're not in TURNING state. Current state is:" + __currentState);
			return;
		}

		if (!isFinishingCutBack)
		{
			// CUTBACK END - to give to FSM
			__turnCtrl.SetBool("Release", true);
			StopCutBackInCutback();
		}
	}
	/// <summary>
	/// +++ Cutback Methods +++
	/// </summary>

	public void InitCutback()
    {
		__isStalling = false;
		stopCrouching();

		isFinishingCutBack = false;
		__finishingCutBack2 = false;
		__cutBackLimitPassed = false;

		cutbackTopReached = false;
		cutbackVerticalReached = false;
		cutbackBackReached = false;
		cutbackSpeedCheckReached = false;
		cutbackFullReached = false;

		rotationY = __riderDisplay.getRealRotations().y;

		__inCutBack = true;

		//CUTBACK I - Condition for FSM
		CBStartPhase();

		if (GERBES_ACTIVEES)
		{
			__cutbackGerbesManager.start();
		}
		__riderDisplay.cutBack();
	}
	/// <summary>
	/// Used for a right-going rider, whose heading falls each frame: top is reached at 90 or below,
	/// vertical once it wraps into (180, 360], and back at 280, where it is held. The return value
	/// is 1 minus the heading's offset through a half turn; for example 300 gives 1 - (30 %
	/// 180)/180 ≈ 0.83 and 45 gives 1 - 135/180 = 0.25.
	/// </summary>
	protected float CutbackRight(float _dt)
	{
		__sensRotCutBack = -1f;

		// Speed-check marks the heading at or below 45 after top; full additionally needs vertical
		// and a heading at or below 315 after the wrap.
		if (cutbackTopReached)
		{
			if (!cutbackSpeedCheckReached && rotationY <= 45f)
			{
				cutbackSpeedCheckReached = true;
			}

			if (cutbackVerticalReached && cutbackSpeedCheckReached && !cutbackFullReached && rotationY <= 315f)
			{
				cutbackFullReached = true;
			}
		}

		float destAngle = 280f; //in angle.
		float topReachedAngle = 90f;

		if (rotationY <= topReachedAngle && !cutbackTopReached) {

			//CUTBACK II
			__turnCtrl.SetBool("Start", false);
			__turnCtrl.SetBool("TopReached", true);

			cutbackTopReached = true;
		}
		else if (rotationY > 180 && rotationY <= 360 && !__cutBack2ndPart)
		{
			//CUTBACK II
			__turnCtrl.SetBool("TopReached", false);
			__turnCtrl.SetBool("VerticalReached", true);

			cutbackVerticalReached = true;
			__cutBack2ndPart = true;
			__riderDisplay.cutBack();
		}
		else if (cutbackVerticalReached && rotationY <= destAngle)
		{
			//CUTBACK III
			__turnCtrl.SetBool("VerticalReached", false);
			__turnCtrl.SetBool("BackReached", true);

			cutbackBackReached = true;
			rotationY = destAngle;
		}

		float cutbackCoef = 0f;
		if (rotationY > 180f)
		{
			cutbackCoef = 1f - ((rotationY - 270f) % 180f) / 180f;
		}
		else
		{
			cutbackCoef = 1f - ((rotationY + 90f) % 180f) / 180f;
		}

		return cutbackCoef;
	}

	/// <summary>
	/// Mirror of CutbackRight for a left-going rider, whose heading rises: top at 270 or above,
	/// vertical after wrapping into [0, 180), and back at 80, where it is held. The coefficient is
	/// not inverted; for example 300 gives (30 % 180)/180 ≈ 0.17.
	/// </summary>
	protected float CutbackLeft(float _dt)
	{
		__sensRotCutBack = 1f;

		if (cutbackTopReached)
		{
			if (!cutbackSpeedCheckReached && rotationY >= 315f)
			{
				cutbackSpeedCheckReached = true;
			}

			if (cutbackVerticalReached && cutbackSpeedCheckReached && !cutbackFullReached && rotationY >= 45f)
			{
				cutbackFullReached = true;
			}
		}

		float dest = 80f;
		float fromReachedAngle = 270f;

		if (rotationY >= fromReachedAngle && !cutbackTopReached) {

			//CUTBACK II
			__turnCtrl.SetBool("Start", false);
			__turnCtrl.SetBool("TopReached", true);

			cutbackTopReached = true;
		}
		else if (cutbackTopReached && rotationY < 180 && rotationY >= 0 && !__cutBack2ndPart)
		{
			//CUTBACK II
			__turnCtrl.SetBool("TopReached", false);
			__turnCtrl.SetBool("VerticalReached", true);

			cutbackVerticalReached = true;
			__cutBack2ndPart = true;
			__riderDisplay.cutBack();
		}
		else if (cutbackVerticalReached && rotationY < 180 && rotationY >= dest)
		{
			//CUTBACK III
			__turnCtrl.SetBool("VerticalReached", false);
			__turnCtrl.SetBool("BackReached", true);

			cutbackBackReached = true;
			rotationY = dest;
		}

		float cutbackCoef = 0f;
		if (rotationY > 180f)
		{
			cutbackCoef = (((rotationY - 270f) % 180f) / 180f);
		}
		else
		{
			cutbackCoef = (((rotationY + 90f) % 180f) / 180f);
		}

		return cutbackCoef;
	}

	/// <summary>
	/// Runs on release. The rotation sense flips and the target is 50 if vertical was reached,
	/// otherwise 90, mirrored to 310 or 270 going left. The top, vertical and back flags clear, but
	/// speed-check and full stay so update_ride_turnEnd can pick the logged reason.
	/// </summary>
	private void StopCutBackInCutback()
    {
		__inCutBack = false;
        __cutBack2ndPart = false;
		isFinishingCutBack = true;
		__sensRotCutBack *= -1f;
		
		if (cutbackBackReached)
		{
			__finishingCutBack2 = true;
		}

		if (cutbackVerticalReached)
		{
            __cutBackLimitPassed = true;
            __destRotCutBack = 50f;
		}
		else
        {
			__destRotCutBack = 90f;
		}

		if (__isGoingLeft)
		{
			__destRotCutBack = 360f - __destRotCutBack;
		}
		
		cutbackTopReached = false;
		cutbackVerticalReached = false;
		cutbackBackReached = false;
	}

	/// <summary>
	/// Turns the universal angle toward -15 at ROTATION_SPEED_FINISHING_CUT_BACK degrees per second
	/// and snaps once it crosses. For example, from 40 with 20 degrees per step it goes 20, 0, then
	/// -20 crosses and snaps to -15. On arrival the turn ends, riding resumes and the reason is
	/// logged, with full ranked above speed-check above none.
	/// </summary>
	protected void update_ride_turnEnd(float _dt)
	{
		bool rotationEndReached = false;
		float angleDest = -15f;
		float universalAngle = getUniversalAngle();
		float dgreesToTurnThisStep = ROTATION_SPEED_FINISHING_CUT_BACK * _dt;

		if (universalAngle > angleDest)
		{
			universalAngle -= dgreesToTurnThisStep;

			if (universalAngle <= angleDest)
			{
				rotationEndReached = true;
			}
		}
		else
		{
			universalAngle += dgreesToTurnThisStep;

			if (universalAngle >= angleDest)
			{
				rotationEndReached = true;
			}
		}

		if (rotationEndReached)
		{
			universalAngle = angleDest;
		}

		setUniversalAngle(universalAngle);

		if (rotationEndReached)
		{
			isFinishingCutBack = false;
			if (GERBES_ACTIVEES)
			{
				__cutbackGerbesManager.stop();
			}
			__riderDisplay.stopCutBack();

			//CUTBACK END
			__turnCtrl.SetBool("RotationEndReached", true);
			__currentState = STATE_RIDING;

			string reason = TURN_STEP_NONE;
			if (cutbackFullReached)
			{
				reason = "cutback_full";
			}
			else if (cutbackSpeedCheckReached)
			{
				reason = "cutback_speedcheck";
			}
			__runLog.turnDone(__currentTurn.getCode(), reason, __turnTiming);

			ResetCutbackFSM();
		}
	}

	/// <summary>
	/// Puts every controller flag into a known state; called when a turn starts and on resetRider.
	/// </summary>
	public void InitCutbackFSM()
    {
		__turnCtrl.SetBool("Release", true);
		__turnCtrl.SetBool("AngleMax", true);
		__turnCtrl.SetBool("TopReached", false);
		__turnCtrl.SetBool("VerticalReached", false);
		__turnCtrl.SetBool("Start", false);
		__turnCtrl.SetBool("End", false);
		__turnCtrl.SetBool("BackReached", false);
		__turnCtrl.SetBool("RotationEndReached", false);
	}

	public void ResetCutbackFSM()
	{
		//Reset Controller
		__turnCtrl.SetBool("Release", true);
	}

    /// <summary>
    /// Maps the controller flags to display phases: while held, the phase advances to the next
    /// milestone; once released, it ends short before vertical and full from vertical or back
    /// onwards.
    /// </summary>
    public void UpdateCutbackFSM(float _dt)
	{
		if (__turnCtrl.GetBool("Start"))
		{
			if (!__turnCtrl.GetBool("Release"))
			{
				__riderDisplay.setCutbackPhase("ToTop");
			}
			else
			{
				__riderDisplay.setCutbackPhase("ToShortEnd");
			}
		}
		else if (__turnCtrl.GetBool("TopReached"))
		{
			if (!__turnCtrl.GetBool("Release"))
			{
				__riderDisplay.setCutbackPhase("ToVertical");
			}
			else
			{
				__riderDisplay.setCutbackPhase("ToShortEnd");
			}
		}
		else if (__turnCtrl.GetBool("VerticalReached"))
		{
			if (!__turnCtrl.GetBool("Release"))
			{
				__riderDisplay.setCutbackPhase("ToBack");
			}
			else
			{
				__riderDisplay.setCutbackPhase("ToFullEnd");
			}
		}
        else if (__turnCtrl.GetBool("BackReached"))
        {
            if (__turnCtrl.GetBool("Release"))
            {
                __riderDisplay.setCutbackPhase("ToFullEnd");
            }
        }
        else if (__turnCtrl.GetBool("Exit"))
		{
			CBExitPhase();
		}
	}

	/// <summary>
	/// Raises Start and clears Release, so UpdateCutbackFSM reports the held ToTop phase until top
	/// is reached.
	/// </summary>
	public void CBStartPhase()
	{
        __turnCtrl.SetBool("Start", true);
		__turnCtrl.SetBool("Release", false);
		
		//Reset Controller
		__turnCtrl.SetBool("TopReached", false);
		__turnCtrl.SetBool("VerticalReached", false);
		__turnCtrl.SetBool("BackReached", false);
		__turnCtrl.SetBool("RotationEndReached", false);
    }

	public void CBExitPhase()
	{
		__turnCtrl.SetBool("TopReached", false);
		__turnCtrl.SetBool("VerticalReached", false);
		__turnCtrl.SetBool("BackReached", false);
		__turnCtrl.SetBool("RotationEndReached", false);

		__turnCtrl.SetBool("End", true);
	}
	/// <summary>
	/// --- Cutback Methods ---
	/// </summary>

	public bool isGoingLeft()
	{
		return __isGoingLeft;
	}

	public float getSpeed()
	{
		return __speed;
	}

	/// <summary>
	/// The 1 floor means no speed path can stop the rider completely; for example 0.2 becomes 1.
	/// </summary>
	public void setSpeed(float _speed)
	{
		__speed = Mathf.Clamp(_speed, 1f, CALIBRATION_SPEED_MAX);
	}

	/// <summary>
	/// Returns every kinematic, barrel, trick and cutback field to its start value and clears
	/// __stopPlaying so update reports the run as live.
	/// </summary>
	public void resetRider()
	{
		if (__riderDisplay != null)
		{
			__riderDisplay.initAnimState();
		}

		x = 0f;
		y = 0f;
		z = 0f;
		rotationX = 0f;
		rotationY = 0f;
		rotationZ = 0f;
		__speed = 0f;
		__speedX = 0f;
		balance = 100f;

		__isStalling = false;

		stopCrouching();
		setBarrelDepth(BARREL_DEPTH_NONE);

		__takeOffTime = -1f;

		__stopPlaying = false;

		__currentTrick = null;
		__currentTurn = null;
		__inCutBack = false;
		isFinishingCutBack = false;
		__finishingCutBack2 = false;
		__cutBack2ndPart = false;
		__cutBackLimitPassed = false;
		__slowingDownTime = 0f;

		InitCutbackFSM();

		__currentState = STATE_WAITING;
	}

	public void createRiderDisplay()
	{
        __riderDisplay = new YRRiderDisplay_animCtrl();
    }

	public void setRiderDisplay(YRRiderDisplay _riderDisplay)
	{
		__riderDisplay = _riderDisplay;
	}

	/// <summary>
	/// Logs an error and leaves the manager null if the emitter object is absent.
	/// </summary>
	public void createGerbesManager()
	{
		GameObject emitterGameObject = GameObject.Find("GerbesEmitter");
		if (emitterGameObject == null)
		{
			Debug.LogError("[YRRiderCtrlBodyboard] Can't find 'GerbesEmitter'");
			return;
		}
		__gerbesManager = new YRGerbesManager(emitterGameObject, 15, 2f, 0f, 1.5f, 4f);
	}

    public void initZonesData()
    {
        YRZonesData.InitZonesBodyboard();
    }

	public void setBoosts(float _boostTube = 1f, float _boostTrick = 1f)
	{
		__boostTube = Mathf.Clamp01(_boostTube);
		__boostTrick = Mathf.Clamp01(_boostTrick);
	}

	/// <summary>
	/// Position runs before the column refresh, so barrel timers, particles and sound all see the
	/// columns at the final x of this frame.
	/// </summary>
	public virtual bool update(float _dt)
	{
		updatePosition(_dt);
		updateColomns();

		UpdateParticles(_dt);

        YRSummerSound.Instance.Rider_Update();

		updateBarrelStatus(_dt);

		__runLog.update(_dt);

		return __stopPlaying;
	}

	/// <summary>
	/// Accumulates time inside the barrel. Example at DEEP with dt 0.1: after 5 frames (0.5 s) the
	/// barrel is good and logged, after 10 frames the deep bonus is granted. Super-deep time also
	/// counts toward deep, and claim time only counts while claiming.
	/// </summary>
	protected void updateBarrelStatus(float _dt)
	{
		if (__barrelDepth >= BARREL_DEPTH_NORMAL)
		{
			__barrelLength += _dt;
			if (__barrelLength >= BARREL_MIN_LENGTH && !__barrelIsGood)
			{
				__barrelIsGood = true;
				__runLog.barrelIn(__barrelDepth);
			}

			if (__barrelDepth >= BARREL_DEPTH_DEEP)
			{
				__barrelDepthDeepLength += _dt;
				if (__barrelDepthDeepLength >= BARREL_LENGTH_DEEP)
				{
					activateBarrelBonusDepth(BARREL_DEPTH_DEEP);
				}
			}

			if (__barrelDepth == BARREL_DEPTH_SUPER_DEEP)
			{
				__barrelDepthSuperDeepLength += _dt;
				if (__barrelDepthSuperDeepLength >= BARREL_LENGTH_SUPER_DEEP)
				{
					activateBarrelBonusDepth(BARREL_DEPTH_SUPER_DEEP);
				}
			}

			if (__currentState == STATE_CLAIMING)
			{
				__barrelClaimLength += _dt;
				if (__barrelClaimLength >= BARREL_LENGTH_CLAIM)
				{
					activateBarrelBonusClaim();
				}
			}

			if (__barrelIsGood)
			{
				__runLog.updateBarrel(__barrelLength, __barrelDepthBonus, __barrelClaimBonus, getBarrelProgressionToDeep(), getBarrelProgressionToSuperDeep(), getBarrelProgressionToClaim());
			}
		}
	}

	/// <summary>
	/// Progress is 0 outside a barrel and 1 once the bonus is held; otherwise it is the share of
	/// required time spent, for example 0.4 s of 1 s gives 0.4.
	/// </summary>
	protected float getBarrelProgressionToDeep()
	{
		if (__barrelDepth < BARREL_DEPTH_NORMAL)
		{
			// Not in barrel so return 0
			return 0f;
		}

		if (__barrelDepthBonus >= BARREL_DEPTH_DEEP)
		{
			// Bonus already activated so return 1
			return 1f;
		}

		return Mathf.Clamp01(__barrelDepthDeepLength / BARREL_LENGTH_DEEP);
	}

	protected float getBarrelProgressionToSuperDeep()
	{
		if (__barrelDepth < BARREL_DEPTH_NORMAL)
		{
			// Not in barrel so return 0
			return 0f;
		}

		if (__barrelDepthBonus == BARREL_DEPTH_SUPER_DEEP)
		{
			// Bonus already activated so return 1
			return 1f;
		}

		return Mathf.Clamp01(__barrelDepthSuperDeepLength / BARREL_LENGTH_SUPER_DEEP);
	}

	protected float getBarrelProgressionToClaim()
	{
		if (__barrelDepth < BARREL_DEPTH_NORMAL)
		{
			// Not in barrel so return 0
			return 0f;
		}

		if (__barrelClaimBonus)
		{
			// Bonus already activated so return 1
			return 1f;
		}

		return Mathf.Clamp01(__barrelClaimLength / BARREL_LENGTH_CLAIM);
	}

	/// <summary>
	/// Claiming shares the ride update; waiting has no branch, so the rider stays put.
	/// </summary>
	public void updatePosition(float _dt)
	{
		switch (__currentState)
		{
			case STATE_PADDLING:
				update_paddling();
				break;

			case STATE_TAKINGOFF:
				if (__isBottomTakeOff)
				{
					update_takeoffBottom(_dt);
				}
				else
				{
					update_takeoff(_dt);
				}
				break;

			case STATE_RIDING:
			case STATE_CLAIMING:
				update_ride(_dt);
				break;

			case STATE_TURNING:
				update_ride_turn(_dt);
				break;

			case STATE_DOINGTRICK_RIDE:
				update_trick_ride(_dt);
				break;

			case STATE_DOINGTRICK_AIR:
				update_trick_air(_dt);
				break;

			case STATE_LANDING:
				update_landing(_dt);
				break;

			case STATE_FALLING:
				update_fall(_dt);
				break;
		}
	}

	/// <summary>
	/// Places the display at (y, z) and projects it onto the wave mesh. If no face is found, y
	/// drops by 0.1 per try until a face appears or y reaches 0.1. z then comes from the face
	/// plane, falling back to Z0_METERS on NaN or no face, and pitch and roll come from the face
	/// inclination scaled by the two coefficients.
	/// </summary>
	protected void updateZAndRotation(float _coefX = 1f, float _coefZ = 1f)
	{
		if (__riderDisplay == null)
		{
			z = YRWaveDisplay.Z0_METERS;
			return;
		}

		__riderDisplay.setRiderPosition(y, z);

		if (y > 0f)
		{
			Transform RiderTransform = __riderDisplay.getTransform();
			YRQuadFace3D f = __waveCtrl.GetProjectedFace(RiderTransform.position);

			while (f == null)
			{
				y -= 0.1f;
				if (y <= 0.1f)
				{
					break;
				}

				__riderDisplay.setRiderPosition(y, z);
				f = __waveCtrl.GetProjectedFace(RiderTransform.position);
			}

			if (f != null)
			{
				z = f.GetPositionOnPlane(RiderTransform.position).x;
				if (float.IsNaN(z))
				{
					z = YRWaveDisplay.Z0_METERS;
				}
				
				Vector2 inclinaison = f.getInclinaison();
				rotationX = inclinaison.x * _coefX;
				rotationZ = inclinaison.y * _coefZ;

				return;
			}
		}

		z = YRWaveDisplay.Z0_METERS;
	}

	/// <summary>
	/// After pre-takeoff ends, the heading turns by CALIBRATION_ROTATION_SPEED_TAKEOFF_NORMAL per
	/// second until it reaches 60, or 300 going left; from 0 at 120 degrees per second that takes
	/// about 0.5 s. Physics runs every frame, with strong pitch and half roll.
	/// </summary>
	protected void update_takeoff(float _dt)
	{
		bool takeoffEnd = false;

		if (!__isPreTakeOff)
		{
			float dgrees = CALIBRATION_ROTATION_SPEED_TAKEOFF_NORMAL * _dt;

			if (!__isGoingLeft)
			{
				rotationY += dgrees;
				if (rotationY >= CALIBRATION_TAKEOFF_NORMAL_ANGLE_DEST)
				{
					takeoffEnd = true;
				}
			}
			else
			{
				rotationY -= dgrees;
				if (rotationY <= 360 - CALIBRATION_TAKEOFF_NORMAL_ANGLE_DEST)
				{
					takeoffEnd = true;
				}
			}
		}

		update_takeoff_physics(_dt, 0.8f, 0.5f);

		if (takeoffEnd)
		{
			endTakeoff();
		}
	}

	/// <summary>
	/// Like update_takeoff, but rotation waits until the rider has dropped to
	/// CALIBRATION_TAKEOFF_BOTTOM_START_HEIGHT and aims for 70 or 290; pitch is mostly suppressed
	/// and roll kept.
	/// </summary>
	protected void update_takeoffBottom(float _dt)
	{
		bool takeoffEnd = false;
		if (!__isPreTakeOff && __isTakeOff && y <= CALIBRATION_TAKEOFF_BOTTOM_START_HEIGHT)
		{
			float dgrees = CALIBRATION_ROTATION_SPEED_TAKEOFF_BOTTOM * _dt;

			if (!__isGoingLeft)
			{
				rotationY += dgrees;
				if (rotationY >= CALIBRATION_TAKEOFF_BOTTOM_ANGLE_DEST)
				{
					takeoffEnd = true;
				}
			}
			else
			{
				rotationY -= dgrees;
				if (rotationY <= 360 - CALIBRATION_TAKEOFF_BOTTOM_ANGLE_DEST)
				{
					takeoffEnd = true;
				}
			}
		}

		update_takeoff_physics(_dt, 0.2f, 0.9f);

		if (takeoffEnd)
		{
			endTakeoff();
		}
	}

	/// <summary>
	/// Moves along the display's heading, with dy positive when the rider goes down. Gravity is
	/// applied with slow factor 1.5 so takeoff accelerates more gently than riding. Foam at or
	/// above the rider's height triggers the bottom-lip fall.
	/// </summary>
	protected void update_takeoff_physics(float _dt, float _coefX, float _coefZ)
	{
		Vector2 newXY = update_ride_calculateNewPosition(_dt);
		float dy = y - newXY.y;
		x = newXY.x;
		y = newXY.y;

		updateColomns();

		float speed = __speed;
		speed = update_ride_speedApplyGravity(speed, dy, 1.5f);
		speed = update_ride_speedApplyFriction(speed, _dt);
		setSpeed(speed);

		if (__currentColomnData.whiteWashHasStarted() && y <= __currentColomnData.zFinImpact)
		{
			fall(FALL_TYPE_TAKEOFF_BOTTOMLIP);
		}

		updateZAndRotation(_coefX, _coefZ);
		__riderDisplay.setRotations(rotationX, rotationY, rotationZ, rotationY);
	}

    /// <summary>
    /// The turning rate is lerped from 170 to 200 degrees per second by speed fraction; at speed 4
    /// of 8 it is 185. It stops once the controller reports back reached. Only 1% of the normal
    /// ride speed change is applied, minus a decay of 3 per second above speed 3 scaled by
    /// __boostTrick; at dt 0.02 that decay is 0.06.
    /// </summary>
    protected void update_ride_turn(float _dt)
    {
        float turnDirection = __isGoingLeft ? 1 : -1;

        float turnAngleSlow = 170;
        float turnAngleFast = 200;
        float currentSpeedNormalized = __speed / CALIBRATION_SPEED_MAX;

        if (isFinishingCutBack)
        {
            update_ride_turnEnd(_dt);
        }
        else
        {
            if (!__turnCtrl.GetBool("BackReached"))
            {
                rotationY += turnDirection * Mathf.Lerp(turnAngleSlow, turnAngleFast, currentSpeedNormalized) * _dt;
            }
            float cutbackCoef = 0f;
            if (__isGoingLeft)
            {
                cutbackCoef = CutbackLeft(_dt);
            }
            else
            {
                cutbackCoef = CutbackRight(_dt);
            }
            __runLog.updateTurn(cutbackCoef, __isGoingLeft);
        }

        float dy = update_ride_positionAndBarrel(_dt);

		float newSpeed = getNewRideSpeed(__speed, _dt, dy);
		float boostDegressByTime = __speed > 3f ? _dt * 3f : 0f;
		boostDegressByTime *= __boostTrick;
		newSpeed = __speed + (newSpeed - __speed) * 0.01f - boostDegressByTime;
		setSpeed(newSpeed);

		update_ride_balance(_dt);
		updateZAndRotation();

		update_ridingTurn_display(_dt);
	}

	/// <summary>
	/// At least 1 unit from both tube ends gives SUPER_DEEP, at least 0.5 gives DEEP, anything less
	/// NORMAL.
	/// </summary>
	protected int getBarrelDepth()
	{
        int depth = BARREL_DEPTH_NORMAL;

        float distToTubeDepthId = getTubeDepthDistance();
        
        if (distToTubeDepthId >= 1f)
        {
            depth = BARREL_DEPTH_SUPER_DEEP;
        }
        else if (distToTubeDepthId >= 0.5f)
        {
            depth = BARREL_DEPTH_DEEP;
        }

		return depth;
	}

    /// <summary>
    /// -10000 stands for "use the rider's own x".
    /// </summary>
    public float getTubeDeepness(float _x = -10000f)
    {
        if (_x == -10000f) _x = x;
        return __waveCtrl.getTubeDeepness(_x);
    }

    /// <summary>
    /// Maps tube-end indices onto display z from 6 down to -6 over 40 steps and returns the
    /// distance to the nearer end of the section containing the rider. Example: ends 10 and 20 give
    /// z 3 and 0, so a rider at z 1 gets min(2, 1) = 1. Outside every tube section it returns 0.
    /// </summary>
    public float getTubeDepthDistance()
    {
        float z = __riderDisplay.getPosition().z;
        List<int> tubeEnds = __waveCtrl.tubeEnds;
        List<bool> tubeSections = __waveCtrl.tubeSections;
        int end0;
        int end1;

        Vector3 end0Pos = new Vector3(0, 0f, 6f);
        Vector3 end1Pos = new Vector3(0, 0f, -6f);

        for (int t = 0; t < tubeSections.Count; t++)
        {
            if (tubeSections[t])
            {
                end0 = tubeEnds[t];
                end1 = tubeEnds[t + 1];
                Vector3 end0Position = Vector3.Lerp(end0Pos, end1Pos, end0 / 40f);
                Vector3 end1Position = Vector3.Lerp(end0Pos, end1Pos, end1 / 40f);
                if (z < end0Position.z && z > end1Position.z)
                {
                    float d0 = Mathf.Abs(z - end0Position.z);
                    float d1 = Mathf.Abs(z - end1Position.z);

                    return Mathf.Min(d0, d1);
                }
            }
        }
        return 0;
    }

	protected void startBarrelWhitewash()
	{
		__runLog.whiteWashIn();
	}

	protected void stopBarrelWhitewash()
	{
		__runLog.whiteWashOut();
	}

	/// <summary>
	/// Zeroes all barrel timers and bonuses so each barrel entry is scored on its own.
	/// </summary>
	protected void startBarrel()
	{
		__barrelIsGood = false;
		__barrelLength = 0f;
		__barrelDepthBonus = BARREL_DEPTH_NONE;
		__barrelDepthDeepLength = 0f;
		__barrelDepthSuperDeepLength = 0f;
		__barrelClaimBonus = false;
		__barrelClaimLength = 0f;
	}

	protected void activateBarrelBonusClaim()
	{
		__barrelClaimBonus = true;
	}

	protected void activateBarrelBonusDepth(int _depth)
	{
		if (__barrelDepthBonus < _depth)
		{
			__barrelDepthBonus = _depth;
		}
	}

	/// <summary>
	/// Dropping a level resets the timers of the deeper levels: going from SUPER_DEEP to DEEP
	/// clears only the super-deep timer, while dropping to NORMAL clears both.
	/// </summary>
	protected void changeBarrelDepth(int _newDepth)
	{
		if (_newDepth < __barrelDepth)
		{
			if (_newDepth < BARREL_DEPTH_SUPER_DEEP)
			{
				__barrelDepthSuperDeepLength = 0f;
			}

			if (_newDepth < BARREL_DEPTH_DEEP)
			{
				__barrelDepthDeepLength = 0f;
			}
		}

		__runLog.barrelDepth(_newDepth);
	}

	/// <summary>
	/// The exit is logged only for a barrel that lasted BARREL_MIN_LENGTH.
	/// </summary>
	protected void stopBarrel()
	{
		setBarrelDepth(BARREL_DEPTH_NONE);

		if (__barrelIsGood)
		{
			__runLog.barrelOut(__barrelLength, __barrelDepthBonus, __barrelClaimBonus);
		}
	}

	/// <summary>
	/// The display is told only on an actual change.
	/// </summary>
	protected void setBarrelDepth(int _newDepth)
	{
		if (__barrelDepth != _newDepth)
		{
			__barrelDepth = _newDepth;

			if (__riderDisplay != null)
			{
				__riderDisplay.updateBarrelDepth(__barrelDepth);
			}
		}
	}

	/// <summary>
	/// Classifies the rider's depth at height _y. Before foam, it is the tube depth if the rider is
	/// inside the barrel, otherwise NONE. Once foam has started, a rider already in the tube keeps
	/// a tube depth, and a rider outside it enters WHITEWASH and stays there. The foam and barrel
	/// start, stop and change events are raised from the old and new depths before the new depth is
	/// stored.
	/// </summary>
	protected void update_ride_barrelDepth(float _y)
	{
		int newDepth = BARREL_DEPTH_NONE;

		bool isBarrel = __currentColomnData.barrelHasStarted();
		bool isWhiteWash = __currentColomnData.whiteWashHasStarted();
		if (isBarrel)
		{
			bool isRiderInBarrel = __currentColomnData.isRiderInBarrel(_y);

			if (!isWhiteWash)
			{
				if (isRiderInBarrel)
				{
					newDepth = getBarrelDepth();
				}
				else
				{
					newDepth = BARREL_DEPTH_NONE;
				}
			}
			else if (__barrelDepth > BARREL_DEPTH_NONE)
			{
				newDepth = getBarrelDepth();
			}
			else if (__barrelDepth == BARREL_DEPTH_WHITEWASH)
			{
				newDepth = BARREL_DEPTH_WHITEWASH;
			}
			else if (__barrelDepth == BARREL_DEPTH_NONE)
			{
				if (isRiderInBarrel)
				{
					newDepth = getBarrelDepth();
				}
				else
				{
					newDepth = BARREL_DEPTH_WHITEWASH;
				}
			}
		}

		if (__barrelDepth == BARREL_DEPTH_WHITEWASH && newDepth != BARREL_DEPTH_WHITEWASH)
		{
			stopBarrelWhitewash();
		}
		else if (__barrelDepth != BARREL_DEPTH_WHITEWASH && newDepth == BARREL_DEPTH_WHITEWASH)
		{
			startBarrelWhitewash();
		}

		if (__barrelDepth >= BARREL_DEPTH_NORMAL)
		{
			if (newDepth < BARREL_DEPTH_NORMAL)
			{
				stopBarrel();
			}
			else if (newDepth != __barrelDepth)
			{
				changeBarrelDepth(newDepth);
			}
		}
		else if (__barrelDepth < BARREL_DEPTH_NORMAL && newDepth >= BARREL_DEPTH_NORMAL)
		{
			startBarrel();
		}

		setBarrelDepth(newDepth);
	}

    /// <summary>
    /// Keeps y between 0.1 and 0.1 below the crest. In foam, a rider inside the barrel is kept
    /// above the foam impact, while one outside is kept under the impact with floor 0. Touching the
    /// ceiling steers down if y is above 0.2, touching the floor steers up, both forced. Example:
    /// yMax 2.0 gives a ceiling of 1.9, so y 1.95 becomes 1.89.
    /// </summary>
    protected float update_ride_forceYInBoundaries(float _y, float _dt)
    {
        float yMax = __currentColomnData.yMax - 0.1f;
        float yMin = 0.1f;

        if (__currentColomnData.whiteWashHasStarted())
        {
            if (__barrelDepth > YRRiderCtrl.BARREL_DEPTH_NONE)
            {
                yMin = __currentColomnData.zFinImpact + 0.1f;
            }
            else
            {
                yMax = __currentColomnData.zImpact - 0.2f;
                yMin = 0f;
            }
        }

        if (yMax < yMin)
        {
            yMax = yMin;
        }

        if (_y >= yMax)
        {
            _y = yMax - 0.01f;
            if (_y > 0.2f)
            {
                changeRotation(RIDING_DIRECTION_DOWN, _dt, false, 1f, true);
            }
        }
        else if (_y <= yMin)
        {
            _y = yMin;
            changeRotation(RIDING_DIRECTION_UP, _dt, false, 1f, true);
        }

        checkCrouchingState(_y);

        return _y;
    }

	/// <summary>
	/// The depth test excludes foam only; the rider crouches when within the threshold of the lip,
	/// for example height 2 and y 1.8 gives 0.2 &lt;= 0.3.
	/// </summary>
	protected void checkCrouchingState(float _y)
	{
		bool mustCrouch = false;

		if (__barrelDepth >= YRRiderCtrl.BARREL_DEPTH_NONE && __currentColomnData.lipCanHitYou())
		{
			float distToLip = __currentColomnData.height - _y;
			if (distToLip <= CALIBRATION_CROUCH_THRESHOLD)
			{
				mustCrouch = true;
			}
		}

		setCrouchingState(mustCrouch);
	}

	protected void setCrouchingState(bool _mustCrouch)
	{
		if (!__isCrouching && _mustCrouch)
		{
			startCrouching();
		}
		else if(__isCrouching && !_mustCrouch)
		{
			stopCrouching();
		}
	}

	protected void startCrouching()
	{
		__isCrouching = true;

		if (__riderDisplay != null)
		{
			__riderDisplay.startCrouching();
		}
	}

	protected void stopCrouching()
	{
		__isCrouching = false;

		if (__riderDisplay != null)
		{
			__riderDisplay.stopCrouching();
		}
	}

	/// <summary>
	/// Updates speed squared by k*g*dy and takes the root. Example at speed 4 descending dy 0.1: 16
	/// + 2.5*9.81*0.1 = 18.45, root 4.295, gain 0.295 (doubled from speed 5 up), divided by
	/// _slowFactor. If the sum is not positive the speed is returned unchanged.
	/// </summary>
	protected float update_ride_speedApplyGravity(float _speed, float _dy, float _slowFactor = 1f)
	{
		float sqrt = _speed * _speed;

		bool isSlowing = _dy <= 0f;

		if (isSlowing)
		{
			sqrt += CALIBRATION_SPEED_LOSS_GRAVITY_UP * CALIBRATION_ENV_GRAVITY * _dy;
		}
		else
		{
			sqrt += CALIBRATION_SPEED_GAIN_GRAVITY_DOWN * CALIBRATION_ENV_GRAVITY * _dy;
		}

		if (sqrt > 0f)
		{
			float deltaSpeed = Mathf.Sqrt(sqrt) - _speed;
			if (_speed >= CALIBRATION_SPEED_AUTO_MAX && !isSlowing)
			{
				deltaSpeed *= 2f;
			}
			_speed += deltaSpeed / _slowFactor;
		}

		return _speed;
	}

	protected float update_ride_speedApplyFriction(float _speed, float _dt)
	{
		return _speed - _dt * CALIBRATION_SPEED_LOSS_FRICTION;
	}

	/// <summary>
	/// Close to the wave start (stateAndTime at most 1.75), speed drains linearly up to 10 per
	/// second; at 0.875 the loss is 5 per second.
	/// </summary>
	protected float update_ride_speedApplyLossAwayFromCurl(float _speed, float _dt)
	{
		float stateTimeMax = 1.75f;
		float maxSpeedLoss = 10f;

		if (__currentColomnData.stateAndTime <= stateTimeMax)
		{
			float loss = (stateTimeMax - __currentColomnData.stateAndTime) / stateTimeMax * maxSpeedLoss;
			loss *= _dt;
			_speed -= loss;
		}

		return _speed;
	}

	/// <summary>
	/// Stalling costs CALIBRATION_STALL_LOSS per second; otherwise speed is topped up toward
	/// CALIBRATION_SPEED_AUTO_MAX.
	/// </summary>
	protected float update_ride_speedApplyPlayerControl(float _speed, float _dt)
	{
		if (__isStalling)
		{
			_speed -= CALIBRATION_STALL_LOSS * _dt;
		}
		else if (_speed < CALIBRATION_SPEED_AUTO_MAX)
		{
			_speed += CALIBRATION_SPEED_AUTO_GAIN * _dt;
		}

		return _speed;
	}

	/// <summary>
	/// The display projects this frame's travel onto its heading; the z component advances x and
	/// the y component lowers height. A dt below epsilon avoids dividing by zero for __speedX.
	/// </summary>
	protected Vector2 update_ride_calculateNewPosition(float _dt)
	{
		float dx = __speed * _dt;
		Vector3 speedOnRiderAxis = __riderDisplay.projectSpeed(dx);

		if (_dt < Mathf.Epsilon)
		{
			__speedX = 0f;
		}
		else
		{
			__speedX = speedOnRiderAxis.z / _dt;
		}

		return new Vector2()
		{
			x = x + speedOnRiderAxis.z,
			y = y - speedOnRiderAxis.y
		};
	}

	/// <summary>
	/// True within X_MIN of either end of the wave model.
	/// </summary>
	protected bool isRiderOutOfBounds()
	{
		if (x <= X_MIN)
		{
			return true;
		}
		else if (x >= __waveCtrl.getWaveModel().getWidth() - X_MIN)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Checks out of bounds, then a small wave, then the shore, and otherwise updates balance.
	/// Below the low speed limit loss = 60 - 60*(1.5 - speed)/1.5 per second, so speed 0.75 loses
	/// 30. Inside a barrel, deepness^6.5 * 150 * __boostTube is also lost; deepness 0.9 costs about
	/// 76 per second, and if both drain to zero the barrel reason wins.
	/// </summary>
	protected void update_ride_balance(float _dt)
    {
        bool mustFall = false;
		string fallReason = string.Empty;
		string fallCrashAnim = string.Empty;

		if (isRiderOutOfBounds())
		{
			mustFall = true;
			fallReason = FALL_TYPE_RIDE_OUTOFBOUNDS;
		}
		else if (__currentColomnData.height <= WAVE_MIN_HEIGHT)
        {
            mustFall = true;
			fallReason = FALL_TYPE_RIDE_WAVETOOSMALL;
        }
        else if (__waveCtrl.getYDeferlement() < 1f)
        {
            mustFall = true;
			fallReason = FALL_TYPE_RIDE_ONTHESHORE;
        }
        else
        {
            if (__speed >= CALIBRATION_SPEED_LOW_LIMIT)
            {
                balance += CALIBRATION_BALANCE_GAIN_AUTO * _dt;
            }
            else
            {
                float speedLossPercent = CALIBRATION_BALANCE_LOSS_TOO_SLOW - CALIBRATION_BALANCE_LOSS_TOO_SLOW * (CALIBRATION_SPEED_LOW_LIMIT - __speed) / CALIBRATION_SPEED_LOW_LIMIT;
                speedLossPercent *= _dt;
                balance -= speedLossPercent;

                if (balance <= 0f)
                {
                    mustFall = true;
					fallReason = FALL_TYPE_RIDE_TOOSLOW;
                }
            }

            if (__barrelDepth >= YRRiderCtrl.BARREL_DEPTH_NORMAL)
            {
                float deepnessCoef = getTubeDeepness();

                float deepLossCoef = Mathf.Pow(deepnessCoef, CALIBRATION_BALANCE_LOSS_BARREL_DEPTH) * CALIBRATION_BALANCE_LOSS_BARREL;
                balance -= deepLossCoef * _dt * __boostTube;

                if (balance <= 0f)
                {
                    mustFall = true;
					fallReason = FALL_TYPE_RIDE_BARRELTOODEEP;
					fallCrashAnim = "tube_crash";
                }
            }
        }

        if (mustFall)
        {
			fall(fallReason, fallCrashAnim);
        }
    }

    /// <summary>
    /// Moves the rider, adds the upward drift and reclassifies the barrel depth at the new x and y,
    /// then clamps y unless _dontForceY is set. The drift uses percent = min((stateAndTime+1)/3, 1)
    /// and mix = hollow*0.2*percent; with hollow 5 and time 2 the mix is 1, giving 0.4 per second.
    /// The returned dy is the drop before drift.
    /// </summary>
    protected float update_ride_positionAndBarrel(float _dt, bool _dontForceY = false)
    {
        Vector2 newXY = update_ride_calculateNewPosition(_dt);
        float newX = newXY.x;
        float newY = newXY.y;

        float dy = y - newY;

		float stateTimePercent = (__currentColomnData.stateAndTime + 1f) / 3f;
		stateTimePercent = Mathf.Min(stateTimePercent, 1f);
		float timeHollowMixed = __currentColomnData.hollow * 0.2f * stateTimePercent;

		float distFromMinHeight = CALIBRATION_WAVE_FORCE_UP_MIN + (CALIBRATION_WAVE_FORCE_UP_MAX - CALIBRATION_WAVE_FORCE_UP_MIN) * timeHollowMixed;
		newY += distFromMinHeight * _dt;

        updateColomnsFromPositions(newX);
        update_ride_barrelDepth(newY);

        if (!_dontForceY)
        {
            newY = update_ride_forceYInBoundaries(newY, _dt);
        }

        x = newX;
        y = newY;

        return dy;
    }

    /// <summary>
    /// A pending ride trick starts at once. A pending air trick launches when the projected y is at
    /// least 0.05 from the column's yMax; otherwise this frame rides without the Y clamp. The voice
    /// cues fire on the frame the stall time, or the speed threshold, is first crossed.
    /// </summary>
    protected void update_ride(float _dt)
    {
        bool isRiderAroundCurl = false;
        if (__currentTrick != null)
        {
            if (!__currentTrick.isAirTrick())
            {
                startTrick_ride();
                update_trick_ride(_dt);
                return;
            }
            else
            {
                Vector2 futurePosition = update_ride_calculateNewPosition(_dt);
                float newYDiff = Mathf.Abs(__currentColomnData.yMax - futurePosition.y);
                if (newYDiff >= 0.05)
                {
                    if (__barrelDepth >= BARREL_DEPTH_NORMAL)
                    {
                        stopBarrel();
                    }

                    startTrick_air();
                    update_trick_air(_dt);
                    return;
                }
                else
                {
                    isRiderAroundCurl = true;
                }
            }
        }

        float dy = update_ride_positionAndBarrel(_dt, isRiderAroundCurl);

		float previousSpeed = __speed;
		float newSpeed = getNewRideSpeed(previousSpeed, _dt, dy);

		setSpeed(newSpeed);

		update_ride_balance(_dt);
		updateZAndRotation();

		update_ride_display(_dt);

        if (__isStalling)
        {
            __slowingDownTime += _dt;
            if (__slowingDownTime >= YRVoiceOverManager.GetInstance().WAVE_STALL_MIN_TIME
                && __slowingDownTime - _dt < YRVoiceOverManager.GetInstance().WAVE_STALL_MIN_TIME)
            {
                YRVoiceOverManager.PlayEvent("wave_stall");
            }
        }
        else if (previousSpeed < CALIBRATION_SPEED_MAX * YRVoiceOverManager.GetInstance().WAVE_SPEED_MIN_PERCENT 
            && __speed >= CALIBRATION_SPEED_MAX * YRVoiceOverManager.GetInstance().WAVE_SPEED_MIN_PERCENT)
        {
            YRVoiceOverManager.PlayEvent("wave_speed");
        }
    }

    /// <summary>
    /// The order is fixed: gravity on the incoming speed, then friction, the start-of-wave loss and
    /// finally the stall or auto gain.
    /// </summary>
    protected float getNewRideSpeed(float _speed, float _dt, float _dy)
    {
        _speed = update_ride_speedApplyGravity(_speed, _dy);
        _speed = update_ride_speedApplyFriction(_speed, _dt);
        _speed = update_ride_speedApplyLossAwayFromCurl(_speed, _dt);
        _speed = update_ride_speedApplyPlayerControl(_speed, _dt);
        return _speed;
    }

    /// <summary>
    /// Heading deviation drives the display's up or down pose with a 0..1 coefficient, and the
    /// shown heading is compressed so a full deviation shows as 20 degrees; going right, 135
    /// displays as 110. Claiming keeps its pose and only gets the rotation.
    /// </summary>
    protected void update_ride_display(float _dt)
	{
		float realRotY = rotationY;

		if (__currentState != STATE_CLAIMING)
		{
            if (__isStalling)
            {
                __riderDisplay.slowDown();
            }
            else
            {
                __riderDisplay.speedUp();
            }
			
			if (__isGoingLeft)
			{
			    if (realRotY - 270 > 0f)
			    {
				    float rotCoef = (realRotY - 270) / CALIBRATION_ROTATION_MAX_DOWN;
				    __riderDisplay.goDown(rotCoef);
			    }
			    else
			    {
				    float rotCoef = (realRotY - 270) / -CALIBRATION_ROTATION_MAX_UP;
				    __riderDisplay.goUp(rotCoef);
			    }
            }
            else if (realRotY - 90 > 0f)
			{
				float rotCoef = (realRotY - 90) / CALIBRATION_ROTATION_MAX_UP;
				__riderDisplay.goUp(rotCoef);
			}
			else
			{
				float rotCoef = (realRotY - 90) / -CALIBRATION_ROTATION_MAX_DOWN;
				__riderDisplay.goDown(rotCoef);
			}
		}

		if (__isGoingLeft)
		{
			realRotY = (realRotY - 270) / CALIBRATION_ROTATION_MAX_UP * 20f + 270f;
		}
		else
		{
			realRotY = (realRotY - 90) / CALIBRATION_ROTATION_MAX_UP * 20f + 90f;
		}

		__riderDisplay.setRotations(rotationX, realRotY, rotationZ, rotationY);
	}

	protected void update_ridingTurn_display(float _dt)
	{
		__riderDisplay.setRotations(rotationX, rotationY, rotationZ, rotationY);
        UpdateCutbackFSM(_dt);
	}

	protected bool updateColomns()
	{
		return updateColomnsFromPositions(__x);
	}

	/// <summary>
	/// Fills both buffer columns and interpolates the current one at _x; on false the current
	/// column keeps its previous values.
	/// </summary>
	protected bool updateColomnsFromPositions(float _x)
	{
		bool columnOk = __waveCtrl.getColomnsData(_x, __columnsDataBuf);
		if (columnOk)
		{
			__columnsDataBuf[0].computeZonesValues();
			__columnsDataBuf[1].computeZonesValues();
			__currentColomnData.computeCurrentColomn(_x, __waveCtrl.__currentResol, __columnsDataBuf[0], __columnsDataBuf[1]);
		}

		return columnOk;
	}

    private void UpdateParticles(float _dt)
    {
        if (__currentState == STATE_WAITING)
        {
            return;
        }

        UpdateParticlesGerbes(_dt);
        UpdateParticlesTrail(_dt);
    }

    private void UpdateParticlesGerbes(float _dt)
    {
        if (GERBES_ACTIVEES)
        {
            __gerbesManager.update(this, __waveCtrl, _dt);
            __cutbackGerbesManager.update(this, __waveCtrl, _dt);
            __recepGerbesManager.update(__waveCtrl, _dt, 0f);
            __jumpGerbesManager.update(__waveCtrl, _dt, 0f);
        }
    }

    private void UpdateParticlesTrail(float _dt)
    {
        EmitNewTrailParticles(_dt);
        replaceParticles();
    }

    /// <summary>
    /// The trail is cleared while paddling or falling and not fed in the air; emission sits 5.01
    /// units above the rider, matching the 5-unit offset used by replaceParticles.
    /// </summary>
    private void EmitNewTrailParticles(float _dt)
    {
        if (__currentState == STATE_PADDLING || isFalling())
        {
            __lightTrail.ClearParticles();
            return;
        }

        if (__currentState != STATE_DOINGTRICK_AIR)
        {
            Transform RiderTransform = __riderDisplay.getTransform();
            Vector3 positionEmitter = RiderTransform.position + Vector3.up * 5.01f + RiderTransform.right * 0.2f;
            __lightTrail.Emit(positionEmitter, Vector3.up * 0.2f, 0.08f, 1f, Color.white,
                UnityEngine.Random.value * 360f, UnityEngine.Random.value * 10f);
        }
    }

    /// <summary>
    /// Each trail particle, lowered by its 5-unit offset, is re-projected onto the wave face and
    /// re-raised with its x moved to the plane's x minus 0.15. Particles with no face below are
    /// given zero energy.
    /// </summary>
    protected void replaceParticles()
    {
        Vector3 position = Vector3.zero;
        Particle[] particles = __lightTrail.particles;
        for (int i = 0; i < particles.Length; ++i)
        {
            Particle particle = particles[i];
            position = particle.position;
            Vector3 decal = position - Vector3.up * 5f;
            YRQuadFace3D face = __waveCtrl.GetProjectedFace(decal + Vector3.up * 0.1f);
            if (face == null)
            {
                particle.energy = 0f;
            }
            else if (!Input.GetKey(KeyCode.H))
            {
                Vector3 posOnPlane = face.GetPositionOnPlane(decal + Vector3.up * 0.1f);
                decal.x = posOnPlane.x - 0.15f;
                particle.position = decal + Vector3.up * 5f;
            }
            particles[i] = particle;
        }

        __lightTrail.particles = particles;
    }

    public string getFallType()
	{
		return __fallType;
	}

	/// <summary>
	/// Only the first call acts, because later calls see STATE_FALLING. Air-trick falls keep flying
	/// on a fresh arc with timing 0.5. The display crash calls fall_end when done, which hides the
	/// rider and returns to waiting.
	/// </summary>
	public void fall(string _type = "", string _anim = "")
	{
		if (!isFalling())
		{
			__currentState = STATE_FALLING;
			setBarrelDepth(YRRiderCtrl.BARREL_DEPTH_NONE);
			__fallType = _type;
			if (_type == FALL_TYPE_AIR_TRICK)
			{
				__isFallingAir = true;
				air_start(0.5f);
			}
			else
			{
				__isFallingAir = false;
			}

			if (GERBES_ACTIVEES)
			{
				__gerbesManager.start(FALL_START_TIME, FALL_END_TIME, FALL_POWER, FALL_TIME);
			}

			if (_anim == string.Empty)
			{
				_anim = "default_crash";
			}
			__riderDisplay.crash(_anim, fall_end);

			balance = 0f;
			__stopPlaying = true;

			__cameraCtrl.Reset();

			__runLog.fall(_type);
		}
	}

	/// <summary>
	/// A fall from the air continues the ballistic arc; any other fall keeps sliding with gravity
	/// and friction.
	/// </summary>
	protected void update_fall(float _dt)
	{
		if (__isFallingAir)
		{
			air_update(_dt);
		}
		else
		{
			Vector2 newXY = update_ride_calculateNewPosition(_dt);
			float dy = y - newXY.y;
			x = newXY.x;
			y = newXY.y;

			float speed = __speed;
			speed = update_ride_speedApplyGravity(speed, dy);
			speed = update_ride_speedApplyFriction(speed, _dt);
			setSpeed(speed);
			updateZAndRotation();
		}
	}

	protected void fall_end()
	{
		__riderDisplay.hide();
		__currentState = STATE_WAITING;
	}

	/// <summary>
	/// Air tricks need the heading pointing up the face (above 90 going right, below 270 going
	/// left) and the rider within 1 unit of the column height; ride tricks are always allowed.
	/// </summary>
	protected bool canDoTrick(YRTrick _trick)
	{
		if (_trick.isAirTrick())
		{
			// Rider is already turned back?
			if (!__isGoingLeft)
			{
				if (rotationY <= 90)
				{
					return false;
				}
			}
			else if (rotationY >= 270)
			{
				return false;
			}

			// We are going in the right direction, but are we high enough?
			float heightDiff = __currentColomnData.height - y;
			if (heightDiff > 1f)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Inputs are normalised before scoring: angle to -1..1, speed and height to 0..1, wave time
	/// and hollow clamped to 0..5.
	/// </summary>
	protected float calculateManeuverTiming(YRManeuver _maneuver)
	{
		float normalizedUniversalAngle = getNormalizedAngle();
		float speedPercent = Mathf.Clamp01(__speed / CALIBRATION_SPEED_MAX);
		float heightPercent = Mathf.Clamp01(y / __currentColomnData.height);
		float waveTime = Mathf.Clamp(__currentColomnData.stateAndTime, 0f, 5f);
		float hollowTime = Mathf.Clamp(__currentColomnData.hollow, 0f, 5f);
		
		return _maneuver.calculateTiming(normalizedUniversalAngle, speedPercent, heightPercent, waveTime, hollowTime);
	}

    protected bool isTrickAvailable(string _idTrick)
    {
        bool stateChecked = true;

        if (__availableTricks != null)
        {
            stateChecked = __availableTricks.Contains(_idTrick);
        }

        return stateChecked;
    }

    /// <summary>
    /// Only while riding. The trick's loss fraction becomes speed loss fraction*max and balance
    /// loss fraction*100, both scaled by __boostTrick; for 0.3 at max speed 8 that is 2.4 and 30.
    /// If balance would reach zero a fall is chosen: ride tricks fall at once, and air tricks fall
    /// now unless the fall happens on landing. The trick is then stored and started by update_ride.
    /// </summary>
    public void launchTrick(string _idTrick)
	{
		if (__currentState != STATE_RIDING)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't start trick because we're not in RIDING state! Current state is: " + __currentState);
			return;
		}

        if (!isTrickAvailable(_idTrick))
        {
            Debug.Log("NOPE " + _idTrick + " Trick Locked");
            return;
        }

		YRTrick trick = getTrick(_idTrick);

        if(trick == null)
        {
            Debug.LogWarning("Trick null " + _idTrick);
            return;
        }

        bool canDoTrick = this.canDoTrick(trick);

        if (!canDoTrick)
		{
			Debug.LogWarning("[YRRiderCtrl] Can't do trick here!");
			return;
		}

		__trickTiming = calculateManeuverTiming(trick);

		float speedBalanceLossPercent = trick.getSpeedBalanceLoss(__trickTiming);
		__trickStartSpeed = __speed;
		__trickSpeedLoss = speedBalanceLossPercent * CALIBRATION_SPEED_MAX;
		__trickStartBalance = __balance;
		__trickBalanceLoss = speedBalanceLossPercent * 100;

		__trickSpeedLoss *= __boostTrick;
        __trickBalanceLoss *= __boostTrick;

		float destBalance = __trickStartBalance - __trickBalanceLoss;
		if (destBalance <= 0)
		{
			__trickAnimation = trick.chooseFall(__trickTiming, __currentColomnData.height);
			if (trick.isAirTrick())
			{
				if (!__trickAnimation.isFallLanding())
				{
					fall(FALL_TYPE_AIR_TRICK, __trickAnimation.getAnim());
				}
			}
			else
			{
				fall(FALL_TYPE_RIDE_TRICK, __trickAnimation.getAnim());
			}
		}
		else
		{
			__trickAnimation = trick.chooseAnimation(__trickTiming, __currentColomnData.height);
		}

		__currentTrick = trick;
	}

	/// <summary>
	/// Maps the universal angle from -45..45 to -1..1 with the default limits; 0 gives 0 and 45
	/// gives 1.
	/// </summary>
	protected float getNormalizedAngle()
	{
		float customAngle = getUniversalAngle();
		float maxAngle = CALIBRATION_ROTATION_MAX_UP;
		float minAngle = -CALIBRATION_ROTATION_MAX_DOWN;

		return 1f - ((maxAngle - customAngle) / (maxAngle - minAngle) * 2f);
	}

	/// <summary>
	/// Going right, 135 gives 45 and 300 becomes -60 then -150. Going left, 225 gives 45 and 10
	/// becomes 370 then -100.
	/// </summary>
	protected float getUniversalAngle()
	{
		float universalAngle = rotationY;

		if (__isGoingLeft)
		{
			if (universalAngle <= 180)
			{
				universalAngle += 360;
			}
			universalAngle = 270 - universalAngle;
		}
		else
		{
			if (universalAngle >= 180)
			{
				universalAngle -= 360;
			}
			universalAngle -= 90;
		}

		return universalAngle;
	}

	protected void setUniversalAngle(float _universalAngle)
	{
		rotationY = universalToRiderAngle(_universalAngle);
	}

	/// <summary>
	/// Inverse of getUniversalAngle; for example, going left, 15 gives 255.
	/// </summary>
	protected float universalToRiderAngle(float _angle)
	{
		if (__isGoingLeft)
		{
			return 270 - _angle;
		}
		else
		{
			return 90 + _angle;
		}
	}

	/// <summary>
	/// The whole speed loss is applied at the start, while balance is interpolated over the
	/// animation length.
	/// </summary>
	protected void startTrick_ride()
	{
		__currentState = STATE_DOINGTRICK_RIDE;

		float length = __trickAnimation.getLength();
		__trickDt = 0f;
		__trickLength = length;

		if (GERBES_ACTIVEES)
		{
			__gerbesManager.start(0.2f, 0.9f, 350f, length);
		}

		__riderDisplay.launchTrick(__trickAnimation.getAnim(), length);
		__runLog.trickStart(__currentTrick.getCode(), __trickTiming, __barrelDepth);

		float destSpeed = __trickStartSpeed - __trickSpeedLoss;
		setSpeed(destSpeed);

        YRSummerSound.Instance.Rider_LaunchTrick(false);
	}

	/// <summary>
	/// On completion the heading is reset to straight, or tilted 20 degrees down if near the crest,
	/// and the frame continues as normal riding. Until then, balance follows the trick
	/// interpolation and reaching zero is a fall.
	/// </summary>
	protected void update_trick_ride(float _dt)
	{
		__trickDt += _dt;

		float trickPogression = Mathf.Clamp01(__trickDt / __trickLength);

		if (trickPogression == 1f)
		{
			if (__y <= 0.2f)
			{
				rotationY = universalToRiderAngle(0f);
			}
			else if (__y >= __currentColomnData.yMax - 0.2f)
			{
				rotationY = universalToRiderAngle(-20f);
			}
			else
			{
				rotationY = universalToRiderAngle(0f);
			}	

			trick_finish();
			goBackToRiding(_dt);
		}
		else
		{
			update_physicsSimpleToFutureSpeedAndBalance(_dt, trickPogression, false);
			if (balance <= 0f)
			{
				fall(FALL_TYPE_RIDE_TRICK);
			}
		}
	}

	/// <summary>
	/// With _changeSpeed, speed is interpolated to start minus loss; without it, half of the normal
	/// ride change is applied.
	/// </summary>
	protected void update_physicsSimpleToFutureSpeedAndBalance(float _dt, float _progression, bool _changeSpeed = true)
	{
		float dy = update_ride_positionAndBarrel(_dt);

		float newSpeed;
		if (_changeSpeed)
		{
			newSpeed = __trickStartSpeed - __trickSpeedLoss * _progression;
		}
		else
		{
			newSpeed = getNewRideSpeed(__speed, _dt, dy);
			newSpeed = __speed + (newSpeed - __speed) * 0.5f;
		}

		setSpeed(newSpeed);

		float newBalance = __trickStartBalance - __trickBalanceLoss * _progression;
		balance = newBalance;

		updateZAndRotation();
	}

	protected void trick_finish()
	{
		__runLog.trickDone(__currentTrick.getCode(), __trickTiming, __barrelDepth);
		__currentTrick = null;
	}

    /// <summary>
    /// The animation length equals the predicted flight time remaining, so the trick ends as the
    /// rider lands.
    /// </summary>
    protected void startTrick_air()
    {
		__currentState = STATE_DOINGTRICK_AIR;

		air_start(__trickTiming);
		float duration = __currentAir.predictedDt - __currentAir.dt;
		__riderDisplay.launchTrick(__trickAnimation.getAnim(), duration);
		__riderDisplay.jump();
		__runLog.trickStart(__currentTrick.getCode(), __trickTiming, __barrelDepth);
        YRSummerSound.Instance.Rider_LaunchTrick(true);
    }

	protected void update_trick_air(float _dt)
    {
        air_update(_dt);

        air_checkForLanding();
    }

    /// <summary>
    /// Ballistic arc from the launch point: y = y0 - 4.9*t^2 + vy*t, so vy 3 at t 0.5 rises 0.275.
    /// x moves at the horizontal speed, signed by the initial heading, and z moves with vZ.
    /// Rotations and the display quaternion blend toward the predicted landing values by the share
    /// of predicted flight time elapsed.
    /// </summary>
    protected void air_update(float _dt)
    {
        float universalRotation = __currentAir.rotationX0 * Mathf.Deg2Rad;

        __currentAir.dt += _dt;
        int reverse = -1;

        if(__currentAir.rotationY0 < 0f || __currentAir.rotationY0 > 180f)
        {
            reverse = 1;
        }

		float speedOnZ = __currentAir.v0 * Mathf.Cos(universalRotation) * reverse;
		float speedOnY = __currentAir.v0 * Mathf.Abs(Mathf.Sin(universalRotation)) * __currentAir.factY;
		__speedX = speedOnZ;
		x = __currentAir.riderInitWavePos.x + speedOnZ * __currentAir.dt;
        y = __currentAir.riderInitWavePos.y - 4.9f * __currentAir.dt * __currentAir.dt + speedOnY * __currentAir.dt;
        z = __currentAir.riderInitWavePos.z - __currentAir.vZ * __currentAir.dt * YRWaveDisplay.METERS_TO_WORLD;

        float percent = Mathf.Clamp01(__currentAir.dt / __currentAir.predictedDt);

        rotationX = Mathf.LerpAngle(__currentAir.rotationX0, __currentAir.predictedRotX, percent);
        rotationY = Mathf.LerpAngle(__currentAir.rotationY0, __currentAir.predictedRotY, percent);
        rotationZ = Mathf.LerpAngle(__currentAir.rotationZ0, __currentAir.predictedRotZ, percent);
        Quaternion quaternionForDisplay, q;
        quaternionForDisplay = new Quaternion();
        quaternionForDisplay.eulerAngles = new Vector3(0f, __currentAir.predictedRotY, 0f);
        q = Quaternion.Lerp(__currentAir.realQuaternion, quaternionForDisplay, percent);

        __riderDisplay.setRiderPosition(y, z);
        __riderDisplay.setQuaternion(q);
    }

    /// <summary>
    /// Lands near zero height, or when the display is at or below the face centre while lower than
    /// the launch height.
    /// </summary>
    protected void air_checkForLanding()
    {
        bool stopAir = false;

        if (y <= 0.02f)
        {
			// Special case
            y = 0.01f;
            stopAir = true;
        }
        else
        {
            Transform riderT = __riderDisplay.getTransform();

            YRQuadFace3D face = __waveCtrl.GetFace(riderT.position);
            if (face != null)
            {
                float dy = riderT.position.y - face.getCenter().y;
                if (dy <= 0f && y < __currentAir.riderInitWavePos.y)
                {
                    stopAir = true;
                }
            }
        }

        if (stopAir)
		{
			landing_start();
		}
	}

	/// <summary>
	/// Snaps to the predicted landing rotations and discards the arc. A trick marked as a landing
	/// fall falls here; otherwise the display plays the landing and calls landing_end, which
	/// returns to riding.
	/// </summary>
	protected void landing_start()
	{
		// Check condition TRICK AIR to landing
		__currentState = STATE_LANDING;

        if (GERBES_ACTIVEES)
        {
			__recepGerbesManager.emit(x, __riderDisplay.getPosition(), YRRiderCtrl.RECEP_NB_PARTICULES, rotationY - 90f);
		}

		YRSummerSound.Instance.Rider_Land();

		rotationX = __currentAir.predictedRotX;
		rotationY = __currentAir.predictedRotY;
		rotationZ = __currentAir.predictedRotZ;

		__currentAir = null;
		__landingDt = 0f;

		if (__currentTrick != null)
        {
			if (__trickAnimation.isFallLanding())
			{
                setSpeed(0.2f);
                fall(FALL_TYPE_AIR_TRICK_LANDING, __trickAnimation.getAnimLanding());
			}
			else
			{
                __riderDisplay.land(__trickAnimation.getAnimLanding(), landing_end);
                __landingLength = __trickAnimation.getLength();
			}
		}
		else
		{
			__riderDisplay.land("landing", landing_end);
			__landingLength = 0.2f;
		}
	}

	/// <summary>
	/// Speed and balance interpolate to the trick's targets while the shown heading blends from the
	/// raw heading to the compressed riding heading.
	/// </summary>
	protected void update_landing(float _dt)
	{
		__landingDt += _dt;

		float landingProgression = Mathf.Clamp01(__landingDt / __landingLength);

		update_physicsSimpleToFutureSpeedAndBalance(_dt, landingProgression, true);
        
        if (landingProgression < 1f)
        {
			float realRotY;
			if (__isGoingLeft)
			{
				realRotY = (rotationY - 270) / CALIBRATION_ROTATION_MAX_UP * 20f + 270f;
			}
			else
			{
				realRotY = (rotationY - 90) / CALIBRATION_ROTATION_MAX_UP * 20f + 90f;
			}

            float rotationYLerped = Mathf.Lerp(rotationY, realRotY, landingProgression);

            __riderDisplay.setRotations(rotationX, rotationYLerped, rotationZ, rotationY);
        }
        else
        {
			float realRotY;
			if (__isGoingLeft)
			{
				realRotY = (rotationY - 270) / CALIBRATION_ROTATION_MAX_UP * 20f + 270f;
			}
			else
			{
				realRotY = (rotationY - 90) / CALIBRATION_ROTATION_MAX_UP * 20f + 90f;
			}

			__riderDisplay.setRotations(rotationX, realRotY, rotationZ, rotationY);
		}
    }

	protected void landing_end()
	{
		if (__currentTrick != null)
		{
			trick_finish();
		}

		__currentState = STATE_RIDING;
	}

	/// <summary>
	/// The yaw rate grows with the heading deviation and the timing; going right, 120 with timing
	/// 0.5 gives -0.667*26 - 0.667*0.5 ≈ -17.7. Launch speed is 75% of riding speed and lift is 0.8
	/// + timing. Landing is predicted up front so air_update can interpolate toward it.
	/// </summary>
	protected void air_start(float _timing)
	{
		Vector3 riderRotationRaw = __riderDisplay.getRealRotations();

		float degreesOnYAxis;
		if (__isGoingLeft)
		{
			degreesOnYAxis = (rotationY - 270f) / CALIBRATION_ROTATION_MAX_UP;
		}
		else
		{
			degreesOnYAxis = -(rotationY - 90f) / CALIBRATION_ROTATION_MAX_UP;
		}

		float vRot = degreesOnYAxis * 26f + degreesOnYAxis * _timing;
		float heightImpact = CALIBRATION_AIR_PROJECTION_Y + _timing;
		float curlImpact = CALIBRATION_AIR_PROJECTION_Z * getHollow() * 0.2f;
		float v0 = __speed * 0.75f;

		Vector3 riderPos = __riderDisplay.getPosition();

		__currentAir = new YRAir(riderPos.x, riderPos.y, riderPos.z, v0, heightImpact, curlImpact, vRot, rotationY, rotationZ, riderRotationRaw, __riderDisplay.getQuaternion(), new Vector3(x, y, z));
		__currentAir.predictLanding(__waveCtrl, __isGoingLeft, -45f);

		if (GERBES_ACTIVEES)
		{
			float speedPercent = Mathf.Abs(__speed / CALIBRATION_SPEED_MAX);
			float jumpSpeedZ = Mathf.Lerp(JUMP_SPEED_Z_MIN, JUMP_SPEED_Z_MAX, speedPercent);
			float jumpSpeedY = Mathf.Lerp(JUMP_SPEED_Y_MIN, JUMP_SPEED_Y_MAX, speedPercent);
			float jumpSpeedX = Mathf.Lerp(JUMP_SPEED_X_MIN, JUMP_SPEED_X_MAX, speedPercent);
			float jumpPower = Mathf.Lerp(JUMP_POWER_MIN, JUMP_POWER_MAX, speedPercent);
			__jumpGerbesManager.emit(x, __riderDisplay.getPosition(), jumpPower, rotationY - 90f, new Vector3(jumpSpeedX, jumpSpeedY, jumpSpeedZ));
		}
	}

	/// <summary>
	/// Switches back and runs a ride step in the same frame.
	/// </summary>
	protected void goBackToRiding(float _dt)
	{
		__currentState = STATE_RIDING;
		update_ride(_dt);
	}

    /// <summary>
    /// Binds the wave controller for the next run, clears every particle system and resets the
    /// rider; it must come before update.
    /// </summary>
    public void reset(YRWaveCtrl __waveCtrl)
    {
        this.__waveCtrl = __waveCtrl;

        if (__riderDisplay != null)
        {
            __riderDisplay.show();
        }

        __cameraCtrl.Reset();

        if (GERBES_ACTIVEES)
        {
            __jumpGerbesManager.reset();
            __recepGerbesManager.reset();
            __cutbackGerbesManager.stop();
            __cutbackGerbesManager.reset();
            __gerbesManager.stop();
            __gerbesManager.reset();
        }

        __lightTrail.ClearParticles();

        resetRider();

        YRSummerSound.Instance.Rider_Reset();
    }

    public bool IsPaddling()
	{
		return __currentState == STATE_PADDLING;
	}

	/// <summary>
	/// For example 0.5 s after takeoff with the default 1 s ramp this gives 0.5.
	/// </summary>
	public float getTravelingCoef()
	{
		if (__takeOffTime != -1)
		{
			return Mathf.Clamp01((Time.realtimeSinceStartup - __takeOffTime) / CALIBRATION_CAMERA_TAKEOFF_TRAVELING);
		}

		return 0;
	}

	/// <summary>
	/// Deviation from straight, positive toward the top: 120 going right and 240 going left both
	/// give 30.
	/// </summary>
	public float getRotationY()
	{
		if (!__isGoingLeft)
		{
			return rotationY - 90f;
		}
		else
		{
			return 270 - rotationY;
		}
	}

	public float getBalance()
    {
        return balance * 0.01f;
    }

	public float getMaxSpeed()
	{
		return CALIBRATION_SPEED_MAX;
	}

	public float getHeight()
	{
		return __currentColomnData.height;
	}

	public float getHollow()
	{
		return __currentColomnData.hollow;
	}

	/// <summary>
	/// Maps stateAndTime 0..3 onto 0..1, capped at 1.
	/// </summary>
	public float getWaveTime()
	{
		float waveTime = __currentColomnData.stateAndTime / 3f;
		waveTime = Mathf.Min(waveTime, 1f);
		return waveTime;
	}

	public float getStateAndTime()
	{
		return __currentColomnData.stateAndTime;
	}

	public float getSignedXSpeed()
	{
		return __speedX;
	}

	public bool isFalling()
	{
		return __currentState == STATE_FALLING;
	}

	public virtual void setTricks(Dictionary<string, YRTrick> _tricks, Dictionary<string, YRTurn> _turns)
	{
		__tricks = _tricks;
		__turns = _turns;
	}

    public void setAvailableTricks(List<string> _tricks)
    {
        __availableTricks = _tricks;
    }
    
    public YRTrick getTrick(string _id)
	{
        if (_id == null)
        {
            return null;
        }

        if (__tricks.ContainsKey(_id))
        {
            return __tricks[_id];
        }

		return null;
	}

    public Transform getRiderTransform()
	{
		if (__riderDisplay != null)
		{
			return __riderDisplay.getTransform();
		}
		return null;
	}

    public bool isInCutBack()
    {
        return __inCutBack || __finishingCutBack2;
    }

	/// <summary>
	/// Outside a cutback it is 0. Going right, the heading is shifted into (-180, 180] and (45 -
	/// rotY)/90 is clamped into a negative 0..-1; 0 gives -0.5 and 300 gives -1. Going left, the
	/// mirror formula gives a positive value.
	/// </summary>
	public float getCutbackCoef()
	{
		float cutbackCoef = 0f;
		float rotY = rotationY;
		if (rotY > 180f)
		{
			rotY -= 360f;
		}
		if (!__isGoingLeft)
		{
			if (__inCutBack || isFinishingCutBack || __finishingCutBack2)
			{
				float cbc = (45f - rotY) / 90f;
				if (cbc < 0f)
				{
					cutbackCoef = 0f;
				}
				else if (cbc > 1f)
				{
					cutbackCoef = -1f;
				}
				else
				{
					cutbackCoef = 0f - cbc;
				}
			}
			else
			{
				cutbackCoef = 0f;
			}
		}
		else if (__inCutBack || isFinishingCutBack || __finishingCutBack2)
		{
			float cbc = (45f + rotY) / 90f;
			if (cbc < 0f)
			{
				cutbackCoef = 0f;
			}
			else if (cbc > 1f)
			{
				cutbackCoef = 1f;
			}
			else
			{
				cutbackCoef = 0f + cbc;
			}
		}
		else
		{
			cutbackCoef = 0f;
		}

		return cutbackCoef;
	}

    public Vector3 getWorldPosition()
    {
        return __riderDisplay.getPosition();
    }

    public float getRotYSocle()
    {
        return __riderDisplay.getRotYSocle();
    }

	/// <summary>
	/// Static, so it switches the particle flag for every rider.
	/// </summary>
	public void enableSpray(bool _enable)
	{
		YRRiderCtrl.GERBES_ACTIVEES = _enable;
	}

	public virtual float getOffsetSocle()
	{
		/* Return :
			0f = Surfboard
			1f = Bodyboard
		 */
		return 0f;
	}

	public bool isInFoam()
	{
		return __barrelDepth == BARREL_DEPTH_WHITEWASH;
	}

    public float getFallCoef()
    {
        if (isFalling())
        {
            return 1f;
        }

        return 0f;
    }

	/// <summary>
	/// Codes are upper-cased and matched against three static settings; other codes are ignored.
	/// float.Parse with the invariant culture expects a dot decimal and throws on text it cannot
	/// parse.
	/// </summary>
	public void setPhysics(Dictionary<string, string> _values)
	{
		foreach (KeyValuePair<string, string> entry in _values)
		{
			setPhysicsValue(entry.Key, entry.Value);
		}
	}

	protected void setPhysicsValue(string _code, string _value)
	{
		_code = _code.ToUpper();

		switch (_code)
		{		
			case "CALIBRATION_ROTATION_MAX_UP":
				CALIBRATION_ROTATION_MAX_UP = float.Parse(_value, CultureInfo.InvariantCulture);
				break;

			case "CALIBRATION_SPEED_MAX":
				CALIBRATION_SPEED_MAX = float.Parse(_value, CultureInfo.InvariantCulture);
				break;

			case "CALIBRATION_CROUCH_THRESHOLD":
				CALIBRATION_CROUCH_THRESHOLD = float.Parse(_value, CultureInfo.InvariantCulture);
				break;
		}
	}
}
