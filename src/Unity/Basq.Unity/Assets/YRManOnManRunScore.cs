/*
 * One row of a head-to-head score table: a run label and the two players' scores for that run.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRManOnManRunScore : MonoBehaviour {

	public Text m_runName;
	public YRRunScore m_score1;
	public YRRunScore m_score2;

	/* ****************************************** */
	// MAIN METHOD
	/* ****************************************** */
	public void setRunIndex(int _index, string _trCode = "ingame_heat_run_run_name")
	{
		// The label is the localized name followed by the index; for example, index 2 gives the
		// run name and then 2.
		m_runName.text = Localization.Localize(_trCode) + " " + _index.ToString();
	}

	public void reset()
	{
		m_score1.reset();
		m_score2.reset();
	}

	public void setScores(int _score1, bool _strike1, int _score2, bool _strike2, string _pbp1 = "", string _pbp2 = "", string _id1 = "", string _id2 = "")
	{
		// A negative score clears that side to its empty state instead of showing a number.
		if (_score1 < 0) { m_score1.reset(); }
		else { m_score1.setScore(_score1, _strike1, _pbp1, _id1); }

		if (_score2 < 0) { m_score2.reset(); }
		else { m_score2.setScore(_score2, _strike2, _pbp2, _id2); }
	}
}
