/*
 * A single run score cell with a strike line, an optional play-by-play button and a locked-trick
 * warning. setScore stores the play-by-play and the user id, which the click handlers later pass
 * on.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRRunScore : MonoBehaviour {

	public Text m_score;
	public GameObject m_strikeLine;
	public GameObject m_pbp;
	public GameObject m_btnWarning;

	protected string __id;
	protected string __pbp;

	/* ****************************************** */
	// MAIN METHOD
	/* ****************************************** */
	public void reset()
	{
		m_score.text = "-";
		m_strikeLine.SetActive(false);
		m_pbp.SetActive(false);
		m_btnWarning.SetActive(false);
	}

	public void setScore(int _score, bool _strike, string _pbp = "", string _userId = "")
	{
		m_score.text = _score.ToString();
		m_strikeLine.SetActive(_strike);

		__pbp = _pbp;
		__id = _userId;
		bool showPlayByPlay = !string.IsNullOrEmpty(__pbp);
		// The literal text "null" is treated the same as a missing play-by-play.
		if (__pbp == "null")
		{
			showPlayByPlay = false;
		}

		// Hide PBP for current user
		if (showPlayByPlay && YRJourneyApp.Instance.isCurrentUser(_userId))
		{
			showPlayByPlay = false;
		}

		m_pbp.SetActive(showPlayByPlay);

		// How about the warning?
		bool showWarning = false;
		// The warning can only appear together with the play-by-play button.
		if (showPlayByPlay)
		{
			showWarning = YRJourneyApp.Instance.isTrickLockedInPbp(__pbp);
		}
		m_btnWarning.SetActive(showWarning);
	}

	public void onPlayByPlayClick()
	{
		YRJourneyApp.Instance.openPlayByPlayPopup(__pbp, __id);
	}

	public void onWarningClick()
	{
		// Confirming this popup opens the trick practice screen through onBtnWarning_open.
		YRUIController.Instance.showPopupConfirmation("popup_playbyplay_popup_locked_trick_title", "popup_playbyplay_popup_locked_trick_content", onBtnWarning_open);
	}

	public void onBtnWarning_open()
	{
		YRUIController.Instance.showScreen_PracticeTricks(string.Empty);
	}
}
