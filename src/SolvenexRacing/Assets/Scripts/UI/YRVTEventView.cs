/*
 * View for the virtual tour event screen: shows event infos, the practice score, the competition
 * runs left and the buttons that fit the event status. It forwards each button press to the
 * controller set in init. The controller fills it through setEvent, updateRuns, updateEventStatus
 * and showHighscore.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRVTEventView: YRScreenRankingViewInterface
{
    // PUBLIC MEMBERS

    public YRVTEventInfos m_eventInfos;
    public YRListTextWidget m_linePracticeScore;
    public YRListTextWidget m_linePracticeRuns;
    public YRListTextWidget m_lineCompetitionRuns;
    public GameObject m_btnPractice;
    public GameObject m_btnPlay;
    public GameObject m_btnPlayBuy;
    public GameObject m_buttons;
    public Text m_txtNotStarted;
    public GameObject m_highscore;

    // PROTECTED MEMBERS

    protected YRVTEventController __ctrl;

    public YRVTEventView(): base()
    {

    }

    public override void init(YRCanvasControllerInterface _ctrl)
    {
        // __ctrl stays null when the controller is not a YRVTEventController; every button handler
        // below calls into it.
        __ctrl = _ctrl as YRVTEventController;
    }

    public void setEvent(ISYRLVirtualTourEvent _event)
    {
        m_eventInfos.setEvent(_event);
    }

    public void showHighscore(bool _show)
    {
        m_highscore.SetActive(_show);
    }
 
    public void updateRuns(ISYRLVirtualTourEventResult _userResult, int _score)
    {
        // Practice scores
        m_linePracticeScore.setValue(_score.ToString(), GameConfig.COLOR_GRAY_MEDIUM);
        
        // Competition
        int remaining = _userResult.getRunRemaining();
        // Shows remaining over total, so 2 runs left of 5 gives "2 / 5"; the text is red when none
        // remain and green otherwise.
        string competitionText = remaining + " / " +  _userResult.getRunTotal();
        Color competitionColor = remaining == 0 ? GameConfig.COLOR_RED : GameConfig.COLOR_GREEN_MEDIUM;
        m_lineCompetitionRuns.setValue(competitionText, competitionColor);

        // Practice mode always playable
        m_btnPractice.SetActive(true);

        // Competition Play or Buy
        bool competitionPlayable = remaining > 0;
        m_btnPlay.SetActive(competitionPlayable);
        m_btnPlayBuy.SetActive(!competitionPlayable);
    }

    public void updateEventStatus(int _status)
    {
        m_eventInfos.updateEventStatus(_status);

        // Buttons
        if(_status == 1) { // STARTED
            m_txtNotStarted.gameObject.SetActive(false);
            m_buttons.SetActive(true);
        } else {
            m_txtNotStarted.gameObject.SetActive(true);
            m_buttons.SetActive(false);

            string key = _status == 0 ? "virtualtour_event_myruns_txt_notstarted" : "virtualtour_event_myruns_txt_over";
            m_txtNotStarted.text = Localization.Localize(key);
        }
    }

	// BUTTON ACTIONS

	public void onPracticePlay()
	{
		__ctrl.onPracticePlay();
	}

	public void onRunPlay()
	{
		__ctrl.onRunPlay();
	}

	public void onRunBuy()
	{
		__ctrl.onRunBuy();
	}

    public void onRulesClicked()
    {
        __ctrl.onRulesClicked();
    }
}
