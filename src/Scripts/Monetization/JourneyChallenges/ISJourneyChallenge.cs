/*
 * Holds one challenge of a journey wave. loadDataFromXML reads its scores, its boss values and its
 * goals from one XML node, and the getters return them afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class ISJourneyChallenge
{
	protected int __waveId;
	protected bool __boss;
	protected int __score1, __score2, __score3;	//! run scores for 1, 2 and 3 stars
	protected float __bossScoreMin, __bossScoreMax;	//! run scores of the boss (the bot)
	protected float __heatScoreFor10;	//! run score worth a 10 in the boss heat
	protected List<ISJourneyChallengeGoal> __goals = new List<ISJourneyChallengeGoal>();

	public void loadDataFromXML(XmlNode _node, bool _boss)
	{
		__boss = _boss;
		// A missing attribute throws here; the integers are parsed with the device culture.
		__waveId = int.Parse(_node.Attributes["wave"].Value);
		__score1 = int.Parse(_node.Attributes["score_1"].Value);
		__score2 = int.Parse(_node.Attributes["score_2"].Value);
		__score3 = int.Parse(_node.Attributes["score_3"].Value);
		if (__boss)
		{
			// The invariant culture reads 12.5 with a dot whatever the device language; for a
			// non-boss challenge these three values stay 0.
			__bossScoreMin = float.Parse(_node.Attributes["boss_score_min"].Value, CultureInfo.InvariantCulture);
			__bossScoreMax = float.Parse(_node.Attributes["boss_score_max"].Value, CultureInfo.InvariantCulture);
			__heatScoreFor10 = float.Parse(_node.Attributes["heat_score_10"].Value, CultureInfo.InvariantCulture);
		}
		// Goals are appended in document order, so loading twice into one object keeps the earlier
		// goals as well.
		foreach (XmlNode goalNode in _node.SelectNodes("goal"))
		{
			ISJourneyChallengeGoal goal = new ISJourneyChallengeGoal();
			goal.loadDataFromXML(goalNode);
			__goals.Add(goal);
		}
	}

	public int getWaveId() { return __waveId; }
	public bool isBoss() { return __boss; }
	public int getScore1() { return __score1; }
	public int getScore2() { return __score2; }
	public int getScore3() { return __score3; }
	public float getBossScoreMin() { return __bossScoreMin; }
	public float getBossScoreMax() { return __bossScoreMax; }
	public float getHeatScoreFor10() { return __heatScoreFor10; }
	/// <summary>
	/// The list itself is returned, so changes made by callers change the challenge.
	/// </summary>
	public List<ISJourneyChallengeGoal> getGoals() { return __goals; }
}
