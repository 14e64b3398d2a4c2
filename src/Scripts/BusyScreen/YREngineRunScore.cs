/*
 * Keeps the score of one surf run by listening to run events and per-frame updates. onEvent routes
 * each event type to a handler. Paddling resets the run, and takeoff or leaving the whitewash
 * starts the riding clock that onUpdate turns into points. barrel_out scores a finished barrel,
 * and trick_done or a valid turn_done scores a move through trickDone. trick_start or turn_start
 * has to come before its done event, because it decides whether the move counts as done in the
 * whitewash. All points go through addPoints into one running total, and the getters expose that
 * total, the last barrel and trick breakdowns and the end-of-run records.
 */
using UnityEngine;
using System.Collections.Generic;

public class YREngineRunScore : YREngineRunListener
{
	/// <summary>
	/// Barrel length thresholds in seconds, compared with &gt;=, so a barrel of exactly 5 gets the
	/// long bonus and one of exactly 10 gets the super-long bonus.
	/// </summary>
	public static float BARREL_LENGTH_LONG = 5;
	public static float BARREL_LENGTH_SUPER_LONG = 10;

	/// <summary>
	/// Passed as the max minus to the timing calculator for turns only; tricks pass 0.
	/// </summary>
	public static int TURN_PTS_MINUS = 2000;

	public static int RIDING_NB_PTS_PER_SEC = 100;

	public static int BARREL_NB_PTS_PER_SEC = 1000;
	public static int BARREL_BONUS_LENGTH_LONG = 4000;
	public static int BARREL_BONUS_LENGTH_SUPER_LONG = 12000;
	public static int BARREL_BONUS_DEPTH_DEEP = 2000;
	public static int BARREL_BONUS_DEPTH_SUPER_DEEP = 3000;
	public static int BARREL_BONUS_CLAIM = 1000;

	/// <summary>
	/// A trick's score is halved from its third time in a run onwards, counted separately for each
	/// trick code.
	/// </summary>
	public static int TRICK_NB_TIMES_FOR_REPEAT = 3;
	public static int TRICK_PTS_BARREL_BONUS = 1000;

	protected int __score;

	protected bool __ridingIsOn;
	protected float __ridingTime;

	protected bool __barrelIsOn;
	protected int __barrelTotalPts;
	protected int __barrelLengthPts;
	protected int __barrelLengthBonusPts;
	protected int __barrelDepthBonusPts;
	protected int __barrelClaimBonusPts;

	/// <summary>
	/// Per trick code: how many times it was done this run, and its best score before halving and
	/// barrel bonus.
	/// </summary>
	protected Dictionary<string, int> __tricksDone;
	protected Dictionary<string, int> __tricksHighPoints;

	protected string __lastTrick;
	protected int __lastTrickScore;
	protected float __lastTrickTiming;
	protected bool __lastTrickRepeated;
	protected int __lastTrickBarrelBonus;

	protected string __lastTurn;
	protected string __lastTurnStep;
	protected bool __trickInWhitewash;

	/// <summary>
	/// Fixed table of score types per code, filled once in the constructor; turns use the two
	/// cutback codes.
	/// </summary>
	protected Dictionary<string, string> __trickScores;

    protected int __barrelNumber;
	protected float __barrelLongest;
	protected int __barrelTopScore;

	public YREngineRunScore () : base()
	{
		__tricksDone = new Dictionary<string, int>();
		__tricksHighPoints = new Dictionary<string, int>();

		__trickScores = new Dictionary<string,string>();
		__trickScores.Add("forward_spin_bodyboard", "score_low");
		__trickScores.Add("el_rollo_bodyboard", "score_low");
		__trickScores.Add("backflip_bodyboard", "score_high");
		__trickScores.Add("ars_bodyboard", "score_normal");
		__trickScores.Add("reverse_spin_bodyboard", "score_low");
		__trickScores.Add("invert_air_bodyboard", "score_high");
		__trickScores.Add("reverse_air_bodyboard", "score_high");
		__trickScores.Add("forward_air_bodyboard", "score_high");

		__trickScores.Add("cutback_speedcheck", "score_low");
		__trickScores.Add("cutback_full", "score_normal");
	}

	/// <summary>
	/// Clears the run total, riding time, trick counts and end-of-run barrel records; the
	/// last-barrel and last-trick values keep their old contents until the next barrel or trick.
	/// </summary>
	public void reset()
	{
		__score = 0;
		__ridingTime = 0;
		__tricksDone.Clear();
		__tricksHighPoints.Clear();
		__ridingIsOn = false;
        __barrelNumber = 0;
        __barrelLongest = 0;
        __barrelTopScore = 0;
    }

	public int getScore()
	{
		return __score;
	}

	protected void addPoints(int _pts)
	{
		__score += _pts;
	}

	/* YREngineRunListener */

	public override void onEvent (YREngineRunEvent _event)
	{
		switch (_event.getType())
		{
		// Starting to paddle begins a new run, so every run total starts from zero.
		case "paddling":
			this.reset();
			break;
			
		case "takeoff":
		case "whitewash_out":
			__ridingIsOn = true;
			break;

		case "whitewash_in":
			__ridingIsOn = false;
			break;

		case "barrel_in":
			this.startBarrel(_event.barrel_getDepth());
			break;

		case "barrel_out":
			this.stopBarrel(_event.barrel_getLength(), _event.barrel_getBonusDepth(), _event.barrel_getBonusClaim());
			break;

		// Whitewash state is captured when the move starts, so a move started after a fall or in
		// whitewash scores 0 even if riding resumes before it ends.
		case "trick_start":
		case "turn_start":
			__trickInWhitewash = !__ridingIsOn;
			break;

		case "trick_done":
			this.trickDone(_event.trick_getCode(), _event.trick_getTiming(), _event.trick_getBarrelDepth());
			break;

		case "turn_done":
			// Invalid turns score nothing and do not count toward the repeat rule.
			if (_event.turn_isValid())
			{
				this.turnDone(_event.turn_getCode(), _event.turn_getStep(), _event.turn_getTiming());
			}
			break;

		case "fall":
			this.fall();
			break;
		}
	}

	/// <summary>
	/// Unknown codes get the lowest score type instead of failing.
	/// </summary>
	protected string getScoreTypeForTrick(string _trick)
	{
		if (__trickScores.ContainsKey(_trick))
		{
			return __trickScores[_trick];
		}
		return "score_low";
	}

	/// <summary>
	/// The turn's own code is not used: the step picks cutback_full or else cutback_speedcheck, so
	/// each turn shares the repeat count of its kind.
	/// </summary>
	protected void turnDone(string _code, string _step, float _timing)
	{
		string uniqCode = "cutback_speedcheck";
		if (_step == "cutback_full")
		{
			uniqCode = "cutback_full";
		}

		this.trickDone(uniqCode, _timing, 0, uniqCode, TURN_PTS_MINUS);
	}

	/// <summary>
	/// Scores one move: the timing calculator gives the base score, the per-code count and best are
	/// updated, repeats are halved, then whitewash zeroes the score or a barrel adds a flat bonus.
	/// Example: a third forward_air worth 1500 becomes 750, plus 1000 inside a barrel, so 1750 is
	/// added.
	/// </summary>
	protected void trickDone(string _code, float _timing, int _barrelDepth = 0, string _uniqCode = "", int _maxMinus = 0)
	{
		if (_uniqCode == string.Empty)
		{
			_uniqCode = _code;
		}

		__lastTrick = _code;
		__lastTrickTiming = _timing;
		__lastTrickBarrelBonus = 0;

		string scoreType = getScoreTypeForTrick(_code);
		__lastTrickScore = YRTimingCalculator.CalculateScore(_timing, scoreType, _maxMinus);

		int nb = 0;
		if (__tricksDone.ContainsKey(_code))
		{
			nb = __tricksDone[_code];
		}
		nb++;

		// The count rises even when the move is then zeroed for whitewash.
		__tricksDone[_code] = nb;

		// The best is recorded before halving and bonus, so it reflects timing only.
		if (__tricksHighPoints.ContainsKey(_code))
		{
			if (__tricksHighPoints[_code] < __lastTrickScore)
			{
				__tricksHighPoints[_code] = __lastTrickScore;
			}
		}
		else
		{
			__tricksHighPoints.Add(_code, __lastTrickScore);
		}

		if (nb >= TRICK_NB_TIMES_FOR_REPEAT)
		{
			__lastTrickRepeated = true;
			__lastTrickScore = Mathf.RoundToInt(__lastTrickScore / 2.0f);
		}
		else
		{
			__lastTrickRepeated = false;
		}

		// Whitewash wins over the barrel bonus: no bonus is given and the reported bonus stays 0.
		if (__trickInWhitewash)
		{
			__lastTrickScore = 0;
		}
		else
		{
			if (_barrelDepth >= 1)
			{
				__lastTrickBarrelBonus = TRICK_PTS_BARREL_BONUS;
				__lastTrickScore += __lastTrickBarrelBonus;
			}
		}

		this.addPoints(__lastTrickScore);
	}

	/// <summary>
	/// A fall stops riding points and drops any barrel in progress along with the last barrel
	/// breakdown, but keeps points already earned and the barrel records.
	/// </summary>
	protected void fall()
	{

		__ridingIsOn = false;

		__barrelIsOn = false;
		__barrelTotalPts = 0;
		__barrelLengthPts = 0;
		__barrelLengthBonusPts = 0;
		__barrelDepthBonusPts = 0;
		__barrelClaimBonusPts = 0;
	}

	protected void startBarrel(int _depth)
	{
		__barrelIsOn = true;
	}

	/// <summary>
	/// Example: 6.2 s with depth bonus 2 and a claim gives 6200 + 4000 + 2000 + 1000 = 13200. Depth
	/// bonus values other than 2 and 3 add nothing.
	/// </summary>
	protected void stopBarrel(float _length, int _bonusDepth, bool _bonusClaim)
	{
		__barrelIsOn = false;

		__barrelLengthPts = (int)System.Math.Round(_length * BARREL_NB_PTS_PER_SEC);

		__barrelLengthBonusPts = 0;
		if (_length >= BARREL_LENGTH_SUPER_LONG)
		{
			__barrelLengthBonusPts = BARREL_BONUS_LENGTH_SUPER_LONG;
		}
		else if (_length >= BARREL_LENGTH_LONG)
		{
			__barrelLengthBonusPts = BARREL_BONUS_LENGTH_LONG;
		}

		__barrelDepthBonusPts = 0;
		if (_bonusDepth == 3)
		{
			__barrelDepthBonusPts = BARREL_BONUS_DEPTH_SUPER_DEEP;
		}
		else if (_bonusDepth == 2)
		{
			__barrelDepthBonusPts = BARREL_BONUS_DEPTH_DEEP;
		}

		__barrelClaimBonusPts = 0;
		if (_bonusClaim)
		{
			__barrelClaimBonusPts = BARREL_BONUS_CLAIM;
		}

		__barrelTotalPts = __barrelLengthPts + __barrelLengthBonusPts + __barrelDepthBonusPts + __barrelClaimBonusPts;

		this.addPoints(__barrelTotalPts);

		// variable de mise à jour des records (utile pour la mémorisation pour affichage écran de fin)
		__barrelNumber++;
		// Every barrel_out counts toward the barrel number, even a zero-length one; longest and
		// top score keep the maximum seen since the last reset.
		if (_length > __barrelLongest)
		{
			__barrelLongest = _length;
		}
		if (__barrelTotalPts > __barrelTopScore)
		{
			__barrelTopScore = __barrelTotalPts;
		}
	}

	public int getBarrelNumber()
	{
		return __barrelNumber;
	}

	public float getBarrelLongest()
	{
		return __barrelLongest;
	}

	public int getBarrelTopScore()
	{
		return __barrelTopScore;
	}

	/// <summary>
	/// Each frame is rounded on its own, so points per second depend on frame rate: a frame of 1/60
	/// s gives 1.67, rounded to 2, so 60 such frames give 120 per second.
	/// </summary>
	public override void onUpdate(float _dt)
	{
		if (__ridingIsOn)
		{
			int pts = (int)System.Math.Round(_dt * RIDING_NB_PTS_PER_SEC);
			this.addPoints(pts);

			__ridingTime += _dt;
		}
	}

	public override void onUpdateBarrel (float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim)
	{
	}

	public override void onUpdateTurn (float _progression, bool _goingLeft)
	{
	}

	public float getRidingTime()
	{
		return __ridingTime;
	}

	/// <summary>
	/// Returns 0 outside a barrel; otherwise returns the fraction of the long threshold reached,
	/// e.g. 2.5 s gives 0.5, capped at 1.
	/// </summary>
	public float getBarrelProgressionToLong(float _length)
	{
		if (!__barrelIsOn)
		{
			return 0.0f;	
		}

		return Mathf.Clamp01(_length / BARREL_LENGTH_LONG);
	}

	/// <summary>
	/// Works like the long version but against 10 s, so 2.5 s gives 0.25.
	/// </summary>
	public float getBarrelProgressionToSuperLong(float _length)
	{
		if (!__barrelIsOn)
		{
			return 0.0f;	
		}

		return Mathf.Clamp01(_length / BARREL_LENGTH_SUPER_LONG);
	}

	/// <summary>
	/// These last-barrel values keep the last finished barrel until a fall clears them.
	/// </summary>
	public int getLastBarrelLengthPts()
	{
		return __barrelLengthPts;
	}

	public int getLastBarrelLengthBonusPts()
	{
		return __barrelLengthBonusPts;
	}

	public int getLastBarrelDepthBonusPts()
	{
		return __barrelDepthBonusPts;
	}

	public int getLastBarrelClaimBonusPts()
	{
		return __barrelClaimBonusPts;
	}

	public int getLastBarrelTotalPts()
	{
		return __barrelTotalPts;
	}

	public int getLastTrickScore()
	{
		return __lastTrickScore;
	}

	public int getLastTrickTimingSimple()
	{
		return YRTimingCalculator.ConvertTiming(__lastTrickTiming);
	}

	public float getLastTrickTiming()
	{
		return __lastTrickTiming;
	}

	public string getLastTrickCode()
	{
		return __lastTrick;
	}

	public int getLastTrickBarrelBonus()
	{
		return __lastTrickBarrelBonus;
	}

	public bool getLastTrickRepeated()
	{
		return __lastTrickRepeated;
	}

	/// <summary>
	/// Returns the live dictionary, so later tricks and reset change what the caller holds.
	/// </summary>
	public Dictionary<string, int> getTricksDone()
	{
		return __tricksDone;
	}

	public Dictionary<string, int> getTricksHighscores()
	{
		return __tricksHighPoints;
	}
}
