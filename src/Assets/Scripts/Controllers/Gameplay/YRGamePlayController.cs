/*
 * Runs one gameplay session. It wires the engine launcher to input sources and run listeners, sets
 * up the HUD view for a level, and turns engine events and per-frame updates into view changes.
 * setView must be called before open, because the view's init hands back the launcher and rider
 * display that the one-time engine setup needs. The challenge result, score object and voice-over
 * are created once in the constructor, so they carry over between sessions.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRGamePlayController
{
	/// <summary>
	/// Seconds the rider must stay in whitewash before the restart alert appears. onUpdate compares
	/// the time it has added up against this value.
	/// </summary>
	public const float RESTART_ALERT_DT = 3.0f;

	public YRGamePlayController(YRJourneyApp _app, YRUIController _uiCtrl)
	{
		__app = _app;
		__uiCtrl = _uiCtrl;

		__challengeProgression = new ISJourneyChallengeResult();

		__runListener = new YRGamePlayRunListener(this);
		__scoreMgr = new YREngineRunScore();
        // The voice-over controller is built on the same score object the engine updates, so both
        // read one run score.
        __voiceOver = new YRVoiceOverController(__scoreMgr);
	}

	/// <summary>
	/// Only stores the launcher and rider display. The view calls this from its init, and the
	/// parameterless initEngine uses them later.
	/// </summary>
	public void initEngine(YRLauncher _engine, YRRiderDisplay _riderDisplay)
    {
        __engineLauncher = _engine;
        __riderDisplay = _riderDisplay;
	}

	public void setView(YRGamePlayView _view)
	{
		__view = _view;
		__view.init(this);
	}

	public ISJourneyChallengeResult getChallengeResult()
	{
		return __challengeProgression;
	}

	public YREngineRunScore getRunScore()
	{
		return __scoreMgr;
	}

	/// <summary>
	/// One-time setup guarded by __initOk, so reopening a level does not add input sources or run
	/// listeners a second time. Two input sources are added: a keyboard source and a UI source. The
	/// UI source is kept in __inputUI because view buttons and swipes are pushed into it.
	/// </summary>
	protected void initEngine()
	{
		if (!__initOk)
		{
			__initOk = true;
			__engineLauncher.init();
			__engineLauncher.initCameras(false);

			Dictionary<string, YRTrick> tricks = __app.getEngineTricks();
			Dictionary<string, YRTurn> turns = __app.getEngineTurns();
			__engineLauncher.setTricks(tricks, turns);
			Dictionary<string, string> calibration = __app.getEngineCalibration();
			__engineLauncher.setRiderPhysics(calibration);

			YRGameInputSource_keyboard src = new YRGameInputSource_keyboard();
			Dictionary<string, string> tricksKeys = __app.getEngineTricksKeyConfig();
			Dictionary<string, string> turnsKeys = __app.getEngineTurnsKeyConfig();
			src.setTricksKeys(tricksKeys);
			src.setTurnsKeys(turnsKeys);
			__engineLauncher.addInputSource(src);

			__inputUI = new YRGameInputSource_ui();
			Dictionary<YRSwipeDirection, string> tricksSwipe = __app.getEngineTricksSwipeConfig();
			__inputUI.setTricksSwipe(tricksSwipe);
            __engineLauncher.addInputSource(__inputUI);

			// onWaveOver becomes the launcher's end-of-wave callback. The four run listeners are
			// registered in this order.
			__engineLauncher.setCallback(onWaveOver);
            __engineLauncher.addRunListener(__challengeProgression);
            __engineLauncher.addRunListener(__scoreMgr);
            __engineLauncher.addRunListener(__runListener);
            __engineLauncher.addRunListener(__voiceOver);

			Everyplay.SetDisableSingleCoreDevices(true);
		}
	}

	/// <summary>
	/// Prepares the HUD for a level and starts the wave. If the level has no challenge, it logs and
	/// returns after the screen is shown, so the engine is neither set up nor started.
	/// </summary>
	public void open(int _levelId)
	{
		__levelId = _levelId;

		__view.showScreen();

		ISJourneyChallenge challenge = __app.getLevelChallenge(_levelId);
		if (challenge == null)
		{
			Debug.LogError("[YRGamePlayController] Can't find challenge for level:" + _levelId.ToString());
			return;
		}

		// The three star scores go to both the star display and the score bar. Score and balance
		// are reset to zero for the new run.
		__view.setScoreThresholds(challenge.getScore1(), challenge.getScore2(), challenge.getScore3());
		__view.updateScore(0);
        __view.updateBalance(0.0f);

		// Boss levels have no challenge goals, so the shared result is emptied and its display
		// hidden. This matters because the result otherwise keeps the previous level's goals.
		if (!challenge.isBoss())
		{
			__challengeProgression.initFromChallenge(challenge);
			__view.setChallenge(__challengeProgression);
		}
		else
		{
			__challengeProgression.empty();
			__view.hideChallenge();
		}
		__view.hideHUD(false);

		initEngine();

        __engineLauncher.setRiderDisplay(__riderDisplay);
        YRRiderConfiguration riderConfig = __app.getRiderConfiguration();
        __riderDisplay.setTexturesAndMeshes(riderConfig, string.Empty, true);

		// The music setting switches the sound manager, and the sound-effects setting switches the
		// voice-over manager.
		YRSoundManager.Instance.setActivated(Singleton<GameManager>.Instance.AmbianceAndMusicActivated);
		YRVoiceOverManager.Instance.setActivated(Singleton<GameManager>.Instance.SoundEffectsActivated);

		List<string> tricksAvailable = __app.getAvailableTricks();
		__engineLauncher.setAvailableTricks(tricksAvailable);

		float boostTube = Singleton<GameManager>.Instance.GetBoosterValue_Tube();
		float boostTricks = Singleton<GameManager>.Instance.GetBoosterValue_Trick();
        __view.setBoosts(boostTube, boostTricks);

		// The engine is given a wave code built from the challenge's wave id; for example, wave id
		// 7 gives "wave_7".
		int waveId = challenge.getWaveId();
		string waveCode = "wave_" + waveId.ToString();
		__engineLauncher.startPlaying(waveCode, boostTube, boostTricks);

		__engineLauncher.showEngine();

		ISJourneyLevel level = __app.getLevel(_levelId);
		AnalyticsManager.Instance.NavGameplay(level.getRegion(), _levelId);

		scheduleTutorial();
	}

	/// <summary>
	/// Called by the launcher at the end of the wave with the fall type. Recording stops before the
	/// UI controller is told the run is over.
	/// </summary>
	public void onWaveOver(string _fallType)
	{
		__uiCtrl.stopScreenRecording();

		__uiCtrl.onGamePlayOver(_fallType);
	}

	public void hide()
	{
		__view.hideScreen();
	}

	public int getLevelId()
	{
		return __levelId;
	}

	/// <summary>
	/// Maps specific level ids to tutorials. StartTutorialSequence starts one right away, and
	/// ScheduleSequenceForGameplayPostTakeOff queues one to run after take-off. Levels not listed
	/// here get no tutorial.
	/// </summary>
	protected void scheduleTutorial()
	{
		switch(__levelId)
		{
			case 0:
				TutorialManager.StartTutorialSequence("wave_welcome");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_intro", 1.0f);
				break;
			case 1:
				TutorialManager.StartTutorialSequence("wave_different");
				break;
			case 2:
				TutorialManager.StartTutorialSequence("wave_direction");
				break;
			case 4:
				TutorialManager.StartTutorialSequence("wave_speedcheck");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_speedcheck", 1.0f);
				break;
			case 9:
				TutorialManager.StartTutorialSequence("wave_cutback");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_cutback", 1.0f);
				break;
			case 13:
				TutorialManager.StartTutorialSequence("wave_takeoffbottom");
				break;
			case 100:
				TutorialManager.StartTutorialSequence("wave_barrel");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_stall", 1.0f);
				break;
			case 102:
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_camera", 1.0f);
				break;
			case 112:
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_claim", 1.0f);
				break;
			case 200:
				TutorialManager.StartTutorialSequence("wave_forwardspin");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_forwardspin", 1.0f);
				break;
			case 400:
				TutorialManager.StartTutorialSequence("wave_elrollo");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_elrollo", 1.0f);
				break;
			case 600:
				TutorialManager.StartTutorialSequence("wave_airreverse");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_airreverse", 1.0f);
				break;
			case 800:
				TutorialManager.StartTutorialSequence("wave_reversespin");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_reversespin", 1.0f);
				break;
			case 1100:
				TutorialManager.StartTutorialSequence("wave_ars");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_ars", 1.0f);
				break;
			case 1400:
				TutorialManager.StartTutorialSequence("wave_invert_air");
				TutorialManager.ScheduleSequenceForGameplayPostTakeOff("ingame_invert_air", 1.0f);
				break;
		}
	}

	// Events
	public void onInput(string _action, string _param1 = "", string _param2 = "", string _param3 = "")
	{
		// View buttons reach the engine only through the UI input source, and __inputUI stays null
		// until initEngine has run.
		__inputUI.onInput(_action, _param1, _param2, _param3);
	}

	public void onSwipeTrick(YRSwipeDirection _direction)
	{
		__inputUI.onSwipeTrick(_direction);
	}

	public void onRunEvent(YREngineRunEvent _event)
	{
		switch(_event.getType())
		{
			case "paddling":
				// Paddling starts a fresh attempt: any pending restart alert is cancelled and
				// screen recording begins.
				__restartAlertWaiting = false;
				__view.showGameplayOnStart(_event.paddling_getWaveDirection());
				__uiCtrl.startScreenRecording();
				break;
			case "takeoff":
				// The action layout is built from the same swipe-to-trick map that the UI input
				// source uses.
				Dictionary<YRSwipeDirection, string> tricks = __inputUI.getTricksSwipe();
				__view.showGameplayOnAction(tricks);
				break;
			case "barrel_in":
				__view.showTubeInfos();
				__view.highlightBoostTube();
				break;
			case "barrel_out":
				__view.showTubeInfosSuccess();
				__view.stopHighlightBoostTube();
				break;
			case "trick_start":
				__view.highlightBoostTrick();
				break;
			case "turn_start":
				__view.highlightBoostTrick();
				__view.showTurnInfos();
				break;
			case "trick_done":
				__view.showTrickDone();
				__view.stopHighlightBoostTrick();
				break;
			case "turn_done":
				// An invalid turn still hides the turn panel, but it shows no trick result and
				// leaves the trick boost highlighted.
				if (_event.turn_isValid())
				{
					__view.showTrickDone();
					__view.stopHighlightBoostTrick();
				}
				__view.hideTurnInfos();
				break;
			case "whitewash_in":
				// Starts the restart-alert countdown from zero. onUpdate shows the alert once
				// RESTART_ALERT_DT is reached.
				__restartAlertWaiting = true;
				__restartAlertDt = 0.0f;
				break;
			case "whitewash_out":
				__restartAlertWaiting = false;
				__view.hideRestartAlert();
				break;
			case "fall":
				// A fall cancels the countdown so the restart alert cannot appear over the fall
				// message.
				__restartAlertWaiting = false;
				__view.showFall(_event.fall_getType());
				break;
		}
	}

	public YREngineRunScore getScoreManager()
	{
		return __scoreMgr;
	}

	public string getTrickName(string _code)
	{
		return __app.getTrickName(_code);
	}

	// ============================================================
	// Engine Update
	// ============================================================
    public void onUpdate(float _dt)
	{
		// Adds up frame time while in whitewash. For example, at 0.5 per update the alert shows on
		// the sixth update. The flag is then cleared, so the alert shows only once.
		if (__restartAlertWaiting)
		{
			__restartAlertDt += _dt;
			if (__restartAlertDt >= RESTART_ALERT_DT)
			{
				__restartAlertWaiting = false;
				__view.showRestartAlert();
			}
		}

		// Score and balance are pushed to the HUD on every update. Balance comes from the
		// launcher's static Instance, not from __engineLauncher.
		int score = __scoreMgr.getScore();
		__view.updateScore(score);
		float balance = YRLauncher.Instance.getBalance();
		__view.updateBalance(balance);

		__challengeProgression.updateScore(score);
		__view.updateChallengeProgression(__challengeProgression);
	}

	public void onUpdateBarrel(float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim)
	{
		__view.updateBarrel(_length, _depthBonus, _claimBonus, _progressionToDeep, _progressionToSuperDeep, _progressionToClaim);
	}

	public void onUpdateTurn(float _progression, bool _goingLeft)
	{
		__view.updateTurnInfos(_progression, _goingLeft);
	}

	protected YRJourneyApp __app;
	protected YRUIController __uiCtrl;
	protected YRGamePlayView __view;
	protected YRGamePlayRunListener __runListener;
	protected YRVoiceOverController __voiceOver;
    protected YREngineRunScore __scoreMgr;
	protected int __levelId;
	protected ISJourneyChallengeResult __challengeProgression;
	/// <summary>
	/// Whitewash countdown state, set by run events and advanced in onUpdate.
	/// </summary>
	protected bool __restartAlertWaiting;
	protected float __restartAlertDt;

	protected bool __initOk;
	protected YRGameInputSource_ui __inputUI;
	protected YRLauncher __engineLauncher;
    protected YRRiderDisplay __riderDisplay;
}
