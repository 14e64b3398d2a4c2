/*
 * Drives the boss-level screen around an ISHeat from the app. open resumes the app's current boss
 * heat, or starts one for the level, then shows the scores page. The view's one-second timer calls
 * onViewUpdate, which adds bot waves, ends the heat when time runs out, refreshes timers and
 * scores, and saves the heat. The user moves between the scores and preparation pages, where an
 * extra wave adds a configured cost to the run price. finishHeat ends the heat on the app, closes
 * the screen and clears __levelId and __heat.
 */
using UnityEngine;
using System;

public class YRLevelBossController
{
	protected YRJourneyApp   __app;
	protected YRUIController __uiCtrl;
	protected YRLevelBossView __view;

	protected int  __levelId;
    /// <summary>
    /// Set only by showPreparation and read by getExtraWaveCost, so the price in onPlayRun follows
    /// the last preparation request.
    /// </summary>
    protected bool __extraWave;
	protected ISHeat __heat;
	
	public YRLevelBossController(YRJourneyApp _app, YRUIController _uiCtrl)
	{
		__app    = _app;
		__uiCtrl = _uiCtrl;
	}

	public int getCurrentLevelId()
	{
		return __levelId;
	}

	public void setView(YRLevelBossView _view)
	{
		__view = _view;
		__view.init(this);
	}

	
	public void open(int _levelId)
	{
		__levelId = _levelId;
		
		// An existing heat is reused, so reopening the screen continues it rather than starting a
		// new one.
		__heat = __app.getCurrentJourneyBossHeat();
		if(__heat==null)
		{
			__heat = __app.startJourneyBossHeat(_levelId);
        }
	
		__view.show();
		
		showScores();

        manageTutorial(true);
	}

    /// <summary>
    /// With _scores true, a running heat may start a welcome sequence for level 115 or 212 when the
    /// region check returns non-zero; a stopped heat starts the success or fail sequence. With
    /// _scores false, boss_play starts only on level 115 when player 0 has no runs yet.
    /// </summary>
    protected void manageTutorial(bool _scores)
    {
        if(_scores)
        {
            if(__heat.isRunning())
            {
                if(__levelId==115 && __app.userCanAccessRegion("r03_usa_norcal") != 0)
                {
                    TutorialManager.StartTutorialSequence("boss_welcome");
                } else if(__levelId==212 && __app.userCanAccessRegion("r04_usa_socal") != 0)
                {
                    TutorialManager.StartTutorialSequence("boss_welcome2");
                }
            } else
            {
                manageTutorialEnd();
            }
        } else
        {
            if(__levelId==115 && __heat.getPlayerNbRuns(0)==0 && __app.userCanAccessRegion("r03_usa_norcal") != 0)
            {
                TutorialManager.StartTutorialSequence("boss_play");
            }
        }
    }

    protected void manageTutorialEnd()
    {
        if(__heat.isPlayerAtWinner(0))
        {
            TutorialManager.StartTutorialSequence("boss_success");
        } else
        {
            TutorialManager.StartTutorialSequence("boss_fail");
        }
    }

	/// <summary>
	/// Guarded because finishHeat sets __heat to null while the screen can still call back.
	/// </summary>
	public void showScores()
	{
		if(__heat==null) return;

		__view.showScores(__heat);
	}
	
	public void showPreparation(bool _extraWave=false)
	{
		if(__heat==null) return;

        __extraWave = _extraWave;

        int defaultCost = getExtraWaveCost();

		__view.showPreparation(__heat, defaultCost);

        manageTutorial(false);
	}

    /// <summary>
    /// Example: with __extraWave true it returns GameConfig.GetPriceBossExtraWave(); with false it
    /// returns 0.
    /// </summary>
    protected int getExtraWaveCost()
    {
        int defaultCost = 0;
        if(__extraWave)
        {
            return GameConfig.GetPriceBossExtraWave();
        }
        return defaultCost;
    }

    public void hide()
	{
		__view.hideScreen();
	}

	public int getLevelId()
	{
		return __levelId;
	}

	public void onClose()
	{
		__uiCtrl.clickOnCloseLevelBoss(__levelId);
	}
	
	public void onScoreNext(bool _extraWave=false)
    {
		showPreparation(_extraWave);
	}

    /// <summary>
    /// If player 0 is not at the winner position, a popup asks first: "no" calls finishHeat, and
    /// "yes" opens preparation with an extra wave. Otherwise the heat finishes at once.
    /// </summary>
    public void onScoreFinish()
    {
        if(__heat==null) return;

        bool heatFinished = __heat.isPlayerAtWinner(0);

        if(!heatFinished)
        {
            UIScreenPopup.ShowPopupConfirmation("boss_heat_popup_extra_title", "boss_heat_popup_extra_content", "common_main_btn_no", finishHeat, "common_main_btn_yes", onScoreFinishExtra);
        } else
        {
            finishHeat();
        }
    }

    public void onScoreFinishExtra()
    {
        onScoreNext(true);
    }

    /// <summary>
    /// The level id is copied before it is cleared, so the next level can still be shown after
    /// onClose; that step runs only when endJourneyBossHeat reports success.
    /// </summary>
    public void finishHeat()
    {
        bool success = __app.endJourneyBossHeat(__levelId);
        int levelId = __levelId;
        onClose();
        __levelId = 0;
        __heat = null;
        if(success)
        {
            __uiCtrl.clickOnShowNextLevel(levelId);
        }
    }

	public void onPreparationPrevious()
	{
		showScores();
	}
	
	public void onPlayRun()
	{
        int extraWavecost = getExtraWaveCost();
        // Example: without an extra wave the cost is 0, so the total equals the booster selection
        // price alone.
        int totalPriceBoosts = extraWavecost + BoosterManager.GetBoosterSelectionTotalPrice();
        
        __uiCtrl.clickOnPlayLevel(__levelId, totalPriceBoosts, true, __extraWave);
	}

    public void onScorePlayBotNext()
    {
        UIController.Instance.ShowSkipBotWaveScreen();
    }

	/// <summary>
	/// Called once per second by the view. While the heat is not running, both timers are sent as
	/// -1 and the scores are refreshed on every tick.
	/// </summary>
	public void onViewUpdate()
	{
		if(__heat==null) return;

		if(!__heat.isRunning())
		{
			__view.updateTimers(-1, -1);
			__view.updateScores(__heat);
			return;
		}

		DateTime now = DateTime.Now;
        // checkToAddBotWave reports whether scores changed, which decides the refresh and save at
        // the end.
        bool scoresUpdated = __heat.checkToAddBotWave(now, 1);
        int timeRemaining = __heat.getTimeRemaining(now);
        // When time is up, the heat is ended, a score refresh and save are forced, and the
        // end-of-heat tutorial starts.
        if(timeRemaining<=0)
        {
            __heat.end();
            scoresUpdated = true;

            manageTutorialEnd();
        }

        // Stays -1, passed as the next-wave timer, once player 1 is done.
        int timeToNextWave = -1;
        if(!__heat.isPlayerDone(1))
        {
            timeToNextWave = __heat.getTimeRemainingForBotWave(now);
        }
		__view.updateTimers(timeRemaining, timeToNextWave);

		// Saving happens only on ticks that changed scores, not every second.
		if(scoresUpdated)
		{
			__view.updateScores(__heat);
            __app.saveJourneyBossHeat();
		}
	}

	public void updateScreen()
	{
		if(__heat==null) return;

		__view.updateScores(__heat);
	}
}
