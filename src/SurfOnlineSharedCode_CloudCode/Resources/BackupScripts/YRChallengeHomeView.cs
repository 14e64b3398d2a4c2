/*
 * View for the challenge home screen. It shows what YRChallengeHomeController passes in and sends
 * button presses back to it. Each frame, Update turns the stored next-spot time into a countdown,
 * asks the controller to reload the spot once that time has passed, and refreshes the waiting
 * progress while the controller reports waiting. The controller links itself through init, and
 * each button handler does nothing until that link exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// YR Screen View Home.
/// </summary>
public class YRChallengeHomeView : YRScreenViewInterface
{
	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------

	public YRReputationWidget m_reputation;
	
	public Text m_spotName;
	public Text m_spotLocation;
	public Text m_spotCountdown;
	
	public YRMultiPracticeWidget m_practice;
	
	public GameObject m_statusJoin;
	public GameObject m_statusWaiting;
	public GameObject m_statusRunning;
	
	public GameObject m_previousChallenge;

	public YRBannerAdWidget m_adBanner;
	
	public GameObject m_cheatTest;
	public Text m_cheatTestWave;
	
	public Toggle m_joinLevelToggle;
	public Text m_joinLevelCategory;
	
	public Image m_waitingProgress;
	public Text m_waitingTxt;

	protected YRChallengeHomeController __ctrl;
	/// <summary>
	/// Whole seconds since startup at which the spot reloads. 0 means there is no countdown.
	/// </summary>
	protected int __tNextSpot = 0;	

	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
    // Core
    //------------------------------------------------------

	public void Update()
	{
		if(__ctrl == null)
		{
			return;
		}
		
		if(__tNextSpot != 0)
		{
			// The startup time is truncated, so a target of 120 at 100.7 seconds gives 20. Below
			// zero the target is cleared, the spot reloads once and 0 is shown. A delta of exactly
			// 0 waits for the next second.
			int delta = (__tNextSpot - (int)Time.realtimeSinceStartup);
			if(delta < 0)
			{
				__tNextSpot = 0;
				__ctrl.reloadSpot();
				delta = 0;
			}
			
			m_spotCountdown.text = ISString.FormatTime(delta, false);
		}
		else
		{
			m_spotCountdown.text = "N/A";	
		}
		
		
		bool isWaiting = __ctrl.checkWaitingStatus();
		if(isWaiting)
		{
			updateWaitingStatus();
		}
	}
	
    // Events
    //------------------------------------------------------
	
	public override void init(YRCanvasControllerInterface _ctrl)
	{
		// The as cast yields null for any other controller type, which leaves Update and the
		// buttons inert.
		__ctrl = _ctrl as YRChallengeHomeController;
	}
	
	/// <summary>
	/// new hides the base method rather than overriding it, so a call through a
	/// YRCanvasViewInterface reference, as the base controller makes, runs the base version. Both
	/// versions only activate the object.
	/// </summary>
	public new void showScreen()
	{
		base.showScreen();
	}
	
	
	public void refreshReputation(int _reputation, int _reputationMax)
	{
		m_reputation.refresh(_reputation, _reputationMax);
	}
	
	public void setSpotInfo(string _name, string _location)
	{
		m_spotName.text = _name;
		m_spotLocation.text = _location;
	}
	
	public void setNextSpotT(int _t)
	{
		__tNextSpot = _t;
	}
	
	public void setPracticeInfo(int _spotId, int _waveId)
	{
		m_practice.setInfo(_spotId, _waveId, false);
	}
	
	public void refreshPractice()
	{
		m_practice.refresh();
	}
	
	public void hidePractice()
	{
		m_practice.hide();
	}
	
	public void hideStatus()
	{
		m_statusJoin.SetActive(false);
		m_statusWaiting.SetActive(false);
		m_statusRunning.SetActive(false);
	}
	
	public void showStatus(int _status)
	{
		// Status 0, 1 or 2 shows exactly one panel, and any other value hides all three.
		m_statusJoin.SetActive(_status == 0);
		m_statusWaiting.SetActive(_status == 1);
		m_statusRunning.SetActive(_status == 2);
	}
	
	public void showPreviousChallenge(bool _show)
	{
		m_previousChallenge.SetActive(_show);
	}
	
	public void updateWaitingStatus()
	{
		int nbPlayers = 0;
		int nbPlayersToFind = 0;
		float progression = 0f;
		__ctrl.getWaitingProgression(ref nbPlayers, ref nbPlayersToFind, ref progression);
		
		// With 3 of 8 players found, the text reads "3 / 8 " followed by the localized opponents
		// label. Once the count reaches the target, including 0 of 0, the starting label is used.
		// Unity clamps fillAmount to the 0 to 1 range.
		if(nbPlayers >= nbPlayersToFind)
		{
			m_waitingTxt.text = Localization.Localize("challenge_home_waiting_starting");
		}
		else
		{
			m_waitingTxt.text = nbPlayers + " / " + nbPlayersToFind + " " + Localization.Localize("challenge_home_waiting_opponents");
		}
		
		m_waitingProgress.fillAmount = progression;
	}
	
	public void hideCheatTest()
	{
		// This method and showCheatTest switch the ad banner and the test panel in opposite
		// directions.
		m_adBanner.gameObject.SetActive(true);
		m_cheatTest.SetActive(false);
	}
	
	public void showCheatTest(string _spotName)
	{
		m_cheatTestWave.text = _spotName;
		m_cheatTest.SetActive(true);
		m_adBanner.gameObject.SetActive(false);
	}
	
	// Button callbacks
	//-----------------------------------------------------------------------
	
	public void onBtnPlay()
	{
		if(__ctrl != null)
		{
			bool onlyLevel = m_joinLevelToggle.isOn;
			__ctrl.onBtnPlay(onlyLevel);
		}
	}
	public void onBtnQuit()
	{
		if(__ctrl != null)
		{
			__ctrl.onBtnQuit();
		}
	}
	//-------------------------------------------
	public void setUserLevelCategory(int _levelCategory)
	{
		// The category number is appended to a key, so 2 looks up common_var_level_category_2, and
		// that text replaces [level] in the join label.
		string levelCategory = Localization.Localize("common_var_level_category_"+_levelCategory);
		m_joinLevelCategory.text = Localization.Localize("challenge_home_join_level_only").Replace("[level]", levelCategory);
	}
	//-------------------------------------------
	public void onBtnHelp()
	{
		if(__ctrl != null)
		{
			__ctrl.onBtnHelp();
		}
	}
	public void onBtnPlayCompetition()
	{
		if(__ctrl != null)
		{
			__ctrl.onBtnPlayCompetition();
		}
	}
	public void onBtnViewPreviousCompetition()
	{
		if(__ctrl != null)
		{
			__ctrl.onBtnViewPreviousCompetition();
		}
	}
	public void onBtnCheatTestPrevious()
	{
		if(__ctrl != null)
		{
			__ctrl.onBtnCheatTestPrevious();
		}
	}
	public void onBtnCheatTestNext()
	{
		if(__ctrl != null)
		{
			__ctrl.onBtnCheatTestNext();
		}
	}
	public void onBtnCheatTestPlay()
	{
		if(__ctrl != null)
		{
			__ctrl.onBtnCheatTestPlay();
		}
	}
}
