/*
 * Drives the challenge home screen. It fills the view with user level, reputation, spot and status
 * data from the app and the challenge manager, and turns button presses into manager requests.
 * Loading the spot, loading the status, joining and quitting are asynchronous; each callback
 * receives an error id, where 0 means success. Each spot and status callback returns early when no
 * view is set. The view's Update calls checkWaitingStatus every frame to poll the status while the
 * user waits.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// YR screen controller.
/// </summary>
public class YRChallengeHomeController : YRScreenControllerInterface
{
	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------
	
	protected const float CHECK_STATUS_DT_MAX = 20f;
	protected YRMultiChallengeMgr __mgr;
	protected float __dtBeforeCheckStatus = 0f;
	/// <summary>
	/// Index of the challenge spot shown in the test panel, moved one step at a time by the
	/// previous and next buttons.
	/// </summary>
	protected int __currentCheatSpotIndex = 0;
	
	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	
	protected YRChallengeHomeView getView()
	{
		return __view as YRChallengeHomeView;
	}
	
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
	public YRChallengeHomeController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl)
	{
		__mgr = _app.getChallengeMgr();
	}
	
	public override string getScreenName()
	{
		return "challenge_home";
	}
	
	public override void open(Dictionary<string, object> _params = null)
	{
		show();
		
		int userLevelCategory = __app.getUserLevelCategory();
		getView().setUserLevelCategory(userLevelCategory);
		
		int reputation = __app.getUserReputation();
		int reputationMax = __app.getUserReputationMax();
		getView().refreshReputation(reputation, reputationMax);
		
		string previousId = __mgr.getPreviousChallengeId();
		// The previous-challenge button shows only when the manager holds a non-empty previous id.
		getView().showPreviousChallenge(!string.IsNullOrEmpty(previousId));
		
		getView().hideCheatTest();
		
		// When no reload is needed, the success callback runs at once with error 0, so both paths
		// fill the view the same way.
		if(__mgr.mustLoadSpot())
		{
			reloadSpot();
		}
		else
		{
			reloadSpot_callback(0);
		}
		
		__app.uiScreenOpen("challenge_home", -1);
	}
	
	//--- Event Handlers ----------------------------------------------------------------------------
	
	public void reloadSpot()
	{
		if (!isViewInit())
		{
			return;
		}
		
		// Placeholders and hidden panels cover the screen while the request runs, and
		// reloadSpot_callback removes the loading screen.
		__uiCtrl.showLoadingScreen();
		getView().setSpotInfo("-","-");
		getView().hidePractice();
		getView().hideStatus();
		
		__mgr.loadSpot(reloadSpot_callback);
	}
	
	protected void refreshCheatTestSpot()
	{
		if(!isViewInit())
		{
			return;
		}
		
		ISMultiChallengeSpot challengeSpot = __app.getMultiChallengeSpotAtIndex(__currentCheatSpotIndex);
		if(challengeSpot == null)
		{
			Debug.LogError("[YRChallengeHomeController] Can't find challenge spot at index: " + __currentCheatSpotIndex);
			getView().hideCheatTest();
			return;
		}
		
		ISSurfAtlasSpot spot = __app.getSpot(challengeSpot.getIdSpot());
		if(spot == null)
		{
			Debug.LogError("[YRChallengeHomeController] Can't find spot with ID: "+challengeSpot.getIdSpot());
			getView().hideCheatTest();
			return;
		}
		
		string spotName = spot.getName();
		getView().showCheatTest(spotName);
	}
	
	/// <summary>
	/// Error 0 fills spot info, practice and status and checks the wave file. Any other value opens
	/// the network error screen.
	/// </summary>
	protected void reloadSpot_callback(int _idError)
	{
		if (!isViewInit())
		{
			return;
		}
		
		__uiCtrl.hideLoadingScreen();
		if(_idError == 0)
		{
			initSpotInfo();
			refreshStatus();
			initStatus();
			checkForWave();
		}
		else
		{
			__uiCtrl.openNetworkError();
			Debug.LogError("[YRChallengeHomeController] Error while loading the spot info: " + _idError);
		}
	}
	
	/// <summary>
	/// Returns true when the wave file exists, which is the only case where onBtnPlay goes on. When
	/// the file is missing, a popup offers the app page.
	/// </summary>
	protected bool checkForWave()
	{
		int idWave = __mgr.getWaveId();
		bool waveFileExists = __app.waveFileExists(idWave);
		
		if(!waveFileExists)
		{
			Debug.LogError("Error: this version of the game doesn't contain the file for wave: " + idWave);
			__uiCtrl.showPopupInformation("regionmap_popup_update_title", "common_text_outdate_version", __app.openAppPage);
		}
		
		return waveFileExists;
	}
	
	protected void initSpotInfo()
	{
		if (!isViewInit())
		{
			return;
		}
		
		int spotId = __mgr.getSpotId();
		// The reload time is set before the spot lookup, so the countdown runs even when the spot
		// id is unknown.
		getView().setNextSpotT(__mgr.getTToReloadSpot());
		
		ISSurfAtlasSpot spot = __app.getSpot(spotId);
		if(spot == null)
		{
			Debug.LogError("[YRChallengeHomeController] Can't find spot '" + spotId + "'!!");
			return;
		}
		
		
		getView().setSpotInfo(spot.getName(), spot.getLocation());
		getView().setPracticeInfo(spotId, __mgr.getWaveId());
	}
	
	/// <summary>
	/// A status of -1 means it is unknown. The first time, this method calls loadUserStatus, whose
	/// callback calls it again with true. If the status is still -1 then, a network error opens
	/// instead, which stops the load from repeating. Values 0, 1 and 2 pick the join, waiting and
	/// running panels, and 1 also refreshes the waiting progress at once.
	/// </summary>
	protected void initStatus(bool _afterLoadingStatus = false)
	{
		if(!isViewInit())
		{
			return;
		}
		
		int status = __mgr.getStatus();
		if(status == -1)
		{
			getView().hideStatus();
			if(!_afterLoadingStatus)
			{
				loadUserStatus();
			}
			else
			{
				__uiCtrl.openNetworkError();
			}
		}
		else
		{
			getView().showStatus(status);
			
			if(status == 1)
			{
				getView().updateWaitingStatus();
			}
		}
	}
	
	public void getWaitingProgression(ref int _nbPlayers, ref int _nbPlayersToFind, ref float _progression)
	{
		__mgr.getWaitingProgression(ref _nbPlayers, ref _nbPlayersToFind, ref _progression);
	}
	public void loadUserStatus()
	{
		__mgr.loadUserStatus(loadUserStatus_callback);
	}
	
	protected void loadUserStatus_callback(int _idError)
	{
		if (!isViewInit())
		{
			return;
		}
		
		if(_idError == 0)
		{
			initStatus(true);
			// A fresh status restarts the 20-second poll interval.
			__dtBeforeCheckStatus = 0f;
		}
		else
		{
			Debug.LogError("[YRChallengeHomeController] Error while loading the user status: " + _idError);
		}
	}
	
	public void refreshStatus()
	{
		if(!isViewInit())
		{
			return;
		}
		getView().refreshPractice();
	}
	
	public void onBtnPlay(bool _onlyLevel)
	{
		// checkForWave returns false when the wave file is missing, and joining stops there after
		// its popup.
		bool errorWave = checkForWave();
		if(!errorWave)
		{
			return;
		}
		
		__uiCtrl.showLoadingScreen();
		__mgr.userJoin(_onlyLevel, onBtnPlay_callback);
	}
	
	protected void onBtnPlay_callback(int _idError)
	{
		__uiCtrl.hideLoadingScreen();
		if(_idError == 0)
		{
			AnalyticsManager.Instance.MultiChallengeWait();
			initStatus();
		}
		else
		{
			__uiCtrl.openNetworkError();
			Debug.LogError("[YRChallengeHomeController] Error while trying to join a competition: " + _idError);
		}
	}
	
	public void onBtnQuit()
	{
		__uiCtrl.showLoadingScreen();
		// Quitting completes through onBtnPlay_callback, the same handler that joining uses.
		__mgr.userQuit(onBtnPlay_callback);
	}
	
	/// <summary>
	/// While the user waits, this adds each frame's time, and once more than 20 seconds have built
	/// up it resets and reloads the status. At 60 frames per second that is about every 1200
	/// frames. The timer stays put while the user is not waiting.
	/// </summary>
	public bool checkWaitingStatus()
	{
		if(__mgr.isWaiting())
		{
			if(__dtBeforeCheckStatus > CHECK_STATUS_DT_MAX)
			{
				__dtBeforeCheckStatus = 0f;
				loadUserStatus();
			}
			else
			{
				__dtBeforeCheckStatus += Time.deltaTime;
			}
			return true;
		}
		return false;
	}
	
	public void onBtnHelp()
	{
	}
	
	public void onBtnPlayCompetition()
	{
		__app.openCurrentMultiChallenge();
	}
	
	public void onBtnViewPreviousCompetition()
	{
		string previousId = __mgr.getPreviousChallengeId();
		if(!string.IsNullOrEmpty(previousId))
		{
			__app.openMultiChallenge(previousId);
		}
	}
	
	public void onBtnCheatTestPrevious()
	{
		// If no spot exists at the new index, refreshCheatTestSpot logs this and hides the test
		// panel.
		__currentCheatSpotIndex--;
		refreshCheatTestSpot();
	}
	
	public void onBtnCheatTestNext()
	{
		__currentCheatSpotIndex++;
		refreshCheatTestSpot();
	}
	
	public void onBtnCheatTestPlay()
	{
		ISMultiChallengeSpot challengeSpot = __app.getMultiChallengeSpotAtIndex(__currentCheatSpotIndex);
		if(challengeSpot == null)
		{
			Debug.LogError("[YRChallengeHomeController] Can't find challenge spot at index: " + __currentCheatSpotIndex);
			getView().hideCheatTest();
			return;
		}
		
		// Starts practice gameplay on the spot and wave of the selected challenge spot.
		__uiCtrl.initGamePlayForPractice(null, challengeSpot.getIdSpot(), challengeSpot.getIdWave());
		__uiCtrl.showScreen_Gameplay(false, true);
	}
}
