/*
 * The owner of this screen wires its six buttons with setCallbacks, fills the spot name, level
 * index, stars, tip and challenge through the setters, then picks presentation or result mode.
 * ShowChallengePresentation activates the screen and pushes it, and hide deactivates it and pops
 * it, so the two calls go in pairs. Rider portraits are loaded from Resources under
 * Textures/Riders/, with the rider code as the file name.
 */
using UnityEngine;
using System;

//! The level screen: spot, level number, stars, the local rider's tip, the challenge's goals, the high score and the boosters;
//! before a run (presentation) or after it (result: success or failure, score, replay).
public class UIScreenLocationChallenge : UIScreen
{
    public const string PATH_RIDER_IMG = "Textures/Riders/";

    public SimpleButton m_btnPlay = null;
    public SimpleButton m_btnTip = null;
    public SimpleButton m_btnNext = null;
    public SimpleButton m_btnReplay = null;
    public GameObject m_videoAvailable = null;
    public SimpleButton m_btnEventMoreInfos = null;
    public SimpleButton m_btnClose = null;
    public UILabel m_spotName = null;
    public UILabel m_levelIndex = null;
    public UITexture m_riderImg = null;
    public UILocalize m_tip = null;
    public GameObject m_specialEvent = null;
    public GameObject m_star1 = null;
    public GameObject m_star2 = null;
    public GameObject m_star3 = null;
    public UIChallengeDisplayer m_challenges = null;
    public UIBoosterCostWidget m_boosts = null;
    public GameObject m_result = null;
    public GameObject m_success = null;
    public GameObject m_failure = null;
    public UILabel m_score = null;
    public UILabel m_highscore = null;

    public static Texture GetRiderTextureRaw(string _riderId)
    {
        // Resources.Load returns null when no asset exists, and "as Texture" also gives null for
        // an asset of the wrong type.
        return Resources.Load(PATH_RIDER_IMG + _riderId, typeof(Texture2D)) as Texture;
    }

    public static bool RiderTextureExists(string _riderId)
    {
        // Loads the texture just to test whether it exists.
        return GetRiderTextureRaw(_riderId) != null;
    }

    public void setCallbacks(Action _play, Action _showTip, Action _next, Action _watchReplay, Action _eventMoreInfos, Action _close)
    {
        // setCallback replaces each button's callback, so calling this again rewires all six.
        m_btnPlay.setCallback(_play);
        m_btnTip.setCallback(_showTip);
        m_btnNext.setCallback(_next);
        m_btnReplay.setCallback(_watchReplay);
        m_btnEventMoreInfos.setCallback(_eventMoreInfos);
        m_btnClose.setCallback(_close);
    }

    public void ShowChallengePresentation()
    {
        gameObject.SetActive(true);
        PushScreen();
    }

    public void hide()
    {
        gameObject.SetActive(false);
        PopScreen();
    }

    public void setLevelIndex(int _index)
    {
        m_levelIndex.text = _index.ToString();
    }

    public void displayNextBtn(bool _show)
    {
        m_btnNext.gameObject.SetActive(_show);
    }

    public void setName(string _name)
    {
        m_spotName.text = _name;
    }

    public void setLocalTip(ISSurfAtlasRider _rider, string _tipKey)
    {
        // A rider with no portrait leaves the texture null.
        m_riderImg.mainTexture = GetRiderTextureRaw(_rider.getCode());
        // The key is set before Localize so that the text refreshes right away.
        m_tip.key = _tipKey;
        m_tip.Localize();
    }

    public void showSpecialEvent(bool _show)
    {
        m_specialEvent.SetActive(_show);
    }

    public void setStars(int _nbStars)
    {
        // For example, 2 shows star1 and star2 and hides star3; 0 hides all three; any value above
        // 3 shows all three.
        m_star1.SetActive(_nbStars >= 1);
        m_star2.SetActive(_nbStars >= 2);
        m_star3.SetActive(_nbStars >= 3);
    }

    public void setChallenge(ISJourneyChallenge _challenge, ISJourneyChallengeResult _result)
    {
        m_challenges.setChallenge(_challenge, _result);
    }

    public void initForPresentation(int _highscore)
    {
        // Presentation mode hides the result panel and the replay button.
        m_result.SetActive(false);
        m_btnReplay.gameObject.SetActive(false);
        m_highscore.text = _highscore.ToString();
    }

    //! The replay button shows after a run, marked when the run's video can be watched (without one, watching says why not).
    public void initForResult(bool _success, int _score, int _highscore, bool _videoAvailable)
    {
        m_result.SetActive(true);
        m_success.SetActive(_success);
        m_failure.SetActive(!_success);
        // After a run the replay button always shows; only the video marker depends on
        // _videoAvailable.
        m_btnReplay.gameObject.SetActive(true);
        m_videoAvailable.SetActive(_videoAvailable);
        m_score.text = _score.ToString();
        m_highscore.text = _highscore.ToString();
    }

    //! A new selection of boosters for the next run.
    public void updateBoosts()
    {
        m_boosts.init();
    }
}
