/*
 * Level challenge screen MonoBehaviour that passes data to UIScreenLocationChallenge and sends its
 * six callbacks, registered in Awake, back to the controller set by init. Display methods take
 * values the controller has already resolved, and rider tips go to the global UIController.
 * Callbacks use __ctrl without a check, so init must come before any click.
 */
using UnityEngine;

public class YRLevelInfosView : MonoBehaviour
{
    public UIScreenLocationChallenge m_LocationChallenge;

	protected YRLevelInfosController __ctrl;

    private void Awake()
    {
        m_LocationChallenge.setCallbacks(onPlayLevel, onShowTip, onNext, onWatchReplay, onEventMoreInfos, onClose);
    }

	public void init(YRLevelInfosController _ctrl)
	{
		__ctrl = _ctrl;
	}

	public void hideScreen()
	{
		gameObject.SetActive(false);

		m_LocationChallenge.hide();
	}
	
	/// <summary>
	/// Activates the GameObject and opens the presentation layout; the controller later calls
	/// initForPresentation or initForResult to choose the content.
	/// </summary>
	public void showScreen()
	{
		gameObject.SetActive(true);

		m_LocationChallenge.ShowChallengePresentation();
	}
	
	public void setLevelInfos(ISJourneyLevel _level)
	{
        // Shows the index plus one: an index of 0 is displayed as 1.
        m_LocationChallenge.setLevelIndex(_level.getIndex() + 1);
    }

	public void displayNextBtn(bool _show)
	{
        m_LocationChallenge.displayNextBtn(_show);
	}

	public void setSpotInfos(ISSurfAtlasSpot _spot, ISSurfAtlasRider _rider, string _tipTxtKey)
	{
		m_LocationChallenge.setName(_spot.getName());
		m_LocationChallenge.setLocalTip(_rider, _tipTxtKey);

		// The event flag is evaluated once, at GameConfig.Now() when this is called; nothing here
		// refreshes it while the screen stays open.
		m_LocationChallenge.showSpecialEvent(_spot.isEventOn(GameConfig.Now()));
	}

	public void setProgression(int _nbStars)
	{
		m_LocationChallenge.setStars(_nbStars);
	}

	public void setChallenge(ISJourneyChallenge _challenge, ISJourneyChallengeResult _result=null)
	{
		m_LocationChallenge.setChallenge(_challenge, _result);
	}

    public void initForPresentation(int _highscore)
    {
        m_LocationChallenge.initForPresentation(_highscore);
    }

    /// <summary>
    /// _videoAvailable comes from the UI controller's replay check and defaults to false.
    /// </summary>
    public void initForResult(bool _success, int _score, int _highscore, bool _videoAvailable=false)
    {
        m_LocationChallenge.initForResult(_success, _score, _highscore, _videoAvailable);
    }

	/// <summary>
	/// Takes no data; the widget refreshes its boost display by itself.
	/// </summary>
	public void updateBoosts()
	{
		m_LocationChallenge.updateBoosts();
	}

	public void onClose()
	{
		__ctrl.onClose();
	}

	public void onPlayLevel()
	{
		__ctrl.onPlayLevel();
    }

    public void onWatchReplay()
    {
        __ctrl.onWatchReplay();
	}

	public void onShowTip()
	{
		__ctrl.onShowTip();
	}

	public void onNext()
	{
		__ctrl.onNext();
	}

	public void onEventMoreInfos()
	{
		__ctrl.onEventMoreInfos();
    }

    /// <summary>
    /// All arguments go unchanged to UIController.Instance.ShowRiderTip, so the tip opens through
    /// the global UI controller rather than this view's widget.
    /// </summary>
    public void showRiderTip(string _rider, string _tipKey, string _firstName, string _lastName, string _linkInsta,
        string _linkFb, string _linkTwitter, string _linkWeb)
    {
        UIController.Instance.ShowRiderTip(_rider, _tipKey, _firstName, _lastName, _linkInsta,
            _linkFb, _linkTwitter, _linkWeb);
    }
}
