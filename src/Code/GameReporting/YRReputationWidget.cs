/*
 * Shows a player's reputation score with a row of stars, and opens the reputation ranking screen.
 * refresh hides the whole widget when the score is -1. Otherwise it shows the localized title
 * followed by the score, and lights as many stars as the maximum reputation maps to.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRReputationWidget : MonoBehaviour
{
    #region --- Members ---

    public GameObject[] m_starOn;
    public GameObject[] m_starOff;
    public Text m_reputation;
    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // refresh
    // -----------------------------------------------
    public void refresh(int _reputation, int _reputationMax)
    {
        // The star count depends only on the maximum reputation, never on the current score.
        int nbStars = ISMultiChallengeUser.GetNbStarsFromReputationMax(_reputationMax);
        
        if(_reputation == -1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            m_reputation.text = Localization.Localize("multi_home_reputation_title") + " " + _reputation.ToString();
            
            // loop starts
            for (int i = 0; i < nbStars; i++)
            {
                // Stars below nbStars are lit and the rest are dimmed, so 3 stars over 5 slots
                // lights slots 0 to 2 and dims 3 and 4. Both arrays need at least m_starOn.Length
                // entries, and nbStars must not exceed that length.
                m_starOn[i].SetActive(true);
                m_starOff[i].SetActive(false);
            }
            for (int i = nbStars; i < m_starOn.Length; i++)
            {
                m_starOn[i].SetActive(false);
                m_starOff[i].SetActive(true);
            }
        }
    }

    // -----------------------------------------------
    // onBtnRanking
    // -----------------------------------------------
    public void onBtnRanking()
    {
        if (YRUIController.Instance != null)
        {
            YRUIController.Instance.showScreen_Ranking("reputation", "current", null, Localization.Localize("multi_home_reputation_ranking_subtitle"), false);
        }
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
