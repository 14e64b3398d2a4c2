/*
 * Drives a two-player heat screen that switches between a score panel and a preparation panel.
 * Callers wire the button actions with setCallbacks, which also initialises the cost widget. They
 * fill the headers with initHeader and initScoreHeader, then refresh the screen with updateScores,
 * updateScoreNeeded and updateTimers as the heat goes on. Player slot 0 is read as the local side:
 * its done state and its win decide which buttons show and whether the success or failure panel
 * appears, while slot 1's done state controls the next-wave button. Showing and hiding pair the
 * object's active state with pushing or popping it on the UI controller stack.
 */
using UnityEngine;

public class UIScreenCompetitionHeat : UIScreen
{
    public const int NB_PLAYERS = 2;
    
    //____________________________________________________________________________________________________
    public GameObject m_scores = null;
    public GameObject m_prepa = null;
    //____________________________________________________________________________________________________    
    public SimpleButton m_btnClose = null;    
    public SimpleButton m_btnScoreNext = null;
    public SimpleButton m_btnScoreExtra = null;
    public SimpleButton m_btnScoreFinish = null;
    public SimpleButton m_btnPreparationPrevious = null;
    public SimpleButton m_btnPlayRun = null;    
    //____________________________________________________________________________________________________
    public UILabel m_headerSpotName = null;
    public UILocalize m_headerRoundName = null;
    public UILabel m_headerRoundNumber = null;
    public UITexture[] m_headerImgPlayer = null;
    /// <summary>
    /// Holds two markers per player: index i*2 is the first-place marker and i*2+1 is the other
    /// one, so four entries are read.
    /// </summary>
    public GameObject[] m_headerRankPlayer = null;
    /// <summary>
    /// The per-player score arrays are indexed by player slot, 0 or 1.
    /// </summary>
    public UILabel[] m_scoreHeaderName = null;
    public UILabel[] m_scoreHeaderRunNumber = null;
    public UITexture[] m_scoreHeaderImg = null;
    public UILabel[] m_scoreTotal = null;
    public UILabel[] m_scoreBest1 = null;
    public UILabel[] m_scoreBest2 = null;
    public UILabel[] m_scoreLast = null;
    
    //____________________________________________________________________________________________________
    public UIBoosterCostWidget m_prepaCost = null;
    
    public UILocalize m_prepaTargetTxt = null;    
    public UILabel m_prepaTargetNeedScore = null;
    public UILabel m_prepaTargetNeedTxt1 = null;
    public UILabel m_prepaTargetNeedTxt2 = null;
    
    public SimpleButton m_btnNextWave = null;    
    public UILabel m_nextWaveTimer = null;
    
    public GameObject m_endEvent = null;
    public UILabel m_endEventTimer = null;
    
    public GameObject m_tableBest1 = null;
    public GameObject m_tableBest2 = null;
    public GameObject m_tableLast = null;
    
    public GameObject m_success = null;
    public GameObject m_failure = null;
    //____________________________________________________________________________________________________
    
    //____________________________________________________________________________________________________
    public void show()
    {   
        gameObject.SetActive(true);
        // PushScreen registers this screen with the controller and then calls ShowScreen, which
        // slides it into place.
        PushScreen();
    }
    
    //____________________________________________________________________________________________________
    public void hide()
    {   
        gameObject.SetActive(false);
        // The object is already inactive here, so PopScreen only unregisters it and no slide-out
        // is seen.
        PopScreen();
    }
    
    //____________________________________________________________________________________________________
    public void showScores()
    {
        m_scores.SetActive(true);
        m_prepa.SetActive(false); 
    }
    
    //____________________________________________________________________________________________________
    public void showPreparation()
    {
        m_scores.SetActive(false);
        m_prepa.SetActive(true); 
    }
    
    //____________________________________________________________________________________________________
    public void setDefaultCost(int _defaultCost)
    {
        m_prepaCost.setDefaultPrice(_defaultCost);
    }
    
    //____________________________________________________________________________________________________
    public void setCallbacks(System.Action _scoreNext, System.Action _scoreExtra, System.Action _scorePlayBotNext, System.Action _scoreFinish, System.Action _preparationPrevious, System.Action _playRun, System.Action _close)
    {
        m_btnScoreNext.setCallback(_scoreNext);
        m_btnScoreExtra.setCallback(_scoreExtra);
        m_btnScoreFinish.setCallback(_scoreFinish);
        // The bot-wave action goes on the next-wave button, whose visibility is set by both
        // updateScores and updateTimers; whichever runs last wins.
        m_btnNextWave.setCallback(_scorePlayBotNext);
        m_btnPreparationPrevious.setCallback(_preparationPrevious);
        m_btnPlayRun.setCallback(_playRun);
        m_btnClose.setCallback(_close);
        
        m_prepaCost.init();
    }
    
    //____________________________________________________________________________________________________
    public void initHeader(ISHeat _heat)
    {
        m_headerSpotName.text = _heat.getSpotName();
        m_headerRoundName.key = _heat.getRoundTrKey();
        m_headerRoundName.Localize();
        m_headerRoundNumber.text = _heat.getRoundNumberTxt();
        
        for(int i=0; i<2; i++)
        {
            ISHeatPlayer player = _heat.getPlayerAt(i);
            // An empty slot is skipped, and that slot's widgets keep their previous content.
            if( player==null ) continue;
            
            // For a player of type "me" this leaves the texture as it was.
            setImageFromPlayer(player, m_headerImgPlayer[i]);
        }
    }

    //____________________________________________________________________________________________________
    public void initScoreHeader(ISHeat _heat)
    {
        int nbRunsMax = _heat.getNbRunsMax();
        
        for(int i=0; i<2; i++)
        {
            ISHeatPlayer player = _heat.getPlayerAt(i);
            if( player==null ) continue;
            
            m_scoreHeaderName[i].text = player.getName();
            // Shows runs done over the maximum, for example "2/3" after two of three runs.
            m_scoreHeaderRunNumber[i].text = player.getNbRunsDone().ToString()+"/"+nbRunsMax.ToString();
            setImageFromPlayer(player, m_scoreHeaderImg[i]);
        }
    }
    //____________________________________________________________________________________________________
    public void updateScores(ISHeat _heat)
    {       
        int nbRunsMax = _heat.getNbRunsMax();
        float score;
        
        for(int i=0; i<2; i++)
        {
            ISHeatPlayer player = _heat.getPlayerAt(i);
            if( player==null ) continue;
            
            // Set again on every refresh because the run count changes after each run, while the
            // name and image are set only once in initScoreHeader.
            m_scoreHeaderRunNumber[i].text = player.getNbRunsDone().ToString()+"/"+nbRunsMax.ToString();
                    
            //---
            score = player.getTotal();
            // setScore shows a negative value as "--".
            setScore(score, m_scoreTotal[i]);
            
            //---
            score = player.getBestScore(0);
            setScore(score, m_scoreBest1[i]);
            
            //---
            score = player.getBestScore(1);
            setScore(score, m_scoreBest2[i]);
            
            //---
            score = player.getLastScore();
            setScore(score, m_scoreLast[i]);
            
            //---
            bool headerRankFirst = player.getRank()==1;
            m_headerRankPlayer[i*2+0].SetActive(headerRankFirst);
            m_headerRankPlayer[i*2+1].SetActive(!headerRankFirst);
        }
        
        // The winner and done checks read slots 0 and 1 directly, so slot 0's result alone decides
        // success or failure.
        bool heatIsOver = !_heat.isRunning();
        bool heatIsWon = _heat.isPlayerAtWinner(0);
        bool player1IsDone = _heat.isPlayerDone(0);
        bool player2IsDone = _heat.isPlayerDone(1);
        
        // Example: heat over and slot 0 lost, so Next is hidden and Extra, Finish and the failure
        // panel are shown; heat running with slot 0 not done, so Next is shown and Extra is
        // hidden.
        if( heatIsOver )
        {
            m_btnScoreNext.gameObject.SetActive(false);
            m_btnScoreExtra.gameObject.SetActive(!heatIsWon);
        }
        else
        {
            m_btnScoreNext.gameObject.SetActive(!player1IsDone);
            m_btnScoreExtra.gameObject.SetActive(player1IsDone);
        }
        m_btnScoreFinish.gameObject.SetActive(heatIsOver);
        // updateTimers can override this visibility afterwards.
        m_btnNextWave.gameObject.SetActive(!player2IsDone);
        
        
        // Once the heat is over only the totals stay visible; the best and last tables are hidden.
        m_tableBest1.gameObject.SetActive(!heatIsOver);
        m_tableBest2.gameObject.SetActive(!heatIsOver);
        m_tableLast.gameObject.SetActive(!heatIsOver);
        
        if( heatIsOver )
        {
            m_success.SetActive( heatIsWon);
            m_failure.SetActive( !heatIsWon);
        }
        else
        {
            m_success.SetActive( false);
            m_failure.SetActive( false);
        }
    }
    
    //____________________________________________________________________________________________________
    protected void setScore(float _score, UILabel _lbl)
    {
        // A negative score shows as "--"; any other value is rounded to two decimals, for example
        // 7.456 becomes "7.46".
        if( _score < 0 ) { _lbl.text = "--"; }
        else             { _lbl.text = _score.ToString("0.00"); }
    }

    //____________________________________________________________________________________________________
    protected void setImageFromPlayer(ISHeatPlayer _player, UITexture _image)
    {       
        // The "me" player keeps whatever texture the widget already holds.
        if( _player.getType() == "me" ) return;
        
        string riderId = _player.getId();
        
        // The texture comes from the location challenge screen's static lookup by rider id.
        _image.mainTexture = UIScreenLocationChallenge.GetRiderTextureRaw(riderId);
    }
    
    //____________________________________________________________________________________________________
    public void updateScoreNeeded(ISHeat _heat)
    {
        // Both slots are used without null checks, so both players must exist when this is called.
        ISHeatPlayer player1 = _heat.getPlayerAt(0);
        ISHeatPlayer player2 = _heat.getPlayerAt(1);
        
        string targetTxtKey = string.Empty;
        float targetNeedScore = 0;
        
        // There are three cases: neither side has run yet, slot 0 is ranked first, or slot 0 is
        // behind and needs a computed score.
        if( player1.getNbRunsDone()==0 && player2.getNbRunsDone()==0 )
        {
            targetTxtKey = "boss_heat_target_txt_firstwave";
        }
        else if( player1.getRank()==1 )
        {
            targetTxtKey = "boss_heat_target_txt_ahead";
        }
        else
        {
            // Missing bests count as 0. The target is the opponent's two best scores minus slot
            // 0's best, plus 0.01 to beat rather than tie. For example, 6.0 + 5.5 - 4.0 gives
            // 7.51, which would make slot 0's two best sum to just above the opponent's.
            targetNeedScore  = player2.getBestScore(0, 0f) + player2.getBestScore(1, 0f) - player1.getBestScore(0, 0f) + 0.01f;
            
            // A target above 10 is cleared and replaced by the combo message.
            if( targetNeedScore > 10 )
            {
                targetNeedScore = 0;
                targetTxtKey = "boss_heat_target_txt_combo";
            }
        }
        
        bool showNeedScore = true;
        
        // Any target that is not above zero, including the first-wave, ahead and combo cases,
        // shows the localised message instead of the number.
        if( targetNeedScore > 0 )
        {
            m_prepaTargetNeedScore.text = targetNeedScore.ToString("0.00");
        }
        else
        {
            showNeedScore = false;
            m_prepaTargetTxt.key = targetTxtKey;
            m_prepaTargetTxt.Localize();
        }
        
        // The number and its two captions are toggled together, always the opposite of the message
        // text.
        m_prepaTargetNeedScore.gameObject.SetActive(showNeedScore);
        m_prepaTargetNeedTxt1.gameObject.SetActive(showNeedScore);
        m_prepaTargetNeedTxt2.gameObject.SetActive(showNeedScore);
        
        m_prepaTargetTxt.gameObject.SetActive(!showNeedScore);
    }
    
    //____________________________________________________________________________________________________
    public void updateTimers(int _eventEnd, int _nextWave)
    {
        // A remaining event time of zero or less hides the end-of-event countdown.
        if( _eventEnd>0 )
        {
            m_endEvent.SetActive(true);
            m_endEventTimer.text = ISString.FormatTime(_eventEnd, false);
        }
        else
        {
            m_endEvent.SetActive(false);
        }
        
        // Zero still shows the next-wave button; only a negative value hides it. This overrides
        // the visibility that updateScores set.
        if( _nextWave>=0 )
        {
            m_btnNextWave.gameObject.SetActive(true);
            m_nextWaveTimer.text = ISString.FormatTime(_nextWave, false);
        }
        else
        {
            m_btnNextWave.gameObject.SetActive(false);
        }
    }
}
