/*
 * Fills the in-game panel for one player of a heat: a title with the round and run counter, the
 * player's info, the badge for their rank and the score they need next. initPlayer stops early if
 * the heat or the player is missing, but by then the title has already been set.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRGamePlayHeatPlayer : MonoBehaviour {

	public Text m_title;
	public YRPlayerListItem m_playerInfo;
	public Text m_target;

	public GameObject[] m_rankImages;

	/* ****************************************** */
	// MAIN METHOD
	/* ****************************************** */
	public void initPlayer(ISHeat _heat, int _playerIndex)
	{
		if (_heat == null) { return; }

		// Title
		setName(_heat, _playerIndex);
		ISHeatPlayer player = _heat.getPlayerAt(_playerIndex);
		if (player == null) { return; }

		// Player
		m_playerInfo.setPlayer(player.getPlayerInfo(), false);
		// Rank
		int rank = player.getRank() - 1;
		for (int i = 0; i < m_rankImages.Length; i++)
		{
			m_rankImages[i].SetActive(i == rank);
		}

		// Target score
		int target = 0;
		string trCode = string.Empty;

		// First!
		if (rank == 0)
		{
			// To improve
			target = (int)player.getBestScore(0) + 1;
			trCode = "ingame_heat_run_need_toimprove";
		}
		// Not first
		else
		{
			ISHeatPlayer firstPlayer = _heat.getPlayerRanked(1);
			if (firstPlayer != null)
			{
				// To go to first
				target = (int)firstPlayer.getBestScore(0) + 1;
				trCode = "ingame_heat_run_need_tomovefirst";
			}
		}
		m_target.text = Localization.Localize(trCode).Replace("%s", target.ToString());
	}

	protected void setName(ISHeat _heat, int _playerIndex)
	{
		// Base title
		string title = _heat.getRoundTrKey();
		string roundName = Localization.Localize(title);
		// Only this round key gets the round number appended.
		if (title == "boss_heat_main_txt_round")
		{
			roundName = roundName + " " + _heat.getRoundNumber();
		}

		// Run name
		int nbRunsMax = _heat.getNbRunsMax();
		int nbRuns = _heat.getPlayerNbRuns(_playerIndex);
		// nbRuns counts finished runs, so the counter shows the run in progress; with 2 of 3 runs
		// done it reads 3/3.
		roundName += " - " + Localization.Localize("ingame_heat_run_run_name") + " " + (nbRuns + 1) + "/" + nbRunsMax;

		// Show
		m_title.text = roundName;
	}
}
