using UnityEngine;

//! Progress of a goal during a run. Status: 0 inactive, 1 current, 2 failed, 4 done, 5 reached while still current
public class ISJourneyChallengeGoalResult
{
	public const int STATUS_INACTIVE = 0;
	public const int STATUS_CURRENT = 1;
	public const int STATUS_FAILED = 2;
	public const int STATUS_DONE = 4;
	public const int STATUS_DONE_CURRENT = 5;

	protected ISJourneyChallengeGoal __goal;
	protected int __status = STATUS_INACTIVE;
	protected float __value;

	public ISJourneyChallengeGoalResult(ISJourneyChallengeGoal _goal)
	{
		__goal = _goal;
	}

	public void start()
	{
		if (__status != STATUS_DONE) __status = STATUS_CURRENT;
	}

	//! A goal reached while current is done; a current one fails (_fail) or goes back to inactive
	public void stop(bool _fail)
	{
		if (__status == STATUS_DONE_CURRENT) __status = STATUS_DONE;
		else if (__status == STATUS_CURRENT || (_fail && __status == STATUS_INACTIVE)) __status = _fail ? STATUS_FAILED : STATUS_INACTIVE;
	}

	//! Sets the value: at the threshold the goal gets _statusReached (and stops with _stop), below it is current; a done goal stays done
	public void updateValue(float _value, int _statusReached, bool _stop)
	{
		if (__status == STATUS_DONE) return;
		__value = _value;
		if (__value < __goal.getThreshold())
		{
			__status = STATUS_CURRENT;
			return;
		}
		__status = _statusReached;
		if (_stop) stop(false);
	}

	public void incrementValue(float _delta, int _statusReached, bool _stop)
	{
		updateValue(__value + _delta, _statusReached, _stop);
	}

	//! Shown after the goal's text in the results: the value reached when the goal is not done
	public string getDisplayedSuffix()
	{
		if (__status == STATUS_DONE) return string.Empty;
		return " (" + (Mathf.Floor(__value * 10f) / 10f).ToString("0.#") + ")";
	}

	public ISJourneyChallengeGoal getGoal() { return __goal; }
	public int getStatus() { return __status; }
	public float getValue() { return __value; }
	public string getType() { return __goal.getType(); }
	public string getTrickCode() { return __goal.getTrickCode(); }
	public int getThreshold() { return __goal.getThreshold(); }
}
