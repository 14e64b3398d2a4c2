/*
 * Shows the signed-in user's life count and, below the maximum, the time left until the next life.
 * Both labels refresh every frame; with no user signed in they keep their last text.
 */
using UnityEngine;

public class LifeWidget : MonoBehaviour
{
    protected UILabel m_LivesCount;
    protected UILabel m_LivesTimer;
	
	// Use this for initialization
	void Awake()
	{
        m_LivesCount = transform.Find("Label - Lives Count").GetComponent<UILabel>();
        m_LivesTimer = transform.Find("Label - Lives Timer").GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update()
	{
        if (YRJourneyApp.Instance.isUserSignedIn())
        {
            int nbLives = YRJourneyApp.Instance.getUserNbLives();
            m_LivesCount.text = nbLives.ToString();
            // At or above the cap, the timer label shows a localized text instead of a countdown.
            if (nbLives >= ISJourney.CONFIG_USER_LIVES_MAX)
            {
                m_LivesTimer.text = Localization.Localize("worldmap_lives_txt_max");
            }
            else
            {
                int secondsRemaining = YRJourneyApp.Instance.getTimeRemainingToNewLife();
                m_LivesTimer.text = ISString.FormatTime(secondsRemaining, true);
            }
        }
	}
}
