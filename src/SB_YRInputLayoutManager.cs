/*
 * Switches between the wave-start and gameplay input layouts, showing one and hiding the other. It
 * then adjusts the shown layout to what the player has unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRInputLayoutManager : MonoBehaviour {

	//Layouts
	public YRWaveStartInputLayout m_startLayout;
	public YRGameplayInputLayout m_actionLayout;

	public void ShowStartLayout(int _waveSide = 0)
	{
		this.m_startLayout.Show();
		this.m_startLayout.SetSide(_waveSide);
		this.m_actionLayout.Hide();

		this.HideLockedStartButtons();
	}

	public void ShowActionLayout(Dictionary<YRSwipeDirection, string> _swipeConfig)
	{
		this.m_startLayout.Hide();
		this.m_actionLayout.Show();

		// The tutorial step runs before the gameplay buttons are set to their unlock state.
		TutorialManager.GameplayPostTakeOff();
		this.m_actionLayout.HideLockedGameplayButtons(_swipeConfig);
	}

	protected void HideLockedStartButtons()
	{
		if(!YRJourneyApp.Instance.IsManeuverUnlocked(YRGameplayManeuverName.BOTTOM_TAKEOFF))
		{
			this.m_startLayout.HideBottom();
		}
	}
}
