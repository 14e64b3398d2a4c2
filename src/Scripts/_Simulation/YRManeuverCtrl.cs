/*
 * Runs a rider's tricks. It keeps a table of maneuvers keyed by code and links each one under its
 * parent to form a tree, and it tracks which codes the player may start next. launchManeuver
 * checks the conditions, works out timing and the speed and balance costs, and picks an animation.
 * tryToStartManeuver then starts the trick: a ride trick starts at once, and an air trick waits
 * until the rider reaches the top. update runs every frame. It advances rotation, progression,
 * physics and the failure check, then either chains into an active child maneuver or plays the
 * exit and returns to riding. All rider state is read and written through __riderCtrl.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


public class YRManeuverCtrl  {

    /// <summary>
    /// Read by getTurningSpeed to choose the fast, slow or medium turn rotation speed while a trick
    /// is being entered.
    /// </summary>
    public const int VARIATION_BTN_STATE_IDLE = 0;
    public const int VARIATION_BTN_STATE_UP = 1;
    public const int VARIATION_BTN_STATE_DOWN = 2;
    
    /// <summary>
    /// setBoost accepts only these three timing values. In launchManeuver, NONE leaves timing
    /// unchanged, GOOD lifts only a bad timing to good, and AMAZING forces amazing timing whatever
    /// was computed.
    /// </summary>
    public const float CHEAT_TIMING_NONE = 1.0f;
    public const float CHEAT_TIMING_GOOD = 0.75f;
    public const float CHEAT_TIMING_AMAZING = 0.5f;
    

    // Main vars.
    protected YRRiderCtrl __riderCtrl;
    /// <summary>
    /// Filled by setManeuvers. Dictionary.Add throws if two maneuvers share a code.
    /// </summary>
    protected Dictionary<string, YRManeuver> __maneuvers;
    /// <summary>
    /// Codes whose parent is exactly the empty string, in dictionary order.
    /// </summary>
    protected List<string> __rootManeuvers;
    /// <summary>
    /// Either the same list object as __rootManeuvers, or a fresh list with the current code first
    /// and then its authorized children. Root codes are not filtered by authorization here;
    /// launchManeuver filters them through canDoManeuver.
    /// </summary>
    protected List<string> __availableManeuvers;
    /// <summary>
    /// Codes the player is holding, as given by setActiveManeuvers. reset sets this to null, and
    /// isManeuverActive then reports false for every code.
    /// </summary>
    protected List<string> __activeManeuvers;
    /// <summary>
    /// Whitelist of codes. Null means every code is allowed. The constructor sets it to an empty
    /// list, so no maneuver is authorized until setAuthorizedManeuvers is called.
    /// </summary>
    protected List<string> __authorizedManeuvers;
    
    protected YRManeuver __currentManeuver;
    protected YRManeuverAnimation __currentAnimation;
    protected bool __waitingToStartManeuver;
    protected int __variationBtnState;
    
    // Active maneuver vars.
    protected bool __maneuverExtraActive;

    /// <summary>
    /// Time spent in the current phase (entry, air up, air down or exit). Each phase start sets it
    /// back to 0, and progression divides it by __trickLength.
    /// </summary>
    protected float __trickDt;
    protected float __trickLength;
    /// <summary>
    /// True once the exit phase has started. It makes progression use time, makes rotation use
    /// __turningSpeed, and makes air tricks use ride physics.
    /// </summary>
    protected bool __isDoingExit;
    /// <summary>
    /// True during the upward part of an air trick. startExit clears it to begin the downward part
    /// instead of exiting.
    /// </summary>
    protected bool __airGoingUp;

    /// <summary>
    /// Counts the non-animation ride tricks in the current chain. It is passed to the rider's
    /// progression animation and zeroed when the rider returns to riding.
    /// </summary>
    protected int __currentTurnIndex;
    protected int __directionToTurn = 1;
    /// <summary>
    /// Degrees per second, used only during the exit phase. Entry rotation reads the variation
    /// button on every frame instead.
    /// </summary>
    protected float __turningSpeed;
    protected float __angleToRotate;
    /// <summary>
    /// Degrees turned so far. updateRotation never lets it exceed __angleToRotate, so a turn's
    /// progression ends at exactly 1.
    /// </summary>
    protected float __angleDone;

    /// <summary>
    /// The first maneuver of a chain sets the depth from its own depth. Each ride maneuver chained
    /// after it adds one to the index.
    /// </summary>
    protected int __trickStepIndex;
    protected int __trickStepDepth;

    /// <summary>
    /// Derived from __timing by ConvertTiming and used to scale the speed and balance losses. It is
    /// recomputed only for maneuvers that have timing.
    /// </summary>
    protected float __timingCoef;
    protected int __timing;
    protected float __speedStart;
    /// <summary>
    /// Absolute speed to lose: the maneuver's loss fraction times CALIBRATION_SPEED_MAX, then times
    /// __boostTrick.
    /// </summary>
    protected float __speedLoss;
    protected float __balanceStart;
    /// <summary>
    /// Absolute balance to lose: the maneuver's loss fraction times 100, then times __boostTrick.
    /// </summary>
    protected float __balanceLoss;
    /// <summary>
    /// Decided in launchManeuver and cleared only by reset. Once set, it stays set for the later
    /// maneuvers of the same chain.
    /// </summary>
    protected bool __isGoingToFall;
    protected string __isGoingToFallReason = string.Empty;

    /// <summary>
    /// Multiplies the speed and balance losses. It is clamped to [0,1], so this cheat can only
    /// shrink the losses.
    /// </summary>
    protected float __boostTrick = 1.0f;
    protected float __boostTrickTiming = 1.0f;    
    

    // Init.
    public YRManeuverCtrl(YRRiderCtrl _riderCtrl) {        
        __riderCtrl = _riderCtrl;
        __maneuvers = new Dictionary<string, YRManeuver>();
        __rootManeuvers = new List<string>();
        __availableManeuvers = new List<string>();
        __authorizedManeuvers = new List<string>();
    }



    // Cheats.
    public void setBoost(float _boostTrick, float _boostTrickTiming) {
        // Example: 1.5 becomes 1 and -0.2 becomes 0, which removes all losses.
        __boostTrick = Mathf.Clamp01(_boostTrick);

        // Any other value falls back to 1.0, which turns the timing cheat off.
        if (_boostTrickTiming != 1.0f && _boostTrickTiming != CHEAT_TIMING_GOOD && _boostTrickTiming != 0.5f) {
            __boostTrickTiming = 1.0f;
        }
        else {
            __boostTrickTiming = _boostTrickTiming;
        }
    }


    // Add maneuvers.
    public void setAuthorizedManeuvers(List<string> _maneuvers) {
        __authorizedManeuvers = _maneuvers;
    }

    /// <summary>
    /// With a null whitelist every code passes.
    /// </summary>
    protected bool isManeuverAuthorized(string _code) {
        bool ret = true;
        if (__authorizedManeuvers != null) {
            ret = __authorizedManeuvers.Contains(_code);
        }
        return ret;
    }

    /// <summary>
    /// Dictionary entries are all added before any children are linked. This lets a parent be found
    /// whatever order the list has.
    /// </summary>
    public void setManeuvers(List<YRManeuver> _maneuvers) {

        // Fill __maneuvers.
        __maneuvers.Clear();
        for (int i = 0; i < _maneuvers.Count; i++) {
            __maneuvers.Add(_maneuvers[i].getCode(), _maneuvers[i]);
        }

        // Add children to each maneuver.
        foreach (KeyValuePair<string, YRManeuver> entry in __maneuvers) {
            // A maneuver whose parent code is not in the table is left unlinked and does not
            // become a root either.
            if (!string.IsNullOrEmpty(entry.Value.getParent())) {
                YRManeuver parentManeuver = findManeuver(entry.Value.getParent());
                if (parentManeuver != null) {
                    parentManeuver.addChild(entry.Value);
                }
            }
        }

        // Root maneuvers.
        __rootManeuvers.Clear();
        foreach(KeyValuePair<string, YRManeuver> entry in __maneuvers) {
            if (entry.Value.getParent() == string.Empty) {
                __rootManeuvers.Add(entry.Key);
            }
        }

        // Update available maneuvers.
        updateAvailableManeuvers();
    }



    // Major actions.
    public List<string> getAvailableManeuvers() {
        return __availableManeuvers;
    }

    /// <summary>
    /// The list is stored by reference, so later changes the caller makes to it are seen by
    /// isManeuverActive and getActiveChild.
    /// </summary>
    public void setActiveManeuvers(List<string> _activeManeuvers, int _variationBtnState = VARIATION_BTN_STATE_IDLE) {
        __activeManeuvers = _activeManeuvers;
        __variationBtnState = _variationBtnState;
    }

    /// <summary>
    /// Clears the chain, turn and fall state and turns extra mode off. The maneuver table,
    /// whitelist and boosts are kept. With no current maneuver, the available list goes back to the
    /// roots.
    /// </summary>
    public void reset() {
        
        // Main vars.
        __currentTurnIndex = 0;
        __trickStepIndex = 0;
        __trickStepDepth = 0;
        
        __currentManeuver = null;
        __waitingToStartManeuver = false;
        __angleToRotate = 0.0f;
        __angleDone = 0.0f;
        __activeManeuvers = null;
        __isGoingToFall = false;
        __isGoingToFallReason = string.Empty;

        deactivateManeuverExtra();

        updateAvailableManeuvers();
    }

    public bool isDoingManeuver() {
        return __currentManeuver != null;
    }

    /// <summary>
    /// Checks the whitelist first. Air maneuvers also need a positive universal angle and a
    /// distance from the top within CALIBRATION_AIROK_THRESHOLD.
    /// </summary>
    protected bool canDoManeuver(YRManeuver _maneuver) {

        // Check name permission.
        if (!isManeuverAuthorized(_maneuver.getCode())) {
            return false;
        }

        // Check airok.
        if (_maneuver.isAir()) {

            // Check if at the top.
            float universalAngle = __riderCtrl.getUniversalAngle();
            if (universalAngle <= 0) {
                return false;
            }
            
            // Check if the distance to the top is small enough.
            float distanceFromTop = __riderCtrl.distanceFromTop();
            if (distanceFromTop > YRRiderCtrl.CALIBRATION_AIROK_THRESHOLD) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// An unknown code gives null, and the overload below ignores null. While extra mode is on, the
    /// maneuver's extra version replaces it when one exists.
    /// </summary>
    public void launchManeuver(string _code) {
        
        YRManeuver maneuver = findManeuver(_code);

        // Extra version?
        if (maneuver != null && __maneuverExtraActive) {
            YRManeuver maneuverExtra = maneuver.getExtraVersion();
            if (maneuverExtra != null) {
                maneuver = maneuverExtra;
            }
        }

        launchManeuver(maneuver);
    }
    
    /// <summary>
    /// Example: current maneuver "A" with children "B" and "C", where only "B" is authorized, gives
    /// ["A","B"].
    /// </summary>
    protected void updateAvailableManeuvers() {

        // No current maneuver: root maneuvers are available.
        if (__currentManeuver == null) {
            __availableManeuvers = __rootManeuvers;
        }
        // Current maneuver: the children are available.
        else {
            __availableManeuvers = new List<string>();
            __availableManeuvers.Add(__currentManeuver.getCode());

            List<string> children = __currentManeuver.getChildrenList();
            for (int i = 0; i < children.Count; i++) {
                if (isManeuverAuthorized(children[i])) {
                    __availableManeuvers.Add(children[i]);
                }
            }
        }
    }

    /// <summary>
    /// The order matters. updateAvailableManeuvers needs __currentManeuver, and the losses need
    /// __timingCoef, which the timing step sets first.
    /// </summary>
    protected void launchManeuver(YRManeuver _maneuver) {
        if (_maneuver == null) return;

        // Check if the maneuver can be started, according to its conditions.
        var conditionsOK = canDoManeuver(_maneuver);       
        if (!conditionsOK) {
            UnityEngine.Debug.LogWarning("[YRManeuverCtrl] Can't do maneuver here!");
            return;
        }
        
        // Launch the maneuver.
        __currentManeuver = _maneuver;
        __waitingToStartManeuver = true;

        UnityEngine.Debug.Log("LAUNCH MANEUVER = " + __currentManeuver.getCode());

        // Update available maneuvers.
        updateAvailableManeuvers();

        // Timing.
        if (__currentManeuver.hasTiming()) {

            // Get values from the riderCtrl.
            float speed = 0.0f;
            float pumping = 0.0f;
            float balance = 0.0f;
            float momentum = 0.0f;
            
            // The four values are filled in by the rider through ref parameters.
            __riderCtrl.getTimingValues(ref speed, ref pumping, ref balance, ref momentum);    

            // Check if the maneuver can be made according to these values.
            string forbiddenReason = __currentManeuver.canDoManeuver(balance, momentum, pumping);
            // A non-empty reason makes the timing bad and becomes the fall reason. On its own it
            // does not mark a fall; that happens only if the balance test below fails.
            if (!string.IsNullOrEmpty(forbiddenReason)) {
                __timing = YRTimingCalculator.TIMING_BAD;
                __isGoingToFallReason = forbiddenReason;
            }
            else {
                // Calculate timing.
                __timing = __currentManeuver.calculateTiming(speed);
            }

            // Use cheats.
            if (__boostTrickTiming == CHEAT_TIMING_GOOD && __timing == YRTimingCalculator.TIMING_BAD) {
                __timing = YRTimingCalculator.TIMING_GOOD;
            }
            else if (__boostTrickTiming == CHEAT_TIMING_AMAZING) {
                __timing = YRTimingCalculator.TIMING_AMAZING;
            }

            // Timing coef.
            __timingCoef = YRTimingCalculator.ConvertTiming(__timing);
        }

        // Wave size.
        int waveSizeIndex = YRTimingCalculator.WAVE_SIZE_MEDIUM;

        // Current animation.
        __currentAnimation = __currentManeuver.chooseAnimation(__timing, waveSizeIndex);
        
        // Speed loss.
        float speedLoss = __currentManeuver.getSpeedLoss(__timingCoef);
        __speedStart = __riderCtrl.getSpeed();
        __speedLoss = speedLoss * YRRiderCtrl.CALIBRATION_SPEED_MAX;
        
        // Balance loss.
        float balanceLoss = __currentManeuver.getBalanceLoss(__timingCoef);
        __balanceStart = __riderCtrl.getBalance();
        __balanceLoss = balanceLoss * 100;

        // Boost.
        __speedLoss *= __boostTrick;
        __balanceLoss *= __boostTrick;
        
        // Mini speed loss.
        // No cheating here!
        if (__currentManeuver.isTurn()) {
            float futureSpeed = __speedStart - __speedLoss;
            if (futureSpeed < 3.0f) {
                __speedLoss = __speedStart - 3.0f;
                if (__speedLoss < 0) {
                    __speedLoss = 0;
                }
            }
        }
        
        // Check if will fall.
        if (!__isGoingToFall) {
            // Example: balance 40 with a loss fraction of 0.5 gives a loss of 50, and 50 ≥ 40
            // means a fall. A reason already set by canDoManeuver is kept over the default.
            __isGoingToFall = __balanceLoss >= __balanceStart;
            if (__isGoingToFall && __isGoingToFallReason == string.Empty) {
                __isGoingToFallReason = (!__currentManeuver.isAirTrick() ? "ride_trick" : "air_trick");
            }
        }
    }

    /// <summary>
    /// Must follow a successful launch, because __currentManeuver is used without a null check. It
    /// returns true only while an air trick is still waiting for the top, so the caller should call
    /// again. Otherwise the trick starts and its first update runs with the same _dt.
    /// </summary>
    public bool tryToStartManeuver(float _dt) {
        
        // Can't start maneuver if the rider is in the air,
        // and not arrived at the top.
        bool ret = false;

        // Ride trick.
        if (!__currentManeuver.isAir()) {
            startTrick_ride();
            update(_dt);
        }
        // Air trick.
        else {
            bool isAtTopNow = __riderCtrl.isAtTheTopWithUpdate(_dt);
            if (isAtTopNow) {
                startTrick_air();
                update(_dt);
            }
            else {
                ret = true;
            }
        }

        return ret;
    }

    // Turn.
    protected void initTurnAngles(float _destinationAngle, float _duration, bool _durationIsSpeed = false, float _angleStart = 0.0f, bool _useAngleStart = false) {

        // Angle to do.
        float angleStart = __riderCtrl.getUniversalAngle();
        if (angleStart > 90) {
            angleStart -= 360;
        }
        __angleToRotate = Mathf.Abs(_destinationAngle - angleStart);
        __angleDone = 0;

        // Direction to turn.
        if (angleStart > _destinationAngle) {
            __directionToTurn = -1;
        }
        else {
            __directionToTurn = 1;
        }

        // Speed.
        if (__currentManeuver.isAir()) {
            // Air maneuvers turn at 1000 degrees per second, which is near-instant at normal frame
            // times.
            __turningSpeed = 1000.0f;
        }
        else if (_durationIsSpeed) {
            __turningSpeed = _duration;
        }
        else {
            __turningSpeed = __angleToRotate / _duration;
        }

        // Already done.
        if (_useAngleStart) {
            float angleDone = Mathf.Abs(_angleStart - angleStart);
            __angleDone = angleDone;
            __angleToRotate += angleDone;
        }
    }

    // Maneuver.
    protected void initTrickStart(float _duration) {
        __isDoingExit = false;
        __trickDt = 0;
        __trickLength = _duration;

        // No _duration means no animation.
        if (__trickLength == 0) {
            __trickLength = __currentManeuver.getMaxDuration();
        }
        if (__trickLength == 0) {
            __trickLength = 0.5f;
        }
    }

    /// <summary>
    /// Needs __currentAnimation for the fall id. reset then clears the whole chain.
    /// </summary>
    protected void startFall(string _type) {
        __riderCtrl.fall(_type, __currentAnimation.getFallId().ToString());
        reset();
    }

    /// <summary>
    /// During entry, the variation button can speed up or slow down the turn on every frame. The
    /// exit phase uses the speed initTurnAngles fixed for it.
    /// </summary>
    protected float getTurningSpeed() {

        // Entry/normal/turn.
        if (!__isDoingExit) {

            // Variation button.
            if (__variationBtnState == VARIATION_BTN_STATE_UP) {
                return YRRiderCtrl.CALIBRATION_TURN_ROTATION_SPEED_FAST;
            }
            else if (__variationBtnState == VARIATION_BTN_STATE_DOWN) {
                return YRRiderCtrl.CALIBRATION_TURN_ROTATION_SPEED_SLOW;
            }

            // Basic.
            return YRRiderCtrl.CALIBRATION_TURN_ROTATION_SPEED_MEDIUM;
        }

        return __turningSpeed;
    }

    /// <summary>
    /// Returns the timing coefficient, not the timing category.
    /// </summary>
    public float getTiming() {
        return __timingCoef;
    }

    // Ride trick.
    protected void startTrick_ride() {

        // Already planned to fail: don't play a maneuver that won't be able to display.
        if (__isGoingToFall && !__currentAnimation.fallAtExit()) {
            startFall(__isGoingToFallReason);
            return;
        }

        // Length.
        float length = __currentAnimation.getPlayDuration();
        initTrickStart(length);

        // Turn.
        if (!__currentManeuver.isAnimation()) {
            
            // Turn.
            float turningSpeed = getTurningSpeed();
            float angle = __currentManeuver.getOutAngle();
            // The button speed is passed as a speed, not as a duration. Rotation runs from the
            // maneuver's in angle to its out angle, with the part before the in angle counted as
            // already done.
            initTurnAngles(angle, turningSpeed, true, __currentManeuver.getInAngle(), true);

            // Next turn index.
            __currentTurnIndex++;
        }
        
        // Step depth (and therefore index).
        if (__trickStepDepth == 0) {
            __trickStepIndex = 0;
            __trickStepDepth = __currentManeuver.getDepth();
        }
        else {
            __trickStepIndex++;
        }

        __riderCtrl.startTrick_ride(__currentManeuver.getCode(), __timing, __currentManeuver.isExtra());

        // Animation.
        if (__currentManeuver.isAnimation()) {
            __riderCtrl.startTrickAnimation(__currentManeuver.getId(), __currentAnimation.getDuration(), __trickLength, __currentAnimation.getVersion());
        }
        // Progression turn.
        else {
            __riderCtrl.startTrickProgression(__currentManeuver.getId(), __currentTurnIndex, __currentAnimation.getVersion());
        }

        // Physics.
        int calculationType = (!__isDoingExit) ? YRManeuver.GAIN_CALC_START_TRICK : YRManeuver.GAIN_CALC_EXIT_TRICK;
        updateSpeedBalance(calculationType);
    }    

    // Air trick.
    protected void startTrick_air()
    {
        // Already planned to fail: don't play a maneuver that won't be able to display.
        if (__isGoingToFall && !__currentAnimation.fallAtExit()) {
            startFall(__isGoingToFallReason);
            return;
        }

        // Parameters.
        float length = __riderCtrl.startTrick_air(__currentManeuver.getCode(),
                                                  __timing,
                                                  __timingCoef,
                                                  __currentManeuver.isExtra(),
                                                  __currentManeuver.getAirProjYCoef(),
                                                  __currentManeuver.getAirProjZCoef());

        // Don't have the time to make the whole trick.
        float airTotalDT = __riderCtrl.getAirTotalDT();
        float airMinTime = __currentManeuver.getAirMinTime();
        // If there is too little air time, the fall is flagged. It happens now unless the
        // animation falls at exit; in that case startExit plays it.
        if (airMinTime > 0 && airTotalDT < airMinTime) {
            __isGoingToFall = true;
            if (!__currentAnimation.fallAtExit()) {
                startFall("air_trick_notenoughairtime");
                return;
            }
        }

        // Start trick.
        __airGoingUp = true;
        initTrickStart(length);

        // Animation.
        __riderCtrl.startTrickAnimation(__currentManeuver.getId(), __currentAnimation.getAirUpDuration(), __trickLength, __currentAnimation.getVersion());

        // Physics.
        updateSpeedBalance(YRManeuver.GAIN_CALC_START_TRICK);
    }

    // Physics.
    protected void updateSpeedBalance(int _calculationType, float _progression = 0.0f) {
        if (__currentManeuver.getGainCalculation() == _calculationType) {
            
            if (_calculationType == YRManeuver.GAIN_CALC_START_TRICK || _calculationType == YRManeuver.GAIN_CALC_EXIT_TRICK) {
                _progression = 1.0f;
            }

            // Speed.
            float futureSpeed = __speedStart - Mathf.Lerp(0.0f, __speedLoss, _progression);
            __riderCtrl.setSpeed(futureSpeed);

            // Balance.
            __riderCtrl.balance = __balanceStart - Mathf.Lerp(0.0f, __balanceLoss, _progression);
        }
    }


    // Update maneuver.
    protected float calculateCurrentTrickProgression(float _dt) {
        
        // Progression.
        __trickDt += _dt;
        float trickProgression = 0;

        // Turn.
        if (__currentManeuver.isTurn() && !__isDoingExit) {
            trickProgression = __angleDone / __angleToRotate;
        }

        // Air.
        else if (__currentManeuver.isAir() && !__isDoingExit) {

            // Going up.
            if (__airGoingUp) {
                trickProgression = __trickDt / __trickLength;
            }
            // Going down.
            else {
                bool hasLanded = __riderCtrl.air_checkForLanding();
                if (hasLanded) {
                    trickProgression = 1.0f;
                }
                else {
                    trickProgression = __trickDt / __trickLength;
                }
            }
        }

        // Other (ride trick animation, or trick exit animation).
        else {
            trickProgression = __trickDt / __trickLength;
        }
        trickProgression = Mathf.Clamp01(trickProgression);

        return trickProgression;
    }
    /// <summary>
    /// Rotation happens only for turn maneuvers and during any exit. Example: done 170 of 180 with
    /// a 15-degree step goes to 185, so the step is cut to 10 and done becomes 180.
    /// </summary>
    protected void updateRotation(float _dt) {

        // Rotation: rider turn <=> trick turn, or trick exit.
        bool turnRider = (__currentManeuver.isTurn() || __isDoingExit == true);
		if (turnRider) {
            float rotationSpeed = getTurningSpeed();
            float turningSpeed = rotationSpeed * _dt;

            // Increment total angle.
            __angleDone += turningSpeed;
            if (__angleDone > __angleToRotate) {
                turningSpeed -= (__angleDone - __angleToRotate);
                __angleDone = __angleToRotate;
            }

            // Add turning speed to the universal angle.
            float newUniversalAngle = __riderCtrl.getUniversalAngle();
            newUniversalAngle += turningSpeed * __directionToTurn;
            __riderCtrl.setUniversalAngle(newUniversalAngle);
        }
    }
    protected void updatePhysics(float _dt) {

        // Trick turn: ride.
        if (__currentManeuver.isTurn()) {
            __riderCtrl.update_physicsNormal(_dt, false, false);

            // The upper display bound widens from 20 to 180 when the turn ends past -180.
            float displayMax = 20;
            if (__currentManeuver.getOutAngle() < -180) {
                displayMax = 180;
            }

            __riderCtrl.update_ride_display(_dt, -180, displayMax);
        }

        // Air trick.
        else if (__currentManeuver.isAir()) {
            if (!__isDoingExit) {
                __riderCtrl.air_update(_dt);
            }
            else {
                __riderCtrl.update_physicsSimpleToFutureSpeedAndBalance(_dt, false, true);
                __riderCtrl.update_ride_display(_dt, -180, 20);
            }	
        }

        // Nothing special to do: ride stability stuff will automatically manage updates.
        else {
            __riderCtrl.update_physicsSimpleToFutureSpeedAndBalance(_dt, false, true);
            __riderCtrl.update_ride_display(_dt, -20, 20);
        }
    }

    protected bool isManeuverActive(string _code) {
        if (__activeManeuvers == null) {
            return false;
        }

        return __activeManeuvers.Contains(_code);
    }

    /// <summary>
    /// Rotation runs before progression, so a turn's progress includes this frame's angle. The
    /// balance check runs after the gains, so a loss applied this frame can trigger the fall.
    /// </summary>
    public void update(float _dt) {
        if (__currentManeuver == null) return;


        // Rotation.
        updateRotation(_dt);

        // Progression & exit triggering.
        float trickProgression = calculateCurrentTrickProgression(_dt);
        
        // Update animation.
        if (!__isDoingExit) {
            __riderCtrl.updateManeuverProgression(trickProgression, __currentManeuver.getCode(), __trickStepIndex, __trickStepDepth);
        }

        // Progression speed/balance.
        if (trickProgression < 1.0f) {
            updateSpeedBalance(YRManeuver.GAIN_CALC_DURING_TRICK, trickProgression);
        }


        // Check for failure.
        if (__riderCtrl.balance <= 0) {
            __riderCtrl.fall("ride_trick", __currentAnimation.getFallId().ToString());
            reset();
            return;
        }

        
        // Physics.
        updatePhysics(_dt);

        // Update animation.
        if (!__currentManeuver.isAnimation() && !__isDoingExit) {
            __riderCtrl.updateTrickAnimation(trickProgression, __currentTurnIndex);
        }


        // Try to exit.
        bool manualExit = false;
        // Releasing the key after the minimum progression ends a maneuver that allows it, by
        // forcing progression to 1.
        if (!__isDoingExit && __currentManeuver.canEndAtKeyRelease() && trickProgression >= __currentManeuver.getMinProgressionToRelease() && !isManeuverActive(__currentManeuver.getCode())) {
            manualExit = true;
            trickProgression = 1;
        }
        // Clamp01 returns exactly 1 at or past the end, so this equality test is reached.
        if (trickProgression == 1) {
            tryToExit(_dt, manualExit);
        }
    }

    /// <summary>
    /// Outside the exit phase, an active child that passes canDoManeuver is launched and started in
    /// the same frame, so a chain has no gap. A release-ending maneuver held at full progression
    /// waits until max duration and keeps checking children meanwhile. At the end of the exit
    /// phase, the rider is snapped to the riding angle and returned to riding.
    /// </summary>
    protected void tryToExit(float _dt, bool _manualExit) {
        if (!__isDoingExit) {
            
            // Try to launch next maneuver: trick months.
            YRManeuver nextManeuver = __currentManeuver.getActiveChild(__activeManeuvers);
            if (nextManeuver != null && canDoManeuver(nextManeuver)) {
                launchManeuver(nextManeuver);
                tryToStartManeuver(_dt);
            }
            else {

                // Least effort.
                bool shouldExit = false;
                if (_manualExit) {
                    shouldExit = true;
                }

                // If the maneuver cannot have an early exit, then force exit when the max progression is reached.
                else if(!__currentManeuver.canEndAtKeyRelease()) {
                    shouldExit = true;
                }

                // Max progression reached: force exit so the child maneuvers won't be checked anymore.
                else {
                    float maxDuration = __currentManeuver.getMaxDuration();
                    shouldExit = __trickDt >= maxDuration;
                }

                // Let's finish this maneuver if it has to be done.
                if (shouldExit) {
                    startExit();
                }
            }
        }
        else {
            // Set angle to riding.
            float angle = __currentManeuver.getAngleToRiding();       
            // The bottom and top positions override the maneuver's riding angle with 0 and -20.
            if (__riderCtrl.isAtTheBottom()) {
                angle = 0;
            }
            else if (__riderCtrl.isAtTheTop()) {
                angle = -20;
            }
            __riderCtrl.rotationY = __riderCtrl.universalToRiderAngle(angle);          

            // Go back to riding.
            __riderCtrl.trick_finish(__currentManeuver.getCode(), __timing, __currentManeuver.isExtra());
            goBackToRiding(_dt);
        }
    }

    /// <summary>
    /// The first call for an air trick only switches to the downward phase. Its next full
    /// progression calls this again and reaches the exit branch.
    /// </summary>
    protected void startExit() {

        // Air trick: slow trick down.
        if (__currentManeuver.isAir() && __airGoingUp) {
            __airGoingUp = false;
            __trickDt = 0.0f;
            __trickLength = __riderCtrl.getAirDownDT();

            __riderCtrl.startAirDownAnimation(__currentAnimation.getAirDownDuration(), __trickLength);
        }

        // Trick exit.
        else {

            // At trick exit: would it fail?
            if (__isGoingToFall && __currentAnimation.fallAtExit()) {
                startFall(__isGoingToFallReason);
                return;
            }

            __isDoingExit = true;
            __trickDt = 0.0f;
            __trickLength = __currentAnimation.getExitPlayDuration();
            
            // Turn.
            float angle = __currentManeuver.getAngleToRiding();
            // The exit turn reaches the riding angle over the exit length, at a speed of angle
            // divided by length.
            initTurnAngles(angle, __trickLength);

            // Animation.
            __riderCtrl.startTrickExitAnimation(__currentAnimation.getExitDuration(), __trickLength);

            // Update speed/balance.
            updateSpeedBalance(YRManeuver.GAIN_CALC_EXIT_TRICK);

            // Air trick: trigger landing here.
            if (__currentManeuver.isAir()) {
                __riderCtrl.landing_start();
            }
        }
    }

    /// <summary>
    /// Clears the chain indexes and the current maneuver so the roots become available again. Extra
    /// mode ends here, so it lasts for one chain.
    /// </summary>
    protected void goBackToRiding(float _dt) {

        // Reset maneuver.
        __currentTurnIndex = 0;
        __trickStepIndex = 0;
        __trickStepDepth = 0;
        
        __currentManeuver = null;
        __currentAnimation = null;
        updateAvailableManeuvers();

        deactivateManeuverExtra();

        // Trigger sounds, particle.
        __riderCtrl.goBackToRiding(_dt);
    }



    // Get from names.
    protected YRManeuver findManeuver(string _code) {
        if (__maneuvers.ContainsKey(_code)) {
            return __maneuvers[_code];
        }
        return null;
    }



    // Extra.
    public bool isManeuverExtraActive() {
        return __maneuverExtraActive;
    }

    /// <summary>
    /// The rider is told only when the state actually changes.
    /// </summary>
    public void activateManeuverExtra() {
        if (__maneuverExtraActive == false) {
            __maneuverExtraActive = true;

            // Log.
            __riderCtrl.sendManeuverExtraLog(__maneuverExtraActive);
        }       
    }

    public void deactivateManeuverExtra() {
        if (__maneuverExtraActive == true) {
            __maneuverExtraActive = false;

            // Log.
            __riderCtrl.sendManeuverExtraLog(__maneuverExtraActive);
        }
    }
}
