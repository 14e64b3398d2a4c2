/*
 * Boss-level screen MonoBehaviour. Awake passes seven callbacks to the UIScreenCompetitionHeat,
 * and each one forwards to the controller. show starts a repeating "updateTimers" invoke that
 * calls the controller's onViewUpdate, and hideScreen cancels it. __screenScore records which page
 * is showing, so score updates reach the widget only on the scores page.
 */
using UnityEngine;

public class YRLevelBossView : MonoBehaviour
{
    public UIScreenCompetitionHeat m_CompetitionHeat;

	protected YRLevelBossController __ctrl;
	protected bool   __screenScore;

    private void Awake()
    {
        m_CompetitionHeat.setCallbacks(onScoreNext, onScoreExtra, onScorePlayBotNext, onScoreFinish, onPreparationPrevious, onPlayRun, onClose);
	}

	public void init(YRLevelBossController _ctrl)
	{
		__ctrl = _ctrl;
	}

	public void hideScreen()
	{
		gameObject.SetActive(false);
		m_CompetitionHeat.hide();
		
		// The name must match the string passed to InvokeRepeating in show.
		CancelInvoke("updateTimers");
	}
	
	public void show()
	{
		gameObject.SetActive(true);
        m_CompetitionHeat.show();
		
		// First call after 0 seconds, then repeats every 1 second.
		InvokeRepeating("updateTimers", 0, 1);
	}

	public void updateTimers()
	{
		__ctrl.onViewUpdate();
	}

	public void showScores(ISHeat _heat)
	{
		__screenScore = true;

		m_CompetitionHeat.showScores();
        m_CompetitionHeat.initHeader(_heat);
		
		m_CompetitionHeat.initScoreHeader(_heat);
		updateScores(_heat);
	}

	/// <summary>
	/// Ignored while the preparation page is shown, so the controller's per-second refreshes leave
	/// that page untouched.
	/// </summary>
	public void updateScores(ISHeat _heat)
	{
		if(__screenScore)
		{
		    m_CompetitionHeat.updateScores(_heat);
		}
	}

    public void showPreparation(ISHeat _heat, int _defaultCost=0)
	{
		__screenScore = false;

        m_CompetitionHeat.showPreparation();
        m_CompetitionHeat.setDefaultCost(_defaultCost);
        m_CompetitionHeat.updateScoreNeeded(_heat);
	}

	public void updateTimers(int _eventEnd, int _nextWave)
	{
        m_CompetitionHeat.updateTimers(_eventEnd, _nextWave);
	}

    public void onClose()
    {
		__ctrl.onClose();
	}

    public void onScoreNext()
    {
		__ctrl.onScoreNext(false);
	}

    /// <summary>
    /// The extra-wave button reuses onScoreNext with true, which makes the preparation page include
    /// the extra-wave cost.
    /// </summary>
    public void onScoreExtra()
    {
        __ctrl.onScoreNext(true);
    }

    public void onPreparationPrevious()
    {
        __ctrl.onPreparationPrevious();
    }

	public void onPlayRun()
	{
		__ctrl.onPlayRun();
	}

    public void onScorePlayBotNext()
    {
        __ctrl.onScorePlayBotNext();
    }

    public void onScoreFinish()
    {
        __ctrl.onScoreFinish();
    }
}
