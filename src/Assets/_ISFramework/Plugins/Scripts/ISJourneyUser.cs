/*
 * Journey progress of a user, kept as string fields: the highest level reached, the lives with the
 * start time of their regeneration, the best stars and score of each level, and the boss heat in
 * progress. load and export map these fields to and from the data dictionary. mergeConflict keeps
 * the higher level and the best result of each level, and takes the remote value for the other
 * fields. Every setter raises a change event with sendOnChanged. The lives rely on the caller's
 * clock: removeLives starts the timer when lives drop from the maximum, and checkLives adds one
 * life for each full delay that has passed.
 */
using System;
using System.Collections.Generic;

public class ISJourneyUser : ISPluginUserInterface
{
	public const string EVENT_NAME_LEVEL_SET	= "level_set";
	public const string EVENT_NAME_RESULT_SET	= "result_set";
	public const string EVENT_NAME_LIVES_SET	= "lives_set";
	public const string EVENT_NAME_HEAT_SET		= "heat_set";

	public const string FIELD_LEVEL			= "lvl";
	public const string FIELD_LIVES_NB		= "lvsnb";
	public const string FIELD_LIVES_DATE	= "lvsdate";
	public const string FIELD_RESULTS		= "rlts";
	public const string FIELD_HEAT			= "heat";
	public const string HEAT_NONE			= "none";

	protected int __level;
	protected int __nbLives;
	protected DateTime __livesDate;	//! start of the regeneration of the next life
	protected Dictionary<string, List<string>> __results = new Dictionary<string, List<string>>();	//! level id -> [stars, score]
	/// <summary>
	/// null means no heat in progress; it is exported as "none".
	/// </summary>
	protected ISHeat __heat;

	public ISJourneyUser(ISPluginInterface _plugin) : base(_plugin)
	{
	}

	public override void reset()
	{
		__level = 0;
		__nbLives = 0;
		__results.Clear();
		__heat = null;
	}

	public override void loadDefault()
	{
		__level = 0;
		// Defaults start with full lives and start the regeneration clock now.
		__nbLives = ISJourney.CONFIG_USER_LIVES_MAX;
		__livesDate = GameConfig.Now();
	}

	public override void load(Dictionary<string, string> _data)
	{
		__level = readFieldValueToInt(_data, FIELD_LEVEL, 0);
		__nbLives = readFieldValueToInt(_data, FIELD_LIVES_NB, ISJourney.CONFIG_USER_LIVES_MAX);
		__livesDate = readFieldValueToDate(_data, FIELD_LIVES_DATE, GameConfig.Now());
		// A results string maps level ids to [stars, score] lists, using ']' '[' ',' as
		// separators, the same ones export uses.
		__results = ISString.DeserializeDictionaryOfList(readFieldValue(_data, FIELD_RESULTS), ']', '[', ',');
		string heat = readFieldValue(_data, FIELD_HEAT, HEAT_NONE);
		// "none" or a missing field gives no heat; any other string is parsed by ISHeat.
		__heat = heat == HEAT_NONE ? null : new ISHeat(heat);
	}

	public override void export(ref Dictionary<string, string> _data)
	{
		addFieldValue(ref _data, FIELD_LEVEL, __level);
		addFieldValue(ref _data, FIELD_LIVES_NB, __nbLives);
		addFieldValue(ref _data, FIELD_LIVES_DATE, __livesDate);
		addFieldValue(ref _data, FIELD_RESULTS, ISString.Serialize(__results, ']', '[', ','));
		addFieldValue(ref _data, FIELD_HEAT, __heat != null ? __heat.export() : HEAT_NONE);
	}

	public override string mergeConflict(string _keySuffix, string _remoteValue)
	{
		if (_keySuffix == FIELD_LEVEL)
		{
			return ISUtils.MergeMax(ref __level, _remoteValue);
		}
		if (_keySuffix == FIELD_RESULTS)
		{
			// Each remote level goes through storeBestResult, so stars and score each keep the
			// higher of the local and remote values. For example, local [2, 500] and remote [3,
			// 400] give [3, 500].
			foreach (KeyValuePair<string, List<string>> kv in ISString.DeserializeDictionaryOfList(_remoteValue, ']', '[', ','))
			{
				// A remote list with fewer than two entries, or with non-integer values, throws
				// here.
				storeBestResult(kv.Key, int.Parse(kv.Value[0]), int.Parse(kv.Value[1]));
			}
			return ISString.Serialize(__results, ']', '[', ',');
		}
		// Fields with no merge rule take the remote value as is.
		return _remoteValue;
	}

	// LEVEL
	public int getLevel()
	{
		return __level;
	}

	public void setLevel(int _levelId)
	{
		// The level only rises, but the event is sent even when the level is unchanged.
		if (_levelId > __level)
		{
			__level = _levelId;
		}
		sendOnChanged(EVENT_NAME_LEVEL_SET, true);
	}

	// RESULTS: the best stars and the best score of each level
	public int getNbStarsAtLevel(int _levelId)
	{
		return getResult(_levelId, 0);
	}

	public int getScoreAtLevel(int _levelId)
	{
		return getResult(_levelId, 1);
	}

	protected int getResult(int _levelId, int _index)
	{
		List<string> result;
		// A level with no result gives 0; index 0 is the stars and index 1 is the score.
		return __results.TryGetValue(_levelId.ToString(), out result) ? int.Parse(result[_index]) : 0;
	}

	public void setLevelResult(int _levelId, int _nbStars, int _score)
	{
		storeBestResult(_levelId.ToString(), _nbStars, _score);
		sendOnChanged(EVENT_NAME_RESULT_SET, true);
	}

	protected void storeBestResult(string _levelId, int _nbStars, int _score)
	{
		List<string> result;
		if (__results.TryGetValue(_levelId, out result))
		{
			// Stars and score are maxed independently, so the stored pair may mix two different
			// runs.
			_nbStars = Math.Max(_nbStars, int.Parse(result[0]));
			_score = Math.Max(_score, int.Parse(result[1]));
		}
		__results[_levelId] = new List<string> { _nbStars.ToString(), _score.ToString() };
	}

	// LIVES: one life comes back every CONFIG_USER_LIVES_DELAY seconds, up to CONFIG_USER_LIVES_MAX
	public int getNbLives()
	{
		return __nbLives;
	}

	public void addLives(int _nb)
	{
		// No cap here: lives can go above CONFIG_USER_LIVES_MAX.
		__nbLives += _nb;
		sendOnChanged(EVENT_NAME_LIVES_SET, true);
	}

	public void removeLives(int _nb, DateTime _now)
	{
		// The regeneration starts when the user goes under the maximum
		if (__nbLives >= ISJourney.CONFIG_USER_LIVES_MAX)
		{
			// Below the maximum, a timer is already running and is kept, so time already earned
			// toward the next life is not lost.
			__livesDate = _now;
		}
		// Lives never go below zero.
		__nbLives = Math.Max(0, __nbLives - _nb);
		sendOnChanged(EVENT_NAME_LIVES_SET, true);
	}

	public void checkLives(DateTime _now)
	{
		if (__nbLives >= ISJourney.CONFIG_USER_LIVES_MAX) return;
		// Whole delays elapsed. For example, with a delay of 1800 s and 4000 s elapsed, nb = 2.
		int nb = (int)((_now - __livesDate).TotalSeconds / ISJourney.CONFIG_USER_LIVES_DELAY);
		if (nb <= 0) return;
		__nbLives = Math.Min(ISJourney.CONFIG_USER_LIVES_MAX, __nbLives + nb);
		// The date advances by whole delays only: in that example it moves 3600 s, so the
		// remaining 400 s still count toward the next life.
		__livesDate = __livesDate.AddSeconds(nb * ISJourney.CONFIG_USER_LIVES_DELAY);
		sendOnChanged(EVENT_NAME_LIVES_SET, true);
	}

	public int getTimeRemainingToNewLife(DateTime _now)
	{
		if (__nbLives >= ISJourney.CONFIG_USER_LIVES_MAX) return 0;
		// For example, with a delay of 1800 s and 400 s elapsed, 1400 s remain. The result is
		// clamped at 0 when a life is due but checkLives has not run yet.
		return Math.Max(0, ISJourney.CONFIG_USER_LIVES_DELAY - (int)(_now - __livesDate).TotalSeconds);
	}

	// BOSS HEAT in progress
	public ISHeat getHeat()
	{
		return __heat;
	}

	public void setHeat(ISHeat _heat)
	{
		__heat = _heat;
		sendOnChanged(EVENT_NAME_HEAT_SET, true);
	}
}
