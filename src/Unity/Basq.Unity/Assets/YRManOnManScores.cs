/*
 * Head-to-head score table for a two-player heat, with one row per run. Awake numbers the rows
 * from 1. updateFromHeat fills one row for each run done by either player and clears the rest, or
 * clears every row when either player is missing.
 */
using UnityEngine;

public class YRManOnManScores : MonoBehaviour {

	public YRManOnManRunScore[] m_scores;

	/* ****************************************** */
	// MAIN METHOD
	/* ****************************************** */
	private void Awake()
	{
		for (int i = 0; i < m_scores.Length; i++)
		{
			m_scores[i].setRunIndex(i+1);
		}
	}

	protected void reset()
	{
		for (int i = 0; i < m_scores.Length; i++)
		{
			m_scores[i].reset();
		}
	}

	public void updateFromHeat(ISHeat _heat)
	{
		ISHeatPlayer player1 = _heat.getPlayerAt(0);
		ISHeatPlayer player2 = _heat.getPlayerAt(1);
		if (player1 == null || player2 == null)
		{
			reset();
			return;
		}

		ISHeatScores scores1 = _heat.getPlayerAt(0).getScores();
		ISHeatScores scores2 = _heat.getPlayerAt(1).getScores();

		// The longer of the two run histories decides how many rows get filled.
		int nb = Mathf.Max(scores1.getNbRunsDone(), scores2.getNbRunsDone());
		int best1 = (int)scores1.getBest(0);
		int best2 = (int)scores2.getBest(0);
		bool isPlayer1StrikeDone = false;
		bool isPlayer2StrikeDone = false;
		for (int i = 0; i < nb; i++)
		{
			int score1 = (int)scores1.getScoreAt(i);
			int score2 = (int)scores2.getScoreAt(i);
			string pbp1 = scores1.getPlayByPlayAt(i);
			string pbp2 = scores2.getPlayByPlayAt(i);

			bool strike1 = true;
			bool strike2 = true;
			// For each player, only the first run that equals their best stays unstruck. For
			// example, scores 10, 15, 15 with a best of 15 strike runs 1 and 3 and leave run 2.
			if (!isPlayer1StrikeDone && best1 == score1)
			{
				strike1 = false;
				isPlayer1StrikeDone = true;
			}
			
			if (!isPlayer2StrikeDone && best2 == score2)
			{
				strike2 = false;
				isPlayer2StrikeDone = true;
			}

			m_scores[i].setScores(score1, strike1, score2, strike2, pbp1, pbp2, player1.getId(), player2.getId());
		}

		for (int i = nb; i < m_scores.Length; i++)
		{
			m_scores[i].reset();
		}
	}
}
