/*
 * Fills a fixed pool of challenge line widgets with a challenge's goals, or with a result's goal
 * results, one line per goal in order, and hides the lines left over. setChallenge and
 * setChallengeFromResult do the full setup: they show each line, set its index, fill its content
 * and hide the extra lines. updateChallengeProgression only refreshes the content of lines already
 * set up, so it relies on an earlier setup with the same goal count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YRChallengeGroup: MonoBehaviour
{
	public List<YRChallengeLine> m_lines;
	public bool m_showLineBackground = true;

	public YRChallengeGroup()
	{
		
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void show()
	{
		gameObject.SetActive(true);
	}

	public void setChallenge(ISJourneyChallenge _challenge, int _levelIndex, ISJourneyChallengeResult _result=null)
	{
		List<ISJourneyChallengeGoal> goals = _challenge.getGoals(_levelIndex);

		// Line i shows goal i, so m_lines needs at least goals.Count entries.
		for(int i=0; i<goals.Count; i++) {

			m_lines[i].show();
			// With m_showLineBackground false, every line gets index 0 instead of 0, 1, 2 and so
			// on.
			m_lines[i].setIndexInList(m_showLineBackground ? i : 0);

			// Get result if exist
			ISJourneyChallengeGoalResult resultGoal = null;
			if(_result != null) {
				resultGoal = _result.getResultAt(i);
			}

			// Update goal result
			m_lines[i].update(goals[i], resultGoal);
		}

		// Hide remaining lines
		for(int i=goals.Count; i<m_lines.Count; i++) {
			m_lines[i].hide();
		}	
	}

	public void setChallengeFromResult(ISJourneyChallengeResult _challengeResult)
	{
		List<ISJourneyChallengeGoalResult> goalsResults = _challengeResult.getGoals();

		for(int i=0; i<goalsResults.Count; i++) {
			m_lines[i].show();
			m_lines[i].setIndexInList(m_showLineBackground ? i : 0);
			m_lines[i].updateFromGoalResult(goalsResults[i]);
		}

		// Hide remaining lines
		for(int i=goalsResults.Count; i<m_lines.Count; i++) {
			m_lines[i].hide();
		}	
	}

	public void updateChallengeProgression(ISJourneyChallengeResult _challengeResult)
	{
		List<ISJourneyChallengeGoalResult> goalsResults = _challengeResult.getGoals();

		// Update line per line
		for(int i=0; i<goalsResults.Count; i++) {
			// Lines are not shown, hidden or re-indexed here; only their text, icon and frames
			// change.
			m_lines[i].updateFromGoalResult(goalsResults[i]);
		}
	}
}
