/*
 * Displays one challenge goal row: its text, its icon and a success or failure overlay. Awake
 * finds the children by fixed names, so the prefab must contain SUCCESS, FAILURE, "Label -
 * Challenge Text" and "Sprite - Challenge Icon". DisplayPresentationChallenge shows the neutral
 * state before any result is known. DisplayResultChallenge turns on one overlay and recolours the
 * text to match it.
 */
using UnityEngine;

public class UIChallenge : MonoBehaviour
{
    public Color m_NormalColorText;
    public Color m_SuccessColorText;
    public Color m_FailureColorText;

    protected GameObject m_FailureOverlay;
    protected GameObject m_SuccessOverlay;
    protected UILabel m_ChallengeTextLabel;
    protected UISprite m_ChallengeIcon;


    private void Awake()
    {
        m_SuccessOverlay = transform.Find("SUCCESS").gameObject;
        m_FailureOverlay = transform.Find("FAILURE").gameObject;

        m_ChallengeTextLabel = transform.Find("Label - Challenge Text").GetComponent<UILabel>();
        m_ChallengeIcon = transform.Find("Sprite - Challenge Icon").GetComponent<UISprite>();
    }

    public void SetChallengeText(string text)
    {
        m_ChallengeTextLabel.text = text;
    }

    public void DisplayPresentationChallenge(string text)
    {
        gameObject.SetActive(true);
        m_SuccessOverlay.SetActive(false);
        m_FailureOverlay.SetActive(false);
        SetChallengeText(text);
        m_ChallengeTextLabel.color = m_NormalColorText;
    }

    /// <summary>
    /// Exactly one overlay ends up active, and the text colour is set to match it.
    /// </summary>
    public void DisplayResultChallenge(string text, bool success)
    {
        gameObject.SetActive(true);
        if (success)
        {
            m_SuccessOverlay.SetActive(true);
            m_FailureOverlay.SetActive(false);
            m_ChallengeTextLabel.color = m_SuccessColorText;
        }
        else
        {
            m_SuccessOverlay.SetActive(false);
            m_FailureOverlay.SetActive(true);
            m_ChallengeTextLabel.color = m_FailureColorText;
        }
        SetChallengeText(text);
    }

    /// <summary>
    /// Shows or hides the whole row.
    /// </summary>
    public void SetActive(bool e)
    {
        this.gameObject.SetActive(e);
    }

    public void SetAtlasIconName(string iconName)
    {
        m_ChallengeIcon.spriteName = iconName;
        m_ChallengeIcon.MarkAsChanged();        // force UISprite's mesh update
    }

}
