/*
 * Practice entry for the spot and wave given to setInfo. refresh shows the practice button and the
 * user's stored practice score, or hides both when there is no score, and the button starts a
 * practice run. Easy mode skips the score, shows the button, and starts a live-practice run
 * straight into gameplay instead of going to the preparation screen.
 */
using UnityEngine;

using UnityEngine.UI;

/******************************************************************
/* class YRMultiPracticeWidget
/* > display practice score and button if available
/******************************************************************/
public class YRMultiPracticeWidget: MonoBehaviour 
{
	/***** PUBLIC PROPERTIES ******/
	public GameObject m_btnPractice;
	public Text m_practiceScore;
    public string m_returnPage;

    /***** PROTECTED PROPERTIES ******/
    protected int __waveId;
    protected int __spotId;
    protected bool __easyMode;

	/***** FUNCTIONS ******/
    public void setInfo(int _spotId, int _waveId, bool _easyMode=false)
    {
        __spotId = _spotId;
        __waveId = _waveId;
        __easyMode = _easyMode;
    }

	/// <summary>
	/// A score of -1 takes the no-score branch of initView.
	/// </summary>
	public void hide()
	{ initView( -1 ); }
	
	public void refresh()
	{
        if( YRJourneyApp.Instance == null ){ return; }
        if( __easyMode )
        {
            m_btnPractice.SetActive( true );
            m_practiceScore.text = string.Empty;
        }
        else
        {
		    int _score = YRJourneyApp.Instance.getUserPracticeScore( __spotId, __waveId );
		    initView( _score );
        }
	}
	
	protected void initView( int _score )
	{
		// Zero counts as a score, so 0 shows the button and the localized label followed by " 0";
		// any negative score hides the button and clears the text.
		if( _score >= 0 )
		{
			m_btnPractice.SetActive( true );
			m_practiceScore.text = Localization.Localize( "challenge_home_spot_practice_score" )+" "+_score;
		}
		else
		{
			m_btnPractice.SetActive( false );
			m_practiceScore.text = string.Empty;
		}
	}
	
	public void onBtnPractice()
	{
        if( YRUIController.Instance == null ){ return; }
        if( __easyMode )
        {
            // init game
            YRUIController.Instance.initGamePlayRunForMultiLivePractice(  __spotId, __waveId );
            // open preparation    
            YRUIController.Instance.showScreen_Gameplay( false, true ); 
        }
        else
        {
		    YRUIController.Instance.initGamePlayRunForMultiChallenge( __spotId, __waveId, true, m_returnPage );
		    YRUIController.Instance.initGamePlayRunTopBarFromActive();
		    YRUIController.Instance.showScreen_Preparation();
        }
	}
}
