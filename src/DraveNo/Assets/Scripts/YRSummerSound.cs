/*
 * Drives the game's surf soundscape: a rider sound layer and a wave sound layer, each started by
 * an Init call and then refreshed every frame by an Update call. Rider_Init must run before
 * Wave_Update, because Wave_Update reads the camera controller that Rider_Init stores. Looping
 * sounds are kept in named permanent emitters, and one-shot sounds go in a temporary list. Both
 * groups store a base volume that updateSoundVolume multiplies by a shared fade coefficient and
 * principalVolume. Wave_Update collapses per-column wave flags into runs of columns and spreads
 * them over three foam emitters and three breaking-wave emitters, placed along the wave near the
 * listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YRSummerSound : MonoBehaviour
{
    /// <summary>
    /// Cached singleton returned by Instance. It is filled either from an existing scene component
    /// or from one created on demand.
    /// </summary>
    private static YRSummerSound mInstance = null;

    protected static int RIDER_PRIORITY = 0;
    protected static int WAVE_AMBIENT_PRIORITY = 80;
    protected static int WAVE_FOAM_PRIORITY = 30;
    protected static int WAVE_BREAKINGWAVE_PRIORITY = 20;
    protected static int WAVE_BARREL_PRIORITY = 50;
    protected static int WAVE_LIP_PRIORITY = 40;
    protected static int BOARD_PRIORITY = 10;

    protected static float RIDER_SPEED_FAST = 4.0f;
    protected static float RIDER_SPEED_NORMAL = 7.0f;

    protected static float WAVE_BARREL_SIZE_SMALL = 0.12f;				// Petit barrel : 0px à 1.5m
    protected static float WAVE_BARREL_SIZE_SMALL_MEDIUM = 0.15f;		// Medium barrel : 1.5m à 1.8m
    protected static float WAVE_BARREL_SIZE_MEDIUM_BIG = 0.175f;		// Big barrel : 1.8m à 1.9m
    protected static float WAVE_BARREL_SIZE_BIG = 0.19f;				// Meubled barrel (big+) : 1.9m à + infini

    protected YRWaveCtrl __waveCtrl;
    protected YRWaveDisplay __waveDisplay;
    protected YRRiderCtrl __riderCtrl;
    protected YRCameraCtrl __cameraCtrl;

    protected bool __waveHasCrashed = false;
    protected float __waveWillCrash = 0.0f;

    protected bool __riderHasFallen;
    protected bool __riderInCutback;
    protected bool __riderInTrick;
    protected bool __riderInAir;

    protected List<KeyValuePair<int, int>> __fallingParts = new List<KeyValuePair<int, int>>();
    protected List<KeyValuePair<int, int>> __foamParts = new List<KeyValuePair<int, int>>();
    protected List<KeyValuePair<int, int>> __exploParts = new List<KeyValuePair<int, int>>();
    protected List<KeyValuePair<int, int>> __barrelParts = new List<KeyValuePair<int, int>>();

    protected float __waveStrength = 1.0f;

    protected bool __riderIsSwimming = true;
    protected Vector3 __previousRiderPosition = Vector3.zero;

    protected AudioSource __currentSpit;
    protected Transform __transformToApplyToSpit;

    public float breakingWaveDynSoundFactor = 0.2f;
    public float foamDynSoundFactor = 0.125f;
    public float principalVolume = 1.0f;
    public List<YRSummerSoundEventInfos> eventsInfos = new List<YRSummerSoundEventInfos>();

    public float FADE_IN_OUT_DURATION = 3.0f;

    protected bool __fadingIn = false;
    protected bool __fadingOut = false;
    protected float __fadeInOutCoef = 0.0f;

    protected List<YRPlayingEmitter> __temporaryEmitters = new List<YRPlayingEmitter>();
    protected Dictionary<string, YRPlayingEmitter> __permanentEmitters = new Dictionary<string, YRPlayingEmitter>();


	/// <summary>
	/// On the first access, an existing YRSummerSound in the scene is reused. Otherwise the
	/// component is added to a GameObject named after the YRSoundManager type, and that object is
	/// created if no object with that name exists.
	/// </summary>
	public static YRSummerSound Instance
	{ 
		get
        {
            if(mInstance == null)
            {
                mInstance = (YRSummerSound) FindObjectOfType(typeof(YRSummerSound));

                if(mInstance == null) 
                {
                    // Need to create a new GameObject to attach the singleton to
                    string goName = typeof(YRSoundManager).ToString();
                    GameObject anchor = GameObject.Find(goName);
                    if(anchor == null) {
                        anchor = new GameObject();
                        anchor.name = goName;
                    }
                    mInstance = anchor.AddComponent<YRSummerSound>();
                }
            }

            return mInstance;
        }
	}

	void OnDrawGizmos() {

        if (__waveDisplay == null)
        {
            return;
        }
	
	}


    /// <summary>
    /// Creates the permanent rider, rider_speednormal and board emitters through YRSoundManager and
    /// registers each one in __permanentEmitters under the same key that later GetEmitter calls
    /// use. Scene objects named "Noze" and "bodyboard" must exist, because their transforms are
    /// dereferenced without a null check.
    /// </summary>
    public void Rider_Init(YRRiderCtrl _riderCtrl, YRCameraCtrl _cameraCtrl)
    {
        __riderCtrl = _riderCtrl;
        __cameraCtrl = _cameraCtrl;

        GameObject noze = GameObject.Find("Noze"); 
		GameObject bodyboard = GameObject.Find("bodyboard");
        
        // Each YRPlayingEmitter stores the emitter's volume at creation as its base volume.
        // updateSoundVolume later scales that base volume, so it is the value to change, not the
        // AudioSource volume alone.
        AudioSource emitterRider = YRSoundManager.CreateEmitter("rider", noze.transform);
        __permanentEmitters["rider"] = new YRPlayingEmitter(emitterRider, emitterRider.volume);
        emitterRider.name = "sound_emitter";

        AudioSource emitterRiderSpeedNormal = YRSoundManager.CreateEmitter("rider_speednormal", emitterRider.transform);
		YRSoundManager.PlayEvent("rider", "ride_normal", "rider_speednormal", getEventInfos("rider_speednormal"));
        __permanentEmitters["rider_speednormal"] = new YRPlayingEmitter(emitterRiderSpeedNormal, emitterRiderSpeedNormal.volume);
        
        AudioSource emitterBoard = YRSoundManager.CreateEmitter("board", bodyboard.transform);
        __permanentEmitters["board"] = new YRPlayingEmitter(emitterBoard, emitterBoard.volume);
        emitterBoard.name = "sound_emitter";
    }


    /// <summary>
    /// Puts the rider back in the swimming state and replaces the rider loop with the swim event.
    /// The "swim" event must be configured in eventsInfos, because its volume is read from the
    /// table without a null check.
    /// </summary>
    public void Rider_Reset()
    {
        __riderIsSwimming = true;
        __riderHasFallen = false;
        __riderInCutback = false;
        __riderInAir = false;
        __riderInTrick = false;

        AudioSource emitterRider = YRSoundManager.GetEmitter("rider");
        emitterRider.Stop();
        YRSoundManager.PlayEvent("rider", "swim", "rider", getEventInfos("swim"));
		// Only the stored base volume is set here. The live AudioSource volume picks it up on the
		// next updateSoundVolume call.
		__permanentEmitters["rider"].volume = (float)getEventInfos("swim")["volume"];

    }


    /// <summary>
    /// Per-frame rider logic. It runs one-time transitions guarded by flags, recomputes the speed
    /// layer's volume, and ends with the shared fade pass. It returns at once if Rider_Init has not
    /// supplied a rider controller.
    /// </summary>
    public void Rider_Update()
    {
        if (__riderCtrl == null)
        {
            return;
        }
        
        // This runs once per reset. The first frame the rider stops paddling, the swim loop is
        // stopped and the riding loop and the board slide loop start. The __riderIsSwimming flag
        // stops this from running again until Rider_Reset.
        if (__riderIsSwimming && !__riderCtrl.IsPaddling())
        {
            __riderIsSwimming = false;
            YRSoundManager.GetEmitter("rider").Stop();
            YRSoundManager.PlayEvent("rider", "ride_normal", "rider_speednormal", getEventInfos("rider_speednormal"));
			__permanentEmitters["rider_speednormal"].emitter.volume = (float)getEventInfos("rider_speednormal")["volume"];
			YRSoundManager.PlayEvent("board", "slide", "board", getEventInfos("slide"));
			__permanentEmitters["board"].emitter.volume = (float)getEventInfos("slide")["volume"];
        }

        // The fall is handled once per reset. Both loops are silenced, the fall sound plays as a
        // one-shot at the rider emitter's position, and a fade-out starts. Because temporary
        // emitters also get the fade coefficient, the fall sound fades out with everything else.
        if (!__riderHasFallen && __riderCtrl.isFalling())
        {
            __riderHasFallen = true;
            YRSoundManager.GetEmitter("rider").Stop();
            YRSoundManager.GetEmitter("board").Stop();
			__permanentEmitters["board"].emitter.volume = 0;
            AudioSource emitter = YRSoundManager.PlayEvent("rider", "fall", YRSoundManager.GetEmitter("rider").transform.position, getEventInfos("fall"));
            __temporaryEmitters.Add(new YRPlayingEmitter(emitter, (float)getEventInfos("fall")["volume"]));
            startFadingOut();
        }

        float speed = __riderCtrl.getSpeed();
        float riderNormal = 0.0f;
        
        // riderNormal stays 0 while swimming. With the current constants, a speed at or below
        // RIDER_SPEED_NORMAL gives 1, and any higher speed takes the next branch and gives 0. For
        // example, speed 5 gives 1 and speed 9 gives 0.
        if (!__riderIsSwimming)
        {
            if (speed <= RIDER_SPEED_NORMAL)
            {
                riderNormal = 1.0f;
            }
            else if (speed > RIDER_SPEED_FAST)
            {
                riderNormal = 0.0f;
            }
            else 
            {
                riderNormal = (1.0f - (speed - RIDER_SPEED_NORMAL) / (RIDER_SPEED_FAST - RIDER_SPEED_NORMAL));
            }
        }
        
		// The speed layer gets louder as riderNormal drops. If the configured volume is 0.5, speed
		// 9 gives 0.5 + 0.15 * 1 = 0.65, and speed 5 leaves it at 0.5. The new value is written to
		// both the AudioSource and the stored base volume, so the fade pass keeps it.
		float volumeRiderSpeedNormal = getEventVolume("rider_speednormal") + 0.15f * (1 - riderNormal);
        YRSoundManager.GetEmitter("rider_speednormal").volume = volumeRiderSpeedNormal;
		__permanentEmitters["rider_speednormal"].volume = volumeRiderSpeedNormal;

        // Update sound volume
        updateSoundVolume();
    }

    public void Rider_EndCutback()
    {
        __riderInCutback = false;
    }

    /// <summary>
    /// Sets the trick flags and plays a one-shot on the board emitter. An air trick plays
    /// "aerial_launch" and marks the rider airborne, so that Rider_EndTrick later plays the
    /// landing. A flat trick plays "flat_2" and leaves the rider not airborne.
    /// </summary>
    public void Rider_LaunchTrick(bool _isAirTrick)
    {
        if (_isAirTrick)
        {
            __riderInTrick = true;
            __riderInAir = true;
            AudioSource emitter = YRSoundManager.PlayEvent("board", "aerial_launch", YRSoundManager.GetEmitter("board").transform, getEventInfos("aerial_launch"));
            __temporaryEmitters.Add(new YRPlayingEmitter(emitter, (float)getEventInfos("aerial_launch")["volume"]));
        }
        else // Flat
        {
            __riderInTrick = true;
            __riderInAir = false;
            AudioSource emitter = YRSoundManager.PlayEvent("board", "flat_2", YRSoundManager.GetEmitter("board").transform, getEventInfos("flat_2"));
            __temporaryEmitters.Add(new YRPlayingEmitter(emitter, (float)getEventInfos("flat_2")["volume"]));
        }
    }

    /// <summary>
    /// The landing sound plays only if the trick was launched as an air trick. Both flags are then
    /// cleared whatever the trick type.
    /// </summary>
    public void Rider_EndTrick()
    {
        if (__riderInAir)
        {
            AudioSource emitter = YRSoundManager.PlayEvent("board", "aerial_land", YRSoundManager.GetEmitter("board").transform, getEventInfos("aerial_land"));
            __temporaryEmitters.Add(new YRPlayingEmitter(emitter, (float)getEventInfos("aerial_land")["volume"]));
        }

        __riderInAir = false;
        __riderInTrick = false;
    }

    /// <summary>
    /// Unlike Rider_EndTrick, this always plays the landing one-shot, whatever the current flags
    /// are.
    /// </summary>
    public void Rider_Land()
    {
        AudioSource emitter = YRSoundManager.PlayEvent("board", "aerial_land", YRSoundManager.GetEmitter("board").transform, getEventInfos("aerial_land"));
        __temporaryEmitters.Add(new YRPlayingEmitter(emitter, (float)getEventInfos("aerial_land")["volume"]));

        __riderInAir = false;
        __riderInTrick = false;
    }

    /// <summary>
    /// Starts the wave layer. It builds the ocean ambience from the maximum wave height, then
    /// creates three foam and three breaking-wave looping emitters. All six start playing at once,
    /// and Wave_Update only moves them and changes their volumes. The fade coefficient starts at 0,
    /// so nothing is audible until a fade-in runs.
    /// </summary>
    public void Wave_Init(YRWaveCtrl _waveCtrl, YRWaveDisplay _waveDisplay)
    {
        __waveCtrl = _waveCtrl; 
        __waveDisplay = _waveDisplay;
        __fadeInOutCoef = 0.0f;

        __fadingIn = false;
        __fadingOut = false;

        YRSoundManager.CreateEmitter("waves", new Vector3(10.0f,  0.0f, 0.0f));
		Hashtable infos = getEventInfos("ocean");
		// Height is normalised over 0 to 5 units. A maximum height of 2.5 gives heightCoef 0.5,
		// volume 0.35 and pitch 1.0. A height of 5 or more gives volume 0.5 and pitch 0.8. The
		// "ocean" event must be configured, because the returned table is written without a null
		// check.
		float heightCoef = Mathf.Clamp01(__waveCtrl.getHeightMax() / 5);
		infos["volume"] = 0.2f + heightCoef * 0.3f; // Big waves are louder
		infos["pitch"] = 1.2f - heightCoef * 0.4f; // Big waves sound deeper
        AudioSource emitter = YRSoundManager.PlayEvent("water", "ocean", "waves", infos);
        __permanentEmitters["waves"] = new YRPlayingEmitter(emitter, (float)infos["volume"]);

        for (int i=1; i<=3; i++)
        {
            // Pool emitters are created far below the scene at y = -1000 so they are out of
            // earshot until Wave_Update assigns them a position.
            AudioSource emitterFoam = YRSoundManager.CreateEmitter("foam"+i, new Vector3(0f, -1000f, 0f));
			YRSoundManager.PlayEvent("water", "foam", "foam" + i, getEventInfos("foam"));
            __permanentEmitters["foam"+i] = new YRPlayingEmitter(emitterFoam, (float)getEventInfos("foam")["volume"]);
        }

        for (int i=1; i<=3; i++)
        {
            AudioSource emitterBreakingWave = YRSoundManager.CreateEmitter("breakingwave"+i, new Vector3(0f, -1000f, 0f));
            YRSoundManager.PlayEvent("water", "breakingwave", "breakingwave"+i, getEventInfos("breakingwave"));
            __permanentEmitters["breakingwave"+i] = new YRPlayingEmitter(emitterBreakingWave, (float)getEventInfos("breakingwave")["volume"]);
        }
    }

    /// <summary>
    /// Prepares a new wave. One-shots are dropped from the fade list, the pool emitters go back to
    /// their parked position, the run lists and crash state are cleared, and a fade-in starts from
    /// silence.
    /// </summary>
    public void Wave_Reset()
    {
        // Emitters removed from this list are no longer scaled by updateSoundVolume. This call
        // does not stop them.
        __temporaryEmitters.Clear();
        for (int i=1; i<=3; i++)
        {
            YRSoundManager.SetEmitterPosition("foam"+i, new Vector3(0f, -1000f, 0f));
            YRSoundManager.SetEmitterPosition("breakingwave"+i, new Vector3(0f, -1000f, 0f));
        }  

        __foamParts = new List<KeyValuePair<int, int>>();
        __exploParts = new List<KeyValuePair<int, int>>();
        __barrelParts = new List<KeyValuePair<int, int>>();
        __fallingParts = new List<KeyValuePair<int, int>>();

        __waveStrength = 1.0f;
        __waveHasCrashed = false;
        __waveWillCrash = 0.0f;

        __currentSpit = null;

        // Fade in/out
        __fadeInOutCoef = 0.0f;
        __fadingIn = false;
        __fadingOut = false;
        
        startFadingIn();
    }

    /// <summary>
    /// Per-frame wave sound logic. All column arrays are indexed from 0 to _nbColumns - 1, and run
    /// bounds are used to index _hollows, _heights and _lipThickness, so every array must cover
    /// those columns. It needs Rider_Init and Wave_Init to have run first.
    /// </summary>
    public void Wave_Update(int _nbColumns, bool[] _isFoam, bool[] _isExplo, int[] _isLipFalling, bool[] _isFoamInBarrel, float[] _hollows, float[] _heights, float[] _lipThickness)
    {
        #region Regroupage of neighboring bones to improve performance
        // Reset lists
        __foamParts.Clear();
        __exploParts.Clear();
        __barrelParts.Clear();
        __fallingParts.Clear();

        // Starting bone of each group
        KeyValuePair<int, int> foamKVP = new KeyValuePair<int, int>(-1, -1);
        KeyValuePair<int, int> exploKVP = new KeyValuePair<int, int>(-1, -1);
        KeyValuePair<int, int> fallingKVP = new KeyValuePair<int, int>(-1, -1);
        KeyValuePair<int, int> barrelKVP = new KeyValuePair<int, int>(-1, -1);

        // A single pass over the columns turns consecutive true flags into (first, last) column
        // pairs. For example, foam flags F,T,T,F,T over 5 columns give (1,2) during the loop and
        // (4,4) from the end-of-wave flush below.
        for (int col = 0 ; col < _nbColumns ; col++)
        {
            if (_isFoam[col])
            {
                if (foamKVP.Key == -1)	// If the current column is in foam but there is no current group, create one
                {
                    foamKVP = new KeyValuePair<int, int>(col, -1);
                }
            }
            else				// If the current column is not in foam
            {
                if (foamKVP.Key != -1)	// AND there is a group running -> end of the group
                {
                    foamKVP = new KeyValuePair<int, int>(foamKVP.Key, col - 1);
                    __foamParts.Add(foamKVP);
                    foamKVP = new KeyValuePair<int, int>(-1, -1);
                }
            }

            //explo
            if (_isExplo[col])
            {
                if (exploKVP.Key == -1)	// If the current column is exploding but there is no current group, create one
                {
                    exploKVP = new KeyValuePair<int, int>(col, -1);
                }
            }
            else				// If the current column is not exploding
            {
                if (exploKVP.Key != -1)	// AND there is a group running -> end of the group
                {
                    exploKVP = new KeyValuePair<int, int>(exploKVP.Key, col - 1);
                    __exploParts.Add(exploKVP);
                    exploKVP = new KeyValuePair<int, int>(-1, -1);
                }
            }

            //barrel
            if (_isFoamInBarrel[col])
            {
                if (barrelKVP.Key == -1)	// If the current column is in the barrel but there is no current group, create one
                {
                    barrelKVP = new KeyValuePair<int, int>(col, -1);
                }
            }
            else				// If the current column is not in the barrel
            {
                if (barrelKVP.Key != -1)	// AND there is a group running -> end of the group
                {
                    barrelKVP = new KeyValuePair<int, int>(barrelKVP.Key, col - 1);
                    __barrelParts.Add(barrelKVP);
                    barrelKVP = new KeyValuePair<int, int>(-1, -1);
                }
            }

            // A lip counts as falling only when its state value is exactly 2.
            if (_isLipFalling[col] == 2)
            {
                if (fallingKVP.Key == -1)	// If the lip of the current column is falling but there is no current group, create one
                {
                    fallingKVP = new KeyValuePair<int, int>(col, -1);
                }
            }
            else				// If the lip of the current column is not falling
            {
                if (fallingKVP.Key != -1)	// AND there is a group running -> end of the group
                {
                    // For falling runs, the closing index is the first column that is no longer
                    // falling. There is no end-of-wave flush for this list, so a run still open at
                    // the last column is not recorded.
                    fallingKVP = new KeyValuePair<int, int>(fallingKVP.Key, col);
                    __fallingParts.Add(fallingKVP);
                    fallingKVP = new KeyValuePair<int, int>(-1, -1);
                }
            }
        }	// For col

        // Still something running at the end of the wave
        if (foamKVP.Key != -1)
        {
            foamKVP = new KeyValuePair<int, int> (foamKVP.Key, _nbColumns - 1);
            __foamParts.Add(foamKVP);
            foamKVP = new KeyValuePair<int, int>(-1, -1);
        }
        if (exploKVP.Key != -1)
        {
            exploKVP = new KeyValuePair<int, int>(exploKVP.Key, _nbColumns - 1);
            __exploParts.Add(exploKVP);
            exploKVP = new KeyValuePair<int, int>(-1, -1);
        }
        if (barrelKVP.Key != -1)
        {
            barrelKVP = new KeyValuePair<int, int>(barrelKVP.Key, _nbColumns - 1);
            __barrelParts.Add(barrelKVP);
            barrelKVP = new KeyValuePair<int, int>(-1, -1);
        }

        #endregion

        // Parameters for __breakingWave sound dynamism
        Vector3 positionCam = __cameraCtrl.GetCurrentCamGameObject().transform.position;
        // Works out whether the camera is inside a barrel. The camera's z must lie between the
        // barrel's two edge bones, and its distance to the barrel centre, measured at the camera's
        // depth, must be less than the centre's distance to the left bone. If several barrels
        // match, the last one sets the distance to the nearer end.
        bool isDynamicBreakingWave = false;
        float distance = 0.0f;
        foreach (KeyValuePair<int, int> barrelPart in __barrelParts)
        {
            Vector3 vertLeft = __waveDisplay.getPositionBone(barrelPart.Key, 15);
            Vector3 vertRight = __waveDisplay.getPositionBone(barrelPart.Value, 25);

            float z = positionCam.z;
            if ((z <= vertRight.z && z >= vertLeft.z) || (z >= vertRight.z && z <= vertLeft.z))
            {
                Vector3 barrelCenter = Vector3.Lerp(vertLeft, vertRight, 0.5f);
                Vector3 camProj = new Vector3(barrelCenter.x, barrelCenter.y, z);
                Vector3 barrelCenter2 = new Vector3(vertLeft.x, vertLeft.y, z);

                float distRDCamCenter = Vector3.Distance(barrelCenter2, camProj);
                float distCamForward = Vector3.Distance(camProj, positionCam);
                // distance is the z gap from the camera to the nearer barrel end. It drives the
                // pitch below.
                if (distCamForward < distRDCamCenter)
                {
                    isDynamicBreakingWave = true;
                    distance = Mathf.Min(Mathf.Abs(vertRight.z - z), Mathf.Abs(vertLeft.z - z));
                }
            }
        }

        // The pitch factor is 1 outside a barrel. Inside one, it falls from 1 at a barrel end to
        // 0.5 at a depth of 0.5 or more. For example, a distance of 0.25 gives dynCoef 0.5 and
        // pitch 0.75.
        float ratio_nbEmitters_barrels = 1.0f;
        if (isDynamicBreakingWave)
        {
            float maxDist = 0.5f;
            float dynCoef = Mathf.Clamp01(1 - (distance / maxDist));
            ratio_nbEmitters_barrels = 0.5f + 0.5f * dynCoef;
        }

        // Update __breakingWave & __foamin sounds
        int nextEmitterNumber_foam = 1;         // The number of the emitter that let us distribute cap/foam sounds on available "emitters" (3 for now)
        int nextEmitterNumber_breaking = 1;     // The number of the emitter that let us distribute breakingwave/explo/barrel sounds on available "emitters" (3 for now)
        
        // Turn off every sound and emitter
        for (int i = 1; i <= 3; i++)
        {
            // Every pool emitter is silenced, both the live volume and the stored base volume, so
            // any emitter not reassigned later this frame stays quiet after the fade pass.
            AudioSource emitter = YRSoundManager.GetEmitter("breakingwave" + i);
            emitter.volume = 0.0f;
            __permanentEmitters["breakingwave" + i].volume = 0.0f;
        }
        for (int i = 1; i <= 3; i++)
        {
            AudioSource emitter = YRSoundManager.GetEmitter("foam" + i);
            emitter.volume = 0.0f;
            __permanentEmitters["foam" + i].volume = 0.0f;
        }

        if (__waveCtrl.waveHasCrashed())		// If the wave has just crashed
        {
            // A result of -1 places the crash sound at column 0 and 1 places it at the last
            // column. In both cases this happens only when that edge column is not foam yet, and
            // it uses one foam emitter and one breaking-wave emitter before any run is served. A
            // result of 0 adds nothing.
            int firstCrash = __waveCtrl.isFirstCrashIntoScreen();
            if (firstCrash != 0)
            {
                if (firstCrash == -1)
                {
                    if (!_isFoam[0])
                    {
                        Vector3 posBreakingWave = __waveDisplay.getPositionBone(0, 30);
                        YRSoundManager.SetEmitterPosition("breakingwave" + nextEmitterNumber_breaking, posBreakingWave);
                        float volumeBreakingWave = getVolumeBreakingWave(_hollows[0], _heights[0], _lipThickness[0]);
                        AudioSource emitterBreakingWave = YRSoundManager.GetEmitter("breakingwave" + nextEmitterNumber_breaking);
                        emitterBreakingWave.volume = getEventVolume("breakingwave") * (0.3f + 0.7f * volumeBreakingWave);
                        __permanentEmitters["breakingwave" + nextEmitterNumber_breaking].volume = emitterBreakingWave.volume;
                        emitterBreakingWave.pitch = ratio_nbEmitters_barrels;

                        YRSoundManager.SetEmitterPosition("foam" + nextEmitterNumber_foam, posBreakingWave);
                        AudioSource emitterFoam = YRSoundManager.GetEmitter("foam" + nextEmitterNumber_foam);
                        emitterFoam.volume = getEventVolume("foam") * (0.3f + 0.7f * volumeBreakingWave);
                        __permanentEmitters["foam" + nextEmitterNumber_foam].volume = emitterFoam.volume;
                        emitterFoam.pitch = ratio_nbEmitters_barrels;

                        nextEmitterNumber_foam++;
                        nextEmitterNumber_breaking++;
                    }
                }
                else if (firstCrash == 1)
                {
                    // This branch uses the last index of _isFoam rather than _nbColumns, so it
                    // relies on the array length matching the column count.
                    if (!_isFoam[_isFoam.Length - 1])
                    {
                        int distIndice = _isFoam.Length - 1;
                        Vector3 posBreakingWave = __waveDisplay.getPositionBone(distIndice, 30);
                        YRSoundManager.SetEmitterPosition("breakingwave" + nextEmitterNumber_breaking, posBreakingWave);
                        float volumeBreakingWave = getVolumeBreakingWave(_hollows[distIndice], _heights[distIndice], _lipThickness[distIndice]);
                        AudioSource emitterBreakingWave = YRSoundManager.GetEmitter("breakingwave" + nextEmitterNumber_breaking);
                        emitterBreakingWave.volume = getEventVolume("breakingwave") * (0.3f + 0.7f * volumeBreakingWave);
                        __permanentEmitters["breakingwave" + nextEmitterNumber_breaking].volume = emitterBreakingWave.volume;
                        emitterBreakingWave.pitch = ratio_nbEmitters_barrels;

                        YRSoundManager.SetEmitterPosition("foam" + nextEmitterNumber_foam, posBreakingWave);
                        AudioSource emitterFoam = YRSoundManager.GetEmitter("foam" + nextEmitterNumber_foam);
                        emitterFoam.volume = getEventVolume("foam") * (0.3f + 0.7f * volumeBreakingWave);
                        __permanentEmitters["foam" + nextEmitterNumber_foam].volume = emitterFoam.volume;
                        emitterFoam.pitch = ratio_nbEmitters_barrels;

                        nextEmitterNumber_foam++;
                        nextEmitterNumber_breaking++;
                    }
                }
            }
        }

        // Update parts of exploded waves
        foreach (KeyValuePair<int, int> exploPart in __exploParts)
        {
            // Explosion runs take breaking-wave emitters in list order until all three are used.
            // Any later runs get no sound this frame.
            if (nextEmitterNumber_breaking <= 3)
            {
                Vector3 vertLeft = __waveDisplay.getPositionBone(exploPart.Key, 30);
                Vector3 vertRight = __waveDisplay.getPositionBone(exploPart.Value, 30);
                
                // The emitter goes to the point on the run that is nearest the listener along z.
                // With the left edge at z 0, the right edge at z 10 and the listener at z 4, the
                // fraction is 0.4. A listener beyond either end is clamped to that end.
                float dist = Mathf.Clamp01((__cameraCtrl.getCurrentListenerObject().transform.position.z - vertLeft.z) / (vertRight.z - vertLeft.z));
                Vector3 posBreakingWave = Vector3.Lerp(vertLeft, vertRight, dist);
                
                YRSoundManager.SetEmitterPosition("breakingwave" + nextEmitterNumber_breaking, posBreakingWave);
                AudioSource emitterBreakingWave = YRSoundManager.GetEmitter("breakingwave" + nextEmitterNumber_breaking);
                float hollow = _hollows[exploPart.Key] * 0.5f + _hollows[exploPart.Value] * 0.5f;
                float height = _heights[exploPart.Key] * 0.5f + _heights[exploPart.Value] * 0.5f;
                float lipThickness = _lipThickness[exploPart.Key] * 0.5f + _lipThickness[exploPart.Value] * 0.5f;
                float volumeBreakingWave = getVolumeBreakingWave(hollow, height, lipThickness);                
                // Wider runs are louder. An index span of 6 gives 0.8 + 0.4 * 0.4 = 0.96, and a
                // span of 15 or more gives the maximum of 1.2.
                float volumeCoef = 0.8f + 0.4f * Mathf.Clamp01((exploPart.Value - exploPart.Key) / 15.0f);
                emitterBreakingWave.volume = getEventVolume("breakingwave") * (0.3f + 0.7f * volumeBreakingWave) * volumeCoef;
                __permanentEmitters["breakingwave" + nextEmitterNumber_breaking].volume = emitterBreakingWave.volume;
                emitterBreakingWave.pitch = ratio_nbEmitters_barrels;
                nextEmitterNumber_breaking++;
            }
        }

        // Update parts of foamy and exploding waves
        foreach (KeyValuePair<int, int> foamPart in __foamParts)
        {
            if (nextEmitterNumber_foam <= 3)
            {
                Vector3 vertLeft = __waveDisplay.getPositionBone(foamPart.Key, 30);
                Vector3 vertRight = __waveDisplay.getPositionBone(foamPart.Value, 30);

                float dist = Mathf.Clamp01((__cameraCtrl.getCurrentListenerObject().transform.position.z - vertLeft.z) / (vertRight.z - vertLeft.z));
                Vector3 posFoam = Vector3.Lerp(vertLeft, vertRight, dist);
                
                YRSoundManager.SetEmitterPosition("foam" + nextEmitterNumber_foam, posFoam);
                AudioSource emitterFoam = YRSoundManager.GetEmitter("foam" + nextEmitterNumber_foam);

                float hollow = _hollows[foamPart.Key] * 0.5f + _hollows[foamPart.Value] * 0.5f;
                float height = _heights[foamPart.Key] * 0.5f + _heights[foamPart.Value] * 0.5f;
                float lipThickness = _lipThickness[foamPart.Key] * 0.5f + _lipThickness[foamPart.Value] * 0.5f;
                float volumeFoam = getVolumeFoam(hollow, height, lipThickness);
                // Foam width is measured against the whole column count instead of a fixed 15. A
                // span of 10 out of 50 columns gives 0.8 + 0.4 * 0.2 = 0.88.
                float volumeCoef = 0.8f + 0.4f * ((float)(foamPart.Value - foamPart.Key) / _nbColumns);
                emitterFoam.volume = getEventVolume("foam") * (0.3f + 0.7f * volumeFoam) * volumeCoef;
                __permanentEmitters["foam" + nextEmitterNumber_foam].volume = emitterFoam.volume;
                emitterFoam.pitch = ratio_nbEmitters_barrels;
                nextEmitterNumber_foam++;
            }
        }

        // Update spit emitter
        if (__currentSpit != null)
        {
            // The latest spray emitter follows the transform that Wave_Spit received, held 2 units
            // along negative z.
            __currentSpit.transform.position = __transformToApplyToSpit.position - Vector3.forward * 2;
        }

        updateSoundVolume();
    }

    /// <summary>
    /// Plays a one-shot spray and remembers it as the current spit, so Wave_Update keeps moving it.
    /// A new call replaces the tracked spray, and the previous one stays where it was.
    /// </summary>
    public void Wave_Spit(Transform _posSpit, YRSpit _spit)
    {
        __transformToApplyToSpit = _posSpit;
        Hashtable infos = getEventInfos("spray");
		// Spit power is clamped to the range 0.3 to 1. A configured volume of 0.8 with power 0.1
		// gives 0.24, and power 2 gives 0.8.
		float volume = (float)infos["volume"] * Mathf.Clamp(_spit.power, 0.3f, 1f);
		infos["volume"] = volume;
        __currentSpit = YRSoundManager.PlayEvent("water", "spray", _posSpit.position - Vector3.forward * 2 * (float)_spit.direction, infos);
        __temporaryEmitters.Add(new YRPlayingEmitter(__currentSpit, volume));
    }

	public void startFadingIn()
    {
        __fadingIn = true;
        __fadingOut = false;
    }

    public void startFadingOut()
    {
        __fadingIn = false;
        __fadingOut = true;
    }

    /// <summary>
    /// Moves the shared fade coefficient toward 1 or 0 and then rewrites every tracked AudioSource
    /// volume as base volume × coefficient × principalVolume. A volume written only to an
    /// AudioSource therefore lasts only until this call.
    /// </summary>
    public void updateSoundVolume()
    {        
        if (__fadingIn)
        {
            // The step is frame-time based. With FADE_IN_OUT_DURATION 3 and a 60 fps frame of
            // about 0.0167 s, each call adds about 0.0056, so a full fade takes about 3 seconds.
            __fadeInOutCoef += Time.deltaTime / FADE_IN_OUT_DURATION;

            if (__fadeInOutCoef > 1.0f)
            {
                __fadeInOutCoef = 1.0f;
                __fadingIn = false;
            }
        }

        if (__fadingOut)
        {
            __fadeInOutCoef -= Time.deltaTime / FADE_IN_OUT_DURATION;

            if (__fadeInOutCoef < 0.0f)
            {
                __fadeInOutCoef = 0.0f;
                __fadingOut = false;
            }
        }
        
        // Permanent emitters are never removed. Each one is rescaled on every call.
        foreach (YRPlayingEmitter emitter in __permanentEmitters.Values)
        {
            emitter.emitter.volume = emitter.volume * __fadeInOutCoef * principalVolume;
        }

        // Temporary emitters whose AudioSource now compares equal to null, such as destroyed
        // one-shots, are dropped by rebuilding the list. The surviving emitters are rescaled.
        List<YRPlayingEmitter> newTempEmitters = new List<YRPlayingEmitter>();
        foreach (YRPlayingEmitter emitter in __temporaryEmitters)
        {
            if (emitter.emitter != null)
            {
                emitter.emitter.volume = emitter.volume * __fadeInOutCoef * principalVolume;
                newTempEmitters.Add(emitter);
            }
        }

        __temporaryEmitters = newTempEmitters;
    }

    /// <summary>
    /// Returns the table built by the first entry in eventsInfos whose name matches exactly, or
    /// null if none matches. Callers that index the result directly require the event to be
    /// configured.
    /// </summary>
    public Hashtable getEventInfos(string _name)
    {
        foreach (YRSummerSoundEventInfos eventInfos in eventsInfos)
        {
            if (eventInfos.name != string.Empty && eventInfos.name.Equals(_name))
            {
                Hashtable table = new Hashtable();
                table = eventInfos.toHashtable();
                return table;
            }
        }
        
        return null;
    }

   

    /// <summary>
    /// A missing event or a missing volume key gives 0 instead of an error, so this is the tolerant
    /// way to read a volume.
    /// </summary>
    public float getEventVolume(string _name)
    {
        Hashtable infos = getEventInfos(_name);
        if (infos != null && infos.ContainsKey("volume")) return (float)infos["volume"];
        return 0.0f;
    }
    
    /// <summary>
    /// Averages the clamped hollow with the height normalised over 5 units. The lip thickness
    /// factor is fixed at 1. For example, hollow 0.6 and height 2.5 give 0.3 + 0.25 = 0.55, which
    /// callers turn into a factor of 0.3 + 0.7 * 0.55 = 0.685.
    /// </summary>
    protected float getVolumeBreakingWave(float _hollow, float _height, float _lipThickness)
    {
        float hollow = Mathf.Clamp01(_hollow);
        float height = Mathf.Clamp01(_height / 5);
		float lipThickness = 1.0f;
        return (hollow * 0.5f + height * 0.5f) * lipThickness;
    } 
    
    /// <summary>
    /// Height weighs most here, and a fixed 0.3 is added, so the result ranges from 0.3 to 1.1. For
    /// example, hollow 0.6 and height 2.5 give 0.06 + 0.35 + 0.3 = 0.71.
    /// </summary>
    protected float getVolumeFoam(float _hollow, float _height, float _lipThickness)
    {
        float hollow = Mathf.Clamp01(_hollow);
        float height = Mathf.Clamp01(_height / 5);
		float lipThickness = 1.0f;
		return (hollow * 0.1f + height * 0.7f) + lipThickness * 0.3f;
    }
}
