/*
 * Shows one challenge goal as an icon and a text, with frames that mark it as pending, succeeded
 * or failed. update builds the text from the goal and, when a result exists, adds the result's
 * suffix. updateFromGoalResult takes the text and icon from the result alone. Both end in
 * changeColorFromResult, which picks the frame and the text color.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRChallengeLine: YRListItem
{
	public Image m_icon;
	public Text m_text;
	public GameObject m_frameNormal;
	public GameObject m_frameSuccess;
	public GameObject m_frameFailure;
	public GameObject m_tickSuccess;

	public YRChallengeLine()
	{
		
	}

	public void update(ISJourneyChallengeGoal _goal, ISJourneyChallengeGoalResult _result=null)
	{
		// Set icon
        changeIcon(_goal.getIconName());

		// Set text
		string displayedText = YRUIController.GetGoalTextForInterface(_goal);
		if(_result != null) { // Display result
			 displayedText += _result.getDisplayedSuffix();
		}
		m_text.text = displayedText;

		// Set display background for result
		changeColorFromResult(_result);

	}

	public void updateFromGoalResult(ISJourneyChallengeGoalResult _result)
	{
		// Set text
        m_text.text = YRUIController.GetGoalResultText(_result);

        // Set icon
        changeIcon(_result.getIconName());

        // Set display background for result
        changeColorFromResult(_result);
	}

    protected void changeIcon(string _iconName)
    {
        // With no material factory instance, the icon is left unchanged rather than cleared.
        if(YRMaterialFactory.Instance == null) return;
        
        if(m_icon != null) {
            m_icon.sprite = YRMaterialFactory.Instance.getSprite("icons/challenges", _iconName);
        }
    }

	protected void changeColorFromResult(ISJourneyChallengeGoalResult _result)
	{
        // If the text or any of the three frames is unassigned, neither the frames nor the color
        // change.
        if(m_text == null || m_frameNormal == null || m_frameSuccess == null || m_frameFailure == null) return;

		Color color = GameConfig.COLOR_SPORT_DARK;

		// The normal frame is visible only while no result exists.
		m_frameNormal.SetActive(_result == null);
		
		if(_result != null) { // Display result
			// Only status value 4 counts as success; every other status shows the failure frame
			// and red text.
			bool succeed = _result.getStatus() == 4;
			m_frameSuccess.SetActive(succeed);
			m_tickSuccess.SetActive(succeed);
			m_frameFailure.SetActive(!succeed);
			color = !succeed ? GameConfig.COLOR_RED : GameConfig.COLOR_GREEN_MEDIUM;

		} else { // Wait for result
			m_frameSuccess.SetActive(false);
			m_tickSuccess.SetActive(false);
			m_frameFailure.SetActive(false);
		}

		m_text.color = color;
	}
}
