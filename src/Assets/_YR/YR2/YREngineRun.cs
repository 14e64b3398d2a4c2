/*
 * Defines the run-event model for a surfing ride: typed events with named values, a log that
 * forwards them to listeners, and maneuver timing and score maths. YREngineRunEvent stores each
 * value as text in a dictionary under a key, and its typed getters parse that text back.
 * YREngineRunLog builds events through the static factories, appends them to its list and passes
 * each one to every registered YREngineRunListener in registration order. Per-frame, barrel and
 * turn progress go to the same listeners without being stored. YRManeuver and its subclasses hold
 * timing-goal codes, which YRTrickCalculator-style static helpers in YRTimingCalculator turn into
 * scores, speed-balance losses and timing grades.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One ride event: a type string plus a bag of string values keyed by the PARAM_ constants.
/// Instances are meant to be built through the static factories below, which fill in the values
/// that suit each type.
/// </summary>
public class YREngineRunEvent
{
	public const string TYPE_PADDLING = "paddling";
	public const string TYPE_TAKEOFF = "takeoff";
	public const string TYPE_CLAIM_START = "claim_start";
	public const string TYPE_CLAIM_STOP = "claim_stop";
	public const string TYPE_FALL = "fall";
	public const string TYPE_WHITEWASH_IN = "whitewash_in";
	public const string TYPE_WHITEWASH_OUT = "whitewash_out";
	public const string TYPE_BARREL_IN = "barrel_in";
	public const string TYPE_BARREL_DEPTH = "barrel_depth";
	public const string TYPE_BARREL_OUT = "barrel_out";
	public const string TYPE_TRICK_START = "trick_start";
	public const string TYPE_TRICK_DONE = "trick_done";
	public const string TYPE_TURN_START = "turn_start";
	public const string TYPE_TURN_DONE = "turn_done";
	/// <summary>
	/// Keys into __values. Each getter reads the same key its factory writes, so a key must stay
	/// identical on both sides.
	/// </summary>
	protected const string PARAM_PADDLING_WAVE_DIRECTION = "wave_direction";
	protected const string PARAM_TAKEOFF_DIRECTION = "takeoff_direction";
	protected const string PARAM_TAKEOFF_TYPE = "takeoff_type";
	protected const string PARAM_TAKEOFF_WAVE_HEIGHT = "takeoff_wave_height";
	protected const string PARAM_TAKEOFF_WAVE_HOLLOW = "takeoff_wave_hollow";
	protected const string PARAM_FALL_TYPE = "fall_type";
	protected const string PARAM_BARREL_DEPTH = "barrel_depth";
	protected const string PARAM_BARREL_LENGTH = "barrel_length";
	protected const string PARAM_BARREL_BONUS_DEPTH = "barrel_bonus_depth";
	protected const string PARAM_BARREL_BONUS_CLAIM = "barrel_bonus_claim";
	protected const string PARAM_TRICK_CODE = "trick_code";
	protected const string PARAM_TRICK_TIMING = "trick_timing";
	protected const string PARAM_TRICK_BARREL_DEPTH = "trick_barrel_depth";
	protected const string PARAM_TURN_CODE = "turn_code";
	protected const string PARAM_TURN_STEP = "turn_step";
	protected const string PARAM_TURN_TIMING = "turn_timing";
	/// <summary>
	/// Ride direction codes; UNKNOWN (0) is also what the direction getters return when the key is
	/// missing.
	/// </summary>
	public const int WAVE_DIRECTION_UNKNOWN = 0;
	public const int WAVE_DIRECTION_RIGHT = 1;
	public const int WAVE_DIRECTION_LEFT = 2;
	protected string __type;
	/// <summary>
	/// Every value is held as text: ints and floats are converted with ToString on the way in and
	/// parsed on the way out.
	/// </summary>
	protected Dictionary<string, string> __values;

	public YREngineRunEvent (string _type) {
		__type = _type;
		__values = new Dictionary<string, string>();
	}

	public string getType() {
		return __type;
	}

	protected void addValue(string _code, int _value) {
		addValue(_code, _value.ToString());
	}

	protected void addValue(string _code, float _value) {
		addValue(_code, _value.ToString());
	}
	
	/// <summary>
	/// Writing an existing key overwrites its value, so each key holds at most one value per event.
	/// </summary>
	protected void addValue(string _code, string _value) {
		__values[_code] = _value;
	}

	/// <summary>
	/// A missing key gives the caller's default rather than throwing.
	/// </summary>
	protected string getValue(string _code, string _default = "") {
		if (__values.ContainsKey(_code)) {
			return __values[_code];
		}
		return _default;
	}

	/// <summary>
	/// A missing or empty value gives _default; any other text goes through int.Parse, which throws
	/// FormatException if the text is not an integer.
	/// </summary>
	protected int getValueToInt(string _code, int _default = 0) {
		string _value = getValue(_code, string.Empty);
		if(_value == string.Empty) {
			return _default;
		}
		return int.Parse(_value);
	}

	/// <summary>
	/// Same rule as getValueToInt, using float.Parse for the conversion.
	/// </summary>
	protected float getValueToFloat(string _code, float _default = 0.0f) {
		string _value = getValue(_code, string.Empty);
		if(_value == string.Empty) {
			return _default;
		}
		return float.Parse(_value);
	}


	// ============================================================================================
	// PADDLING
	// ============================================================================================
	public int paddling_getWaveDirection() {
		// Events of any other type lack this key, so for them the call returns
		// WAVE_DIRECTION_UNKNOWN.
		return getValueToInt(PARAM_PADDLING_WAVE_DIRECTION, WAVE_DIRECTION_UNKNOWN);
	}
	// ============================================================================================
	// TAKINGOFF
	// ============================================================================================
	public int takingoff_getDirection() {
		return getValueToInt(PARAM_TAKEOFF_DIRECTION, WAVE_DIRECTION_UNKNOWN);
	}

	public int takingoff_getType() {
		return getValueToInt(PARAM_TAKEOFF_TYPE, 0);
	}

	public float takingoff_getWaveHeight() {
		return getValueToFloat(PARAM_TAKEOFF_WAVE_HEIGHT, 0.0f);
	}

	// ============================================================================================
	// FALL
	// ============================================================================================
	public string fall_getType() {
		return getValue(PARAM_FALL_TYPE, string.Empty);
	}

	// ============================================================================================
	// BARREL
	// ============================================================================================
	public int barrel_getDepth() {
		// The literal equals PARAM_BARREL_DEPTH and is the key that both BarrelIn and BarrelDepth
		// write, so this getter works for both event types.
		return getValueToInt("barrel_depth", 0);
	}
	public float barrel_getLength() {
		return getValueToFloat(PARAM_BARREL_LENGTH, 0.0f);
	}
	public int barrel_getBonusDepth() {
		return getValueToInt(PARAM_BARREL_BONUS_DEPTH, 0);
	}
	public bool barrel_getBonusClaim() {
		// BarrelOut stores the flag as 1 or 0; only a stored 1 reads back as true, and a missing
		// key reads as false.
		return (getValueToInt(PARAM_BARREL_BONUS_CLAIM, 0) == 1);
	}


	// ============================================================================================
	// TRICKS
	// ============================================================================================
	public string trick_getCode() {
		return getValue(PARAM_TRICK_CODE, string.Empty);
	}
	public float trick_getTiming() {
		return getValueToFloat(PARAM_TRICK_TIMING, 0.0f);
	}
	public int trick_getBarrelDepth() {
		return getValueToInt(PARAM_TRICK_BARREL_DEPTH, 0);
	}

	// ============================================================================================
	// TURNS
	// ============================================================================================
	public string turn_getCode() {
		return getValue(PARAM_TURN_CODE, string.Empty);
	}
	public string turn_getStep() {
		return getValue(PARAM_TURN_STEP, string.Empty);
	}

	public bool turn_isValid() {
		// Only the exact step "none" counts as invalid. TurnStart events carry no step, so their
		// step reads as an empty string and they report valid.
		return turn_getStep() != "none";
	}

	public float turn_getTiming() {
		return getValueToFloat(PARAM_TURN_TIMING, 0.0f);
	}

	// ============================================================================================
	// CONSTRUCTORS
	// ============================================================================================
	// Paddling
	public static YREngineRunEvent Paddling(int _waveDirection = WAVE_DIRECTION_UNKNOWN) {
		// Each factory below follows the same pattern: create an event of one type, then add only
		// the values that type's getters and ToString read.
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_PADDLING);
		_ret.addValue(PARAM_PADDLING_WAVE_DIRECTION, _waveDirection);
		return _ret;
	}
	// TakingOff
	public static YREngineRunEvent Takingoff(int _direction, int _type, float _waveHeight, float _waveHollow) {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_TAKEOFF);
		_ret.addValue(PARAM_TAKEOFF_DIRECTION, _direction);
		_ret.addValue(PARAM_TAKEOFF_TYPE, _type);
		_ret.addValue(PARAM_TAKEOFF_WAVE_HEIGHT, _waveHeight);
		_ret.addValue(PARAM_TAKEOFF_WAVE_HOLLOW, _waveHollow);
		return _ret;
	}
	// Claiming
	public static YREngineRunEvent StartClaiming() {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_CLAIM_START);
		return _ret;
	}
	public static YREngineRunEvent StopClaiming() {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_CLAIM_STOP);
		return _ret;
	}
	// Fall
	public static YREngineRunEvent Fall(string _type) {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_FALL);
		_ret.addValue(PARAM_FALL_TYPE, _type);
		return _ret;
	}
	// Whitewash
	public static YREngineRunEvent WhitewashIn() {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_WHITEWASH_IN);
		return _ret;
	}
	public static YREngineRunEvent WhitewashOut() {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_WHITEWASH_OUT);
		return _ret;
	}
	// Barrel
	public static YREngineRunEvent BarrelIn(int _depth) {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_BARREL_IN);
		_ret.addValue("barrel_depth", _depth);
		return _ret;
	}
	public static YREngineRunEvent BarrelDepth(int _depth) {
		// The type literal equals TYPE_BARREL_DEPTH, which is why ToString routes these events to
		// barrel_depth_toString.
		YREngineRunEvent _ret = new YREngineRunEvent("barrel_depth");
		_ret.addValue("barrel_depth", _depth);
		return _ret;
	}
	public static YREngineRunEvent BarrelOut(float _length, int _depthBonus, bool _claimBonus) {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_BARREL_OUT);
		_ret.addValue(PARAM_BARREL_LENGTH, _length);
		_ret.addValue(PARAM_BARREL_BONUS_DEPTH, _depthBonus);
		// Bool converted to 1/0 so that it round-trips through the integer getter.
		_ret.addValue(PARAM_BARREL_BONUS_CLAIM, (_claimBonus ? 1 : 0));
		return _ret;
	}
	// Trick
	public static YREngineRunEvent TrickDone(string _code, float _timing, int _barrelDepth) {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_TRICK_DONE);
		_ret.addValue(PARAM_TRICK_CODE, _code);
		_ret.addValue(PARAM_TRICK_TIMING, _timing);
		_ret.addValue(PARAM_TRICK_BARREL_DEPTH, _barrelDepth);
		return _ret;
	}
	public static YREngineRunEvent TrickStart(string _code, float _timing, int _barrelDepth) {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_TRICK_START);
		_ret.addValue(PARAM_TRICK_CODE, _code);
		_ret.addValue(PARAM_TRICK_TIMING, _timing);
		_ret.addValue(PARAM_TRICK_BARREL_DEPTH, _barrelDepth);
		return _ret;
	}
	// Turn
	public static YREngineRunEvent TurnDone(string _code, string _step, float _timing) {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_TURN_DONE);
		_ret.addValue(PARAM_TURN_CODE, _code);
		_ret.addValue(PARAM_TURN_STEP, _step);
		_ret.addValue(PARAM_TURN_TIMING, _timing);
		return _ret;
	}
	public static YREngineRunEvent TurnStart(string _code, float _timing) {
		YREngineRunEvent _ret = new YREngineRunEvent(TYPE_TURN_START);
		// No step is stored here; only TurnDone adds PARAM_TURN_STEP.
		_ret.addValue(PARAM_TURN_CODE, _code);
		_ret.addValue(PARAM_TURN_TIMING, _timing);
		return _ret;
	}



	// ==========================================================
	public override string ToString() {
		// Picks a readable sentence for each known type. Every TYPE_ constant has a case here, so
		// the generic fallback is reached only when the public constructor is given some other
		// type string.
		switch(__type) {
			case TYPE_PADDLING:			return paddling_toString();
			case TYPE_TAKEOFF:			return takingoff_toString();
			case TYPE_CLAIM_START:		return claim_start_toString();
			case TYPE_CLAIM_STOP:		return claim_stop_toString();
			case TYPE_FALL:				return fall_toString();
			case TYPE_WHITEWASH_IN:		return whitewash_in_toString();
			case TYPE_WHITEWASH_OUT:	return whitewash_out_toString();
			case TYPE_BARREL_IN:		return barrel_in_toString();
			case TYPE_BARREL_DEPTH:		return barrel_depth_toString();
			case TYPE_BARREL_OUT:		return barrel_out_toString();
			case TYPE_TRICK_DONE:	return trick_toString();
			case TYPE_TURN_DONE:	return turn_toString();
			case TYPE_TRICK_START:	return trickStart_toString();
			case TYPE_TURN_START:	return turnStart_toString();
		}
		// Fallback example: type "foo" with a=1 prints "Run Event (foo) with values: a=1".
		return "Run Event ("+__type+") with values: " + outputValues();
	}

	/// <summary>
	/// Joins the pairs as "key=value" separated by ", "; the index check keeps a separator from
	/// going before the first pair. An empty dictionary gives an empty string.
	/// </summary>
	protected string outputValues() {
		string _ret = string.Empty;
		int _index = 0;
		foreach(KeyValuePair<string, string> _kvp in __values) {
			if (_index > 0)
				_ret += ", ";
			_ret += _kvp.Key + "="+_kvp.Value;
			_index ++;
		}
		return _ret;
	}

	protected string paddling_toString() {
		string _ret = "Rider is paddling on a ";
		int _waveDirection = paddling_getWaveDirection();
		// Any direction other than RIGHT or LEFT, including the UNKNOWN default, is described as
		// an A-frame wave.
		if (_waveDirection == WAVE_DIRECTION_RIGHT)
			_ret += "right-handed wave";
		else if (_waveDirection == WAVE_DIRECTION_LEFT)
			_ret += "left-handed wave";
		else
			_ret += "A-frame wave";
		return _ret;
	}

	protected string takingoff_toString() {
		string _ret = "Rider is taking off on the ";
		int _direction = takingoff_getDirection();
		// Only RIGHT is tested explicitly, so LEFT, UNKNOWN and any other code all print
		// "left-hand side".
		if (_direction == WAVE_DIRECTION_RIGHT)
			_ret += "right-hand side";
		else
			_ret += "left-hand side";
		int _type = takingoff_getType();
		// Takeoff type 1 adds the bottom-turn text and 2 adds the late-takeoff text; any other
		// value adds nothing.
		if (_type == 1)
			_ret += " with a bottom turn";
		else if (_type == 2)
			_ret += " and he's really late!!";
		return _ret;
	}

	protected string claim_start_toString() {
		return "Rider is claiming!";
	}

	protected string claim_stop_toString() {
		return "Rider stopped claiming...";
	}

	protected string whitewash_in_toString() {
		return "Rider is in the whitewash!";
	}

	protected string whitewash_out_toString() {
		return "Rider is back on the wave!";
	}

	protected string barrel_in_toString() {
		return "Rider is in the barrel with depth="+getBarrelDepthToString();
	}

	protected string getBarrelDepthToString() {
		// Depth 1 reads "normal" and 2 reads "deep"; every other value, including 0 and 3, falls
		// to "super deep".
		int _depth = barrel_getDepth();
		if (_depth == 1)
			return "normal";
		else if (_depth == 2)
			return "deep";
		else
			return "super deep";
	}

	protected string barrel_depth_toString() {
		return "Rider still in the barrel with depth="+getBarrelDepthToString();
	}

	protected string barrel_out_toString() {
		string _ret = "Rider made "+barrel_getLength().ToString()+"sec barrel!";
		int _depthBonus = barrel_getBonusDepth();
		bool _claimBonus = barrel_getBonusClaim();
		// Bonus depth codes match the depth codes above: 2 for deep and 3 for super deep. Other
		// values add no text, and the claim bonus is appended independently. Example: length 2.5,
		// bonus 3, claim true gives "Rider made 2.5sec barrel! Bonus SUPER DEEP! Bonus CLAIM!!".
		if (_depthBonus == 2)
			_ret += " Bonus DEEP!";
		else if (_depthBonus == 3)
			_ret += " Bonus SUPER DEEP!";
		if (_claimBonus)
			_ret += " Bonus CLAIM!!";
		return _ret;
	}

	protected string fall_toString() {
		string _ret = "Rider is falling because ";
		string _type = fall_getType();
		_ret += "'"+_type+"'";
		return _ret;
	}

	protected string trickStart_toString() {
		string _ret = "Rider starts trick '";
		_ret += trick_getCode();
		_ret += "' with timing: ";
		_ret += trick_getTiming();
		int _barrelDepth = trick_getBarrelDepth();
		// Barrel depth 1 or more means the trick started in the barrel, and -1 means it started in
		// the whitewash; 0 and other negatives add nothing.
		if (_barrelDepth >= 1)
			_ret += " IN THE BARREL!";
		else if (_barrelDepth == -1)
			_ret += " IN THE WHITEWASH...";
		return _ret;
	}

	protected string trick_toString() {
		string _ret = "Rider has done trick '";
		_ret += trick_getCode();
		_ret += "' with timing: ";
		_ret += trick_getTiming();
		int _barrelDepth = trick_getBarrelDepth();
		// Only the in-barrel case is printed for a finished trick; a depth of -1 adds no text
		// here.
		if (_barrelDepth >= 1)
			_ret += " IN THE BARREL!";
		return _ret;
	}

	protected string turn_toString() {
		string _ret = "Rider has done turn '";
		_ret += turn_getCode();
		_ret += "' to step '";
		_ret += turn_getStep();
		_ret += "' with timing: ";
		_ret += turn_getTiming();
		return _ret;
	}

	protected string turnStart_toString() {
		string _ret = "Rider starts turn '";
		_ret += turn_getCode();
		_ret += "' with timing: ";
		_ret += turn_getTiming();
		return _ret;
	}
}

/// <summary>
/// Receiver for a YREngineRunLog. onEvent gets each logged event once. The three update callbacks
/// receive values that the log forwards as they arrive and does not keep.
/// </summary>
public abstract class YREngineRunListener
{
	public abstract void onEvent(YREngineRunEvent _event);
	public abstract void onUpdate(float _dt);
	public abstract void onUpdateBarrel(float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim);
	public abstract void onUpdateTurn(float _progress, bool _goingLeft);
}

/// <summary>
/// Keeps the events of the current ride and fans out every event and update to the registered
/// listeners. Listeners are only ever added, and they survive reset.
/// </summary>
public class YREngineRunLog
{
	protected List<YREngineRunEvent> __events;
	protected List<YREngineRunListener> __listeners;

	public YREngineRunLog () {
		__listeners = new List<YREngineRunListener>();
		// The listener list must exist before any event is logged, because addEvent notifies
		// through it.
		reset();
	}

	protected void reset() {
		// Creates the event list on first use and clears it afterwards, so the same list instance
		// is reused across rides.
		if (__events == null)
			__events = new List<YREngineRunEvent>();
		else
			__events.Clear();

	}

	protected void addEvent(YREngineRunEvent _event) {
		// The event is stored before listeners are notified. A listener that reads the log from
		// inside onEvent therefore already sees the new event.
		__events.Add(_event);
		notifyListeners(_event);
	}

	protected void notifyListeners(YREngineRunEvent _event) {
		for(int _i = 0; _i< __listeners.Count; _i++) {
			__listeners[_i].onEvent(_event);
		}
	}

	// ======================================================================================
	// LISTENER SYSTEM
	// ======================================================================================
	public void addListener(YREngineRunListener _listener) {
		// Registering the same listener twice has no effect, so it never receives duplicate
		// callbacks.
		if (!__listeners.Contains(_listener))
			__listeners.Add(_listener);
	}

	// ======================================================================================
	// SPECIFIC EVENT LOGGER
	// ======================================================================================
	// Paddling
	public void startPaddling(int _waveDirection = YREngineRunEvent.WAVE_DIRECTION_UNKNOWN) {
		// Paddling starts a new ride: the previous ride's events are cleared first, and the
		// paddling event becomes the first entry.
		reset();
		YREngineRunEvent _e = YREngineRunEvent.Paddling(_waveDirection);
		addEvent(_e);
	}
	// Taking Off
	public void startTakeoff(int _direction, int _type, float _waveHeight, float _waveHollow) {
		YREngineRunEvent _e = YREngineRunEvent.Takingoff(_direction, _type, _waveHeight, _waveHollow);
		addEvent(_e);
	}
	// Claiming
	public void startClaim() {
		YREngineRunEvent _e = YREngineRunEvent.StartClaiming();
		addEvent(_e);
	}
	public void stopClaim() {
		YREngineRunEvent _e = YREngineRunEvent.StopClaiming();
		addEvent(_e);
	}
	// Fall
	public void fall(string _type) {
		YREngineRunEvent _e = YREngineRunEvent.Fall(_type);
		addEvent(_e);
	}
	// Whitewash
	public void whiteWashIn() {
		YREngineRunEvent _e = YREngineRunEvent.WhitewashIn();
		addEvent(_e);
	}
	public void whiteWashOut() {
		YREngineRunEvent _e = YREngineRunEvent.WhitewashOut();
		addEvent(_e);
	}
	// Barrel
	public void barrelIn(int _depth) {
		YREngineRunEvent _e = YREngineRunEvent.BarrelIn(_depth);
		addEvent(_e);
	}
	public void barrelDepth(int _depth) {
		YREngineRunEvent _e = YREngineRunEvent.BarrelDepth(_depth);
		addEvent(_e);
	}
	public void barrelOut(float _length, int _depthBonus, bool _claimBonus) {
		YREngineRunEvent _e = YREngineRunEvent.BarrelOut(_length, _depthBonus, _claimBonus);
		addEvent(_e);
	}
	// Tricks
	public void trickStart(string _code, float _timing, int _barrelDepth) {
		YREngineRunEvent _e = YREngineRunEvent.TrickStart(_code, _timing, _barrelDepth);
		addEvent(_e);
	}
	public void trickDone(string _code, float _timing, int _barrelDepth) {
		YREngineRunEvent _e = YREngineRunEvent.TrickDone(_code, _timing, _barrelDepth);
		addEvent(_e);
	}
	// Turn
	public void turnStart(string _code, float _timing) {
		YREngineRunEvent _e = YREngineRunEvent.TurnStart(_code, _timing);
		addEvent(_e);
	}
	public void turnDone(string _code, string _step, float _timing) {
		YREngineRunEvent _e = YREngineRunEvent.TurnDone(_code, _step, _timing);
		addEvent(_e);
	}

	// ======================================================================================
	// ======================================================================================
	public void update(float _dt) {
		// Per-frame tick forwarded to every listener in registration order; nothing is recorded in
		// the event list.
		for(int _i = 0; _i< __listeners.Count; _i++) {
			__listeners[_i].onUpdate(_dt);
		}
	}

	public void updateBarrel(float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim) {
		// Live barrel progress goes straight to the listeners. Only the barrelIn, barrelDepth and
		// barrelOut calls create stored events.
		for(int _i = 0; _i< __listeners.Count; _i++) {
			__listeners[_i].onUpdateBarrel(_length, _depthBonus, _claimBonus, _progressionToDeep, _progressionToSuperDeep, _progressionToClaim);
		}
	}

	public void updateTurn(float _progression, bool _goingLeft) {
		for(int _i = 0; _i< __listeners.Count; _i++) {
			__listeners[_i].onUpdateTurn(_progression, _goingLeft);
		}
	}
}



public class YREngineRunRidingAction
{
	public YREngineRunRidingAction () {
	}
}




/// <summary>
/// Base for tricks and turns: a code plus timing-goal strings, each matched against one
/// YRTimingCalculator requirement constant, and a speed-balance gain code. Goals left unset stay
/// null, and the calculators score a null requirement as 0.
/// </summary>
public class YRManeuver
{
	protected string __code;
	protected string __timingGoalRiderAngle;
	protected string __timingGoalRiderSpeed;
	protected string __timingGoalRiderHeight;
	protected string __timingGoalWaveBreaking;
	protected string __timingGoalWaveHollow;
	/// <summary>
	/// Timings below this floor count as a full loss in getSpeedBalanceLoss; the floor is 0 until
	/// setTimingGoals sets it.
	/// </summary>
	protected float __timingMin;
	protected string __gainSpeedBalance;

	public YRManeuver(string _code) {
		__code = _code;
	}

	public string getCode() {
		return __code;
	}

	public void setTimingGoals(string _riderAngle, string _riderSpeed, string _riderHeight, string _waveBreaking, string _waveHollow, float _timingMin = 0.0f) {
		__timingMin = _timingMin;
		__timingGoalRiderAngle = _riderAngle;
		__timingGoalRiderSpeed = _riderSpeed;
		__timingGoalRiderHeight = _riderHeight;
		__timingGoalWaveBreaking = _waveBreaking;
		__timingGoalWaveHollow = _waveHollow;
	}

	public void setGain(string _speedBalance) {
		__gainSpeedBalance = _speedBalance;
	}


	public float getSpeedBalanceLoss(float _timing) {
		// A timing under the floor returns the maximum loss of 1.0. Otherwise the gain code picks
		// a linear formula, and an unset or unknown code makes the calculator return 0.
		if (_timing < __timingMin)
			return 1.0f;
		return YRTimingCalculator.CalculateSpeedBalanceLoss(_timing, __gainSpeedBalance);
	}

	public float calculateTiming(float _riderAngle, float _riderSpeed, float _riderHeight, float _waveBreaking, float _waveHollow) {
		// Each calculator grades one measurement as 0, 1 or 2 against its goal.
		int _riderAngleGood = YRTimingCalculator.CalculateRiderAngle(_riderAngle, __timingGoalRiderAngle);
		int _riderSpeedGood = YRTimingCalculator.CalculateRiderSpeed(_riderSpeed, __timingGoalRiderSpeed);
		int _riderHeightGood = YRTimingCalculator.CalculateRiderHeight(_riderHeight, __timingGoalRiderHeight);
		int _waveBreakingGood = YRTimingCalculator.CalculateWaveBreaking(_waveBreaking, __timingGoalWaveBreaking);
		int _waveHollowGood = YRTimingCalculator.CalculateWaveHollow(_waveHollow, __timingGoalWaveHollow);

		// Five grades of at most 2 each sum to 0..10, so dividing by 10 yields a timing in 0..1.
		// Example: grades 2,2,1,1,0 give 6, a timing of 0.6, which ConvertTiming rates as
		// TIMING_GOOD.
		int _total = _riderAngleGood + _riderSpeedGood + _riderHeightGood + _waveBreakingGood + _waveHollowGood;
		float _ret = (float)_total / 10.0f;

		return _ret;
	}
}



/// <summary>
/// Stateless helpers that turn a timing in 0..1 or a raw measurement into grades, scores and
/// losses. Each requirement or type string selects one branch, and unknown strings give 0.
/// </summary>
public class YRTimingCalculator {
	public const string RIDER_ANGLE_MAX					= "rider_angle_max";
	public const string RIDER_ANGLE_UP					= "rider_angle_up";
	public const string RIDER_ANGLE_HORIZONTAL			= "rider_angle_horizontal";
	public const string RIDER_SPEED_MAX					= "rider_speed_max";
	public const string RIDER_SPEED_FAST				= "rider_speed_fast";
	public const string RIDER_SPEED_NORMAL				= "rider_speed_normal";
	public const string RIDER_HEIGHT_MAX				= "rider_height_max";
	public const string RIDER_HEIGHT_TOP				= "rider_height_top";
	public const string RIDER_HEIGHT_MIDDLE				= "rider_height_middle";
	public const string WAVE_BREAKING_BARREL			= "wave_breaking_barrel";
	public const string WAVE_BREAKING_CURL				= "wave_breaking_curl";
	public const string WAVE_BREAKING_FLAT				= "wave_breaking_flat";
	public const string WAVE_HOLLOW_HIGH				= "wave_hollow_high";
	public const string WAVE_HOLLOW_MEDIUM				= "wave_hollow_medium";
	public const string WAVE_HOLLOW_NORMAL				= "wave_hollow_normal";

	public const string SCORE_HIGH = "score_high";
	public const string SCORE_NORMAL = "score_normal";
	public const string SCORE_LOW = "score_low";

	public const string SPEED_BALANCE_GOOD = "speed_balance_good";
	public const string SPEED_BALANCE_NORMAL = "speed_balance_normal";
	public const string SPEED_BALANCE_BAD = "speed_balance_bad";

	public static int TIMING_BAD = 1;
	public static int TIMING_GOOD = 2;
	public static int TIMING_AMAZING = 3;
	/// <summary>
	/// Thresholds are inclusive: 0.8 or more is AMAZING, 0.5 up to 0.8 is GOOD, and anything lower,
	/// including negatives, is BAD.
	/// </summary>
	public static int ConvertTiming(float _timing) {
		if (_timing >= 0.8f)
			return TIMING_AMAZING;
		else if (_timing >= 0.5f)
			return TIMING_GOOD;
		return TIMING_BAD;
	}

	/// <summary>
	/// Interpolates linearly between the band's minimum and maximum by timing. An unknown type
	/// scores 0. Timing is not clamped, so a value above 1 scores past the maximum.
	/// </summary>
	public static int CalculateScore(float _timing, string _type, int _maxMinus = 0) {
		int _min = 0;
		int _max = 0;
		switch(_type) {
			case SCORE_HIGH:
				{
				_max = 10000;
				_min = 5000;
				}
				break;
			case SCORE_NORMAL:
				{
				_max = 8000;
				_min = 3000;
				}
				break;
			case SCORE_LOW:
				{
				_max = 6000;
				_min = 1000;
				}
				break;
			default:
				return 0;
		}

		// for easier combo
		_max -= _maxMinus;

		int _score = Mathf.RoundToInt(_min + (_max - _min) * _timing);
		return _score;
	}

	/// <summary>
	/// Loss falls linearly as timing rises, and the three codes differ only in their starting
	/// value. At timing 1, good gives about 0.15, normal 0.2 and bad 0.25; at timing 0 they give
	/// 0.6, 0.65 and 0.7. Unknown or null codes return 0.
	/// </summary>
	public static float CalculateSpeedBalanceLoss(float _timing, string _type) {
		switch(_type) {
			case SPEED_BALANCE_GOOD:	return 0.6f + -0.45000002f * _timing;
			case SPEED_BALANCE_NORMAL:	return 0.65f + -0.45f * _timing;
			case SPEED_BALANCE_BAD:		return 0.7f + -0.45f * _timing;
		}
		return 0.0f;
	}



	// ======================================================
	// Different timing requirement for different action
	public static int CalculateRiderAngle(float _value, string _timingRequirement) {
		// Each requirement uses two cut-offs to grade the value as 0 (miss), 1 (close) or 2 (on
		// target); the break statements after the returns are never reached. Example for
		// RIDER_ANGLE_MAX: 0.7 grades 1 and 0.85 grades 2.
		switch (_timingRequirement) {
			case RIDER_ANGLE_MAX: {
					if (_value < 0.6f) {
						return 0;
					} else if (_value < 0.8f) {
						return 1;
					}
					return 2;
				}
				break;

			case RIDER_ANGLE_UP: {
					if (_value < 0.2f) {
						return 0;
					} else if (_value < 0.6f) {
						return 1;
					}
					return 2;
				}
				break;

			case RIDER_ANGLE_HORIZONTAL: {
					// Horizontal is graded by distance from zero: |v| up to 0.2 grades 2, up to
					// 0.7 grades 1, and beyond that grades 0. Example: -0.5 grades 1.
					if (_value < -0.7f || _value > 0.7f) {
						return 0;
					} else if (_value < -0.2f || _value > 0.2f) {
						return 1;
					}
					return 2;
				}
				break;

		}
		return 0;
	}


	/// <summary>
	/// MAX and FAST reward high values. NORMAL rewards a band around the middle: 0.4 to 0.6 grades
	/// 2, 0.15 to 0.85 grades 1, and anything outside grades 0.
	/// </summary>
	public static int CalculateRiderSpeed(float _value, string _timingRequirement) {
		switch(_timingRequirement) {
		case RIDER_SPEED_MAX: {
			if(_value < 0.8f) {
				return 0;
			}
			else if(_value < 0.9f) {
				return 1;
			}
			return 2;
			}break;
			
		case RIDER_SPEED_FAST: {
			if(_value < 0.6f) {
				return 0;
			}
			else if(_value < 0.8f) {
				return 1;
			}
			return 2;
			}break;

		case RIDER_SPEED_NORMAL: {
				if(_value < 0.15f || _value > 0.85f) {
					return 0;
				}
				else if(_value < 0.4f || _value > 0.6f) {
					return 1;
				}
				return 2;
			}break;
		}
		return 0;
	}


	/// <summary>
	/// Same threshold shapes as the rider-speed grades, applied to rider height; an unknown
	/// requirement grades 0.
	/// </summary>
	public static int CalculateRiderHeight(float _value, string _timingRequirement) {
		switch (_timingRequirement) {
		case RIDER_HEIGHT_MAX: {
			if(_value < 0.8f) {
				return 0;
			}
			else if(_value < 0.9f) {
				return 1;
			}
			return 2;
			}break;


		case RIDER_HEIGHT_TOP: {
			if(_value < 0.6f) {
				return 0;
			}
			else if(_value < 0.8f) {
				return 1;
			}
			return 2;
			}break;

		
		case RIDER_HEIGHT_MIDDLE: {
			if(_value < 0.15f || _value > 0.85f) {
				return 0;
			}
			else if(_value < 0.4f || _value > 0.6f) {
				return 1;
			}
			return 2;
			}break;

		}
		return 0;
	}

	/// <summary>
	/// BARREL and CURL grade values under their lower bound as 0 and grade values on either side of
	/// a central window as 1. Example for BARREL: 3.9 grades 0, 4.5 grades 2 and 5.0 grades 1.
	/// </summary>
	public static int CalculateWaveBreaking(float _value, string _timingRequirement) {
		switch (_timingRequirement) {
			case WAVE_BREAKING_BARREL: {
					if (_value < 4.0f) {
						return 0;
					} else if (_value < 4.25f || _value > 4.75f) {
						return 1;
					}
					return 2;
				}
				break;

			case WAVE_BREAKING_CURL: {
					if (_value < 3.0f) {
						return 0;
					} else if (_value < 3.5f || _value > 4.5f) {
						return 1;
					}
					return 2;
				}
				break;

			case WAVE_BREAKING_FLAT: {
					// FLAT is a two-sided window: 2.0 to 3.0 grades 2, 0.75 to 4.25 grades 1, and
					// anything else grades 0.
					if (_value < 0.75f || _value > 4.25f) {
						return 0;
					} else if (_value < 2.0f || _value > 3.0f) {
						return 1;
					}
					return 2;
				}
				break;

		}
		return 0;
	}


	/// <summary>
	/// Uses the same thresholds as CalculateWaveBreaking, with HIGH, MEDIUM and NORMAL in place of
	/// BARREL, CURL and FLAT.
	/// </summary>
	public static int CalculateWaveHollow(float _value, string _timingRequirement) {
		switch (_timingRequirement) {
			case WAVE_HOLLOW_HIGH: {
					if (_value < 4.0f) {
						return 0;
					} else if (_value < 4.25f || _value > 4.75f) {
						return 1;
					}
					return 2;
				}
				break;

			case WAVE_HOLLOW_MEDIUM: {
					if (_value < 3.0f) {
						return 0;
					} else if (_value < 3.5f || _value > 4.5f) {
						return 1;
					}
					return 2;
				}
				break;

			case WAVE_HOLLOW_NORMAL: {
					if (_value < 0.75f || _value > 4.25f) {
						return 0;
					} else if (_value < 2.0f || _value > 3.0f) {
						return 1;
					}
					return 2;
				}
				break;
		}
		return 0;
	}
}






/// <summary>
/// A maneuver with two animation lists, one for successful execution and one for falls, plus a flag
/// for air tricks.
/// </summary>
public class YRTrick : YRManeuver
{
	protected bool __isAirTrick;
	protected List<YRTrickAnimation> __animations;
	protected List<YRTrickAnimation> __falls;


	public YRTrick(string _code, bool _isAirTrick) : base(_code){
		__isAirTrick = _isAirTrick;
		__animations = new List<YRTrickAnimation>();
		__falls = new List<YRTrickAnimation>();
	}

	/// <summary>
	/// The _isFall flag only decides which list receives the animation; _isFallLanding is stored on
	/// the animation itself.
	/// </summary>
	public void addAnimation(bool _isFall, string _code, float _length, string _anim, string _animLanding="", bool _isFallLanding = false) {
		YRTrickAnimation _a = new YRTrickAnimation(_code, _length, _anim, _animLanding, _isFallLanding);
		if (!_isFall)
			__animations.Add(_a);
		else
			__falls.Add(_a);
	}

	public YRTrickAnimation chooseAnimation(float _timing, float _waveHeight) {
		// Returns the first non-fall animation added through addAnimation. With none added, the
		// list indexer throws ArgumentOutOfRangeException.
		return __animations[0];
	}

	public YRTrickAnimation chooseFall(float _timing, float _waveHeight) {
		// Returns the first fall animation added; with none added, it throws just as
		// chooseAnimation does.
		return __falls[0];
	}

	public bool isAirTrick() {
		return __isAirTrick;
	}
}

/// <summary>
/// Immutable animation entry holding a code, a length, the main clip name and an optional landing
/// clip (empty by default).
/// </summary>
public class YRTrickAnimation
{
	protected string __code;
	protected float __length;
	protected string __anim;
	protected string __animLanding;
	protected bool __isFallLanding;

	public YRTrickAnimation(string _code, float _length, string _anim, string _animLanding = "", bool _isFallLanding = false) {
		__code = _code;
		__length = _length;
		__anim = _anim;
		__animLanding = _animLanding;
		__isFallLanding = _isFallLanding;
	}

	public float getLength() {
		return __length;
	}
	public string getAnim() {
		return __anim;
	}
	public string getAnimLanding() {
		return __animLanding;
	}
	public bool isFallLanding() {
		return __isFallLanding;
	}
}


public class YRTurn : YRManeuver
{
	public YRTurn (string _code) : base(_code) {
		
	}
}



/// <summary>
/// Named boolean flags for turn control, where any key never set reads as false.
/// </summary>
public class YRTurnCtrl
{
	protected Dictionary<string, bool> __values;

	public YRTurnCtrl () {
		__values = new Dictionary<string, bool>();
	}

	public bool GetBool(string _key) {
		// Reading a missing key inserts it with false, so a read also grows the dictionary.
		if (!__values.ContainsKey(_key)) {
			__values.Add(_key, false);
		}
		return __values[_key];
	}

	public void SetBool(string _key, bool _value) {
		// Adds the key on first use and overwrites it afterwards, so each key holds a single
		// value.
		if (!__values.ContainsKey(_key))
			__values.Add(_key, _value);
		else
			__values[_key] = _value;
	}
}
