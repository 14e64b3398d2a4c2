/*
 * Checks `YREngineRunScore`'s scoring by feeding it engine events and reading back the last barrel
 * or trick score. xUnit builds a new instance for each test, so each one starts with a fresh score
 * already past paddling and take-off. The helpers send a barrel exit, or a trick's start and end
 * at one depth. Each test then compares the results with the class's bonus constants.
 */
using Xunit;

//! The run's scoring rules, from the engine's events
public class YREngineRunScoreTests
{
	YREngineRunScore score = new YREngineRunScore();

	public YREngineRunScoreTests()
	{
		score.onEvent(YREngineRunEvent.Paddling());
		score.onEvent(YREngineRunEvent.Takingoff(1, 0, 1f, 1f));
	}

	/// <summary>
	/// Sends one barrel exit with the given length, depth bonus and claim flag, and returns that
	/// barrel's points.
	/// </summary>
	int barrel(float _length, int _depthBonus = 0, bool _claimBonus = false)
	{
		score.onEvent(YREngineRunEvent.BarrelOut(_length, _depthBonus, _claimBonus));
		return score.getLastBarrelTotalPts();
	}

	/// <summary>
	/// Sends a trick's start and its end with the same code and depth, and returns that trick's
	/// score.
	/// </summary>
	int trick(string _code, int _barrelDepth = 0)
	{
		score.onEvent(YREngineRunEvent.TrickStart(_code, 1f, _barrelDepth));
		score.onEvent(YREngineRunEvent.TrickDone(_code, 1f, _barrelDepth));
		return score.getLastTrickScore();
	}

	[Fact]
	public void aBarrelScoresItsLengthWithBonusesAtTheLongDeepAndClaimThresholds()
	{
		// Below the long threshold a barrel scores 1000 points per unit of length, for example 4.9
		// gives 4900. At 5 the long bonus is added.
		Assert.Equal(4900, barrel(4.9f));
		Assert.Equal(5000 + YREngineRunScore.BARREL_BONUS_LENGTH_LONG, barrel(5f));
		Assert.Equal(10000 + YREngineRunScore.BARREL_BONUS_LENGTH_SUPER_LONG, barrel(10f));
		Assert.Equal(1000 + YREngineRunScore.BARREL_BONUS_DEPTH_DEEP, barrel(1f, YRRiderCtrl.BARREL_DEPTH_DEEP));
		Assert.Equal(1000 + YREngineRunScore.BARREL_BONUS_DEPTH_SUPER_DEEP + YREngineRunScore.BARREL_BONUS_CLAIM, barrel(1f, YRRiderCtrl.BARREL_DEPTH_SUPER_DEEP, true));
		// Each of the five barrels above is counted.
		Assert.Equal(5, score.getBarrelNumber());
	}

	[Fact]
	public void aTrickScoresHalfFromItsThirdTime()
	{
		int full = trick("backflip_bodyboard");
		Assert.Equal(full, trick("backflip_bodyboard"));
		// The third time the trick scores half its full score, rounded (for example 1250 would
		// give 625). The score then reports the trick as repeated.
		Assert.Equal(UnityEngine.Mathf.RoundToInt(full / 2f), trick("backflip_bodyboard"));
		Assert.True(score.getLastTrickRepeated());
	}

	[Fact]
	public void aTrickInTheBarrelHasABonusAndOneInTheWhitewashScoresNothing()
	{
		int full = trick("ars_bodyboard");
		// The same trick at normal barrel depth scores its full score plus the barrel bonus.
		Assert.Equal(full + YREngineRunScore.TRICK_PTS_BARREL_BONUS, trick("ars_bodyboard", YRRiderCtrl.BARREL_DEPTH_NORMAL));
		score.onEvent(YREngineRunEvent.WhitewashIn());
		// Once the rider is in the whitewash, a trick scores nothing.
		Assert.Equal(0, trick("backflip_bodyboard"));
	}
}
