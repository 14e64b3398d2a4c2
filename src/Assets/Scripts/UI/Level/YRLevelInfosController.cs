/*
 * Fills the level challenge screen. open loads the level, spot and challenge from the app, logs an
 * error and stops if any is missing, then sets the level index, spot, local rider tip, stars,
 * challenge, boosts and next-button state on the view. Without a challenge result it presents the
 * highscore; with one it shows the run outcome, its score and whether a replay is available. A
 * tutorial sequence is then chosen from the level id and the outcome. The stored level, spot,
 * rider and tip key serve the later button handlers.
 */
using UnityEngine;

public class YRLevelInfosController
{
	protected YRJourneyApp   __app;
	protected YRUIController __uiCtrl;
	protected YRLevelInfosView __view;

	protected int    __levelId;
    protected int    __spotId;
    protected string __tipKey;

    /// <summary>
    /// Stays null until open reaches the rider lookup; onShowTip returns early while it is null.
    /// </summary>
    protected ISSurfAtlasRider __rider;

	public YRLevelInfosController(YRJourneyApp _app, YRUIController _uiCtrl)
	{
		__app    = _app;
		__uiCtrl = _uiCtrl;
	}

	public void setView(YRLevelInfosView _view)
	{
		__view = _view;
		__view.init(this);
	}
	
	public void open(int _levelId, ISJourneyChallengeResult _result=null, YREngineRunScore _score=null)
	{
		// Stored before the lookups, so getLevelId and the play handler still see this level if
		// open stops early.
		__levelId = _levelId;

		// The screen is shown before the checks, so a missing level, spot or challenge leaves it
		// visible but only partly filled.
		__view.showScreen();

        ISJourneyLevel level = __app.getLevel(_levelId);
        if(level==null)
        {
            Debug.LogError("[YRLevelInfosController] Can't find level: " + _levelId);
            return;
        }

        __spotId = level.getSpotId();

        ISSurfAtlasSpot spot = __app.getSpot(__spotId);
        if(spot==null)
        {
            Debug.LogError("[YRLevelInfosController] Can't find spot: " + level.getSpotId());
            return;
        }

        ISJourneyChallenge challenge = __app.getLevelChallenge(_levelId);
        if(challenge==null)
        {
            Debug.LogError("[YRLevelInfosController] Can't find challenge for level: " + _levelId);
            return;
        }
        

        __view.setLevelInfos(level);

        // makeSureRiderExists returns the code that getRider then resolves; its result is kept for
        // onShowTip.
        string riderCode = __app.makeSureRiderExists(spot.getLocalRider());
        __rider = __app.getRider(riderCode);

        // The tip key is stored so onShowTip can reuse it without looking the level up again.
        __tipKey = level.createTipKey();

		__view.setSpotInfos(spot, __rider, __tipKey);

        // These defaults hold on the presentation path, so the tutorial receives _infos true.
        bool runSuccess = true;
        bool runDisplayScore = true;
        int userHighscore = __app.getUserScoreAtLevel(_levelId);
        if(_result==null)
        {
            __view.initForPresentation(userHighscore);
        } else {
            // _score is read whenever _result is non-null, so callers must pass both together.
            int score = _score.getScore();
            runDisplayScore = false;
            runSuccess = _result.isSuccess();
            bool replayAvailable = __uiCtrl.isScreenRecordingReplayAvailable();
            __view.initForResult(runSuccess, score, userHighscore, replayAvailable);
        }

        // The star count is read from the app on every open, so it also reflects a run that just
        // finished.
        int nbStars = __app.getUserNbStarsAtLevel(_levelId);
		__view.setProgression(nbStars);

		__view.setChallenge(challenge, _result);
        __view.updateBoosts();


        // Example: with user level 5, level 4 shows the next button and level 5 hides it.
        bool nextLevelAvailable = __app.getUserLevel() > _levelId;
        __view.displayNextBtn(nextLevelAvailable);

        manageTutorial(runDisplayScore, runSuccess);
	}

    /// <summary>
    /// _infos true starts a first-visit sequence for the listed level ids. Otherwise a success
    /// starts a sequence only for levels 0, 103 and 202, and a failure starts challenge_fail for
    /// any level. Ids not listed start nothing.
    /// </summary>
    protected void manageTutorial(bool _infos, bool _challengeSuccess=true)
    {
        if(_infos)
        {
            switch(__levelId)
            {
                case 0:
                    TutorialManager.StartTutorialSequence("challenge_welcome");
                    break;
                
                case 3:
                    TutorialManager.StartTutorialSequence("challenge_star");
                    break;
                
                case 4:
                    TutorialManager.StartTutorialSequence("challenge_speedcheck");
                    break;
                
                case 5:
                    TutorialManager.StartTutorialSequence("challenge_combo");
                    break;
                
                case 7:
                    TutorialManager.StartTutorialSequence("challenge_speedcheck2");
                    break;
                
                case 9:
                    TutorialManager.StartTutorialSequence("challenge_cutback");
                    break;
                
                
                case 100:
                    TutorialManager.StartTutorialSequence("challenge_barrel");
                    break;
                
                case 103:
                    TutorialManager.StartTutorialSequence("challenge_barrel_combo");
                    break;
                
                case 104:
                    TutorialManager.StartTutorialSequence("challenge_barrel_deep");
                    break;
                
                case 105:
                    TutorialManager.StartTutorialSequence("challenge_barrel_superdeep");
                    break;
                
                case 106:
                    TutorialManager.StartTutorialSequence("challenge_duration");
                    break;
                
                case 112:
                    TutorialManager.StartTutorialSequence("challenge_claim");
                    break;
                
                
                
                case 200:
                    TutorialManager.StartTutorialSequence("challenge_forwardspin");
                    break;
                
                case 201:
                    TutorialManager.StartTutorialSequence("challenge_spin_combo");
                    break;
                
                case 205:
                    TutorialManager.StartTutorialSequence("challenge_timing_good");
                    break;
                
                case 207:
                    TutorialManager.StartTutorialSequence("challenge_timing_amazing");
                    break;

                case 211:
                    TutorialManager.StartTutorialSequence("challenge_spin_barrel");
                    break;


                
                case 301:
                    TutorialManager.StartTutorialSequence("challenge_freeride");
                    break;


                
                case 305:
                    TutorialManager.StartTutorialSequence("wedge_welcome");
                    break;


                
                case 400:
                    TutorialManager.StartTutorialSequence("challenge_elrollo");
                    break;


                
                case 600:
                    TutorialManager.StartTutorialSequence("challenge_airreverse");
                    break;
                
                
                
                case 700:
                    TutorialManager.StartTutorialSequence("elgringo_welcome");
                    break;

                case 800:
                    TutorialManager.StartTutorialSequence("challenge_reversespin");
                    break;

                case 807:
                    TutorialManager.StartTutorialSequence("itacotiara_welcome");
                    break;


                
                case 1100:
                    TutorialManager.StartTutorialSequence("challenge_ars");
                    break;

                case 1106:
                    TutorialManager.StartTutorialSequence("elfronton_welcome");
                    break;

                case 1214:
                    TutorialManager.StartTutorialSequence("mundaka_welcome");
                    break;

                case 1314:
                    TutorialManager.StartTutorialSequence("annaelle_welcome");
                    break;

                case 1400:
                    TutorialManager.StartTutorialSequence("challenge_invert_air");
                    break;

                case 1605:
                    TutorialManager.StartTutorialSequence("saint_leu_welcome");
                    break;
            }    
        } else if(_challengeSuccess)
        {
            switch(__levelId)
            {            
                
                case 0:
                    TutorialManager.StartTutorialSequence("challenge_success");
                    break;
                
                case 103:
                    TutorialManager.StartTutorialSequence("challenge_boostbarrel");
                    break;

                case 202:
                    TutorialManager.StartTutorialSequence("challenge_boostspin");
                    break;
            }    
        } else {
            TutorialManager.StartTutorialSequence("challenge_fail");
        }
    }

	public void hide()
	{
		__view.hideScreen();
	}

	public int getLevelId()
	{
		return __levelId;
	}

    public int getSpotId()
    {
        return __spotId;
    }

	/// <summary>
	/// The selector's choice is copied into the game manager first, so the total reflects the
	/// current booster selection.
	/// </summary>
	public int getBoostsPrice()
	{
        UIBoosterSelector.Instance.UpdateGameManagerSelectedBoosterList();

        int totalPriceBoosts = BoosterManager.GetBoosterSelectionTotalPrice();

        return totalPriceBoosts;
	}

	public void onPlayLevel()
	{
        int totalPriceBoosts = getBoostsPrice();
        
        // false, false marks a regular run with no extra wave, unlike the boss controller's call.
        __uiCtrl.clickOnPlayLevel(__levelId, totalPriceBoosts, false, false);
	}

    public void onWatchReplay()
    {
        __uiCtrl.watchRecording();
    }

	/// <summary>
	/// All rider details are read at click time from the rider stored by open.
	/// </summary>
	public void onShowTip()
	{
        if(__rider==null) return;

        string firstName = __rider.getFirstName();
        string lastName = __rider.getLastName();
        string linkInsta = __rider.getSocialInstagram();
        string linkFb = __rider.getSocialFacebook();
        string linkTwitter = __rider.getSocialTwitter();
        string linkWeb = __rider.getSocialWeb();
        
        __view.showRiderTip(__rider.getCode(), __tipKey, firstName, lastName, linkInsta, linkFb, linkTwitter, linkWeb);
	}

	/// <summary>
	/// Uses the stored level id; the UI controller decides which level comes next.
	/// </summary>
	public void onNext()
	{
		__uiCtrl.clickOnShowNextLevel(__levelId);
	}
    
    /// <summary>
    /// Uses the spot id stored by open, which stays 0 if the level lookup failed.
    /// </summary>
    public void onEventMoreInfos()
	{
		__uiCtrl.onSpotEventMoreInfos(__spotId);
	}

	public void onClose()
	{
		__uiCtrl.clickOnCloseLevelInfos();
	}
}
