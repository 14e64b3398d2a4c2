/*
 * MonoBehaviour that holds the gameplay HUD widgets and the engine references set in the
 * inspector. The controller calls init from setView, and init hands the launcher and rider display
 * back to the controller. After that, the controller updates the widgets through these methods,
 * while button handlers and per-frame swipe checks send input back through the controller to its
 * UI input source.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRGamePlayView : MonoBehaviour
{
	/// <summary>
	/// The swipe controller is created in the constructor so it already exists when Awake limits it
	/// to the HUD camera and trick collider.
	/// </summary>
	public YRGamePlayView()
	{
		__swipeCtrl = new ISInputSwipeController();
    }

    void Awake()
    {
        __swipeCtrl.setRestriction(m_hudCamera, m_tricks);
    }

	/// <summary>
	/// Checks for a swipe every frame and forwards only real directions. It relies on __ctrl, which
	/// init sets.
	/// </summary>
	void Update()
    {
        YRSwipeDirection direction = __swipeCtrl.checkForSwipe();
        if (direction != YRSwipeDirection.NONE)
            __ctrl.onSwipeTrick(direction);
    }

	/// <summary>
	/// Must run before the controller's open, since it gives the controller the launcher and rider
	/// display. It also binds the barrel panel to the shared score object.
	/// </summary>
	public void init(YRGamePlayController _ctrl)
	{
		__ctrl = _ctrl;
		__ctrl.initEngine(m_engine, m_riderDisplay);

		m_barrelInfos.init(__ctrl.getScoreManager());
	}

	public void hideScreen()
	{
		gameObject.SetActive(false);
	}

	public void showScreen()
	{
		gameObject.SetActive(true);
	}

	public void hideChallenge()
	{
		m_challengeDisplay.hide();
	}

	public void setChallenge(ISJourneyChallengeResult _challenge)
	{
        m_challengeDisplay.setChallenge(_challenge);
	}
	
	public void updateChallengeProgression(ISJourneyChallengeResult _challengeResult)
	{
		m_challengeDisplay.updateChallengeProgression(_challengeResult);
	}

	public void setScoreThresholds(int _star1, int _star2, int _star3)
	{
		m_scoreStars.init(_star1, _star2, _star3);
		m_scoreBar.init(_star1, _star2, _star3);
	}

	public void setBoosts(float _boostTube, float _boostTrick)
	{
		m_boosts.setBoosts(_boostTube, _boostTrick);
	}

	public void updateScore(int _score)
	{
		m_scoreTxt.updateScore(_score);
		m_scoreStars.updateScore(_score);
		m_scoreBar.updateScore(_score);
	}

	public void updateBalance(float _balance)
	{
		m_balanceCursor.updateBalance(_balance);
	}

	/// <summary>
	/// Shows or hides the HUD by moving the HUD camera and changing its far clip plane, not by
	/// turning objects off. With no argument it hides.
	/// </summary>
	public void hideHUD(bool _hide = true)
	{
		if (_hide)
		{
			m_hudCamera.transform.localPosition = new Vector3(0.0f, 0.0f, -900.0f);
			m_hudCamera.farClipPlane = 2.0f;
		}
		else
		{
			m_hudCamera.transform.localPosition = new Vector3(0.0f, 0.0f, -500.0f);
			m_hudCamera.farClipPlane = 10.0f;
		}
	}

	/// <summary>
	/// Start of an attempt: clears the action and restart alerts and shows the take-off layout for
	/// the wave direction.
	/// </summary>
	public void showGameplayOnStart(int _waveDirection = 0)
	{
		m_actionAlert.Hide();
		m_restartAlert.Hide();
		m_gamePlayBtns.ShowStartLayout(_waveDirection);
	}

	public void showGameplayOnAction(Dictionary<YRSwipeDirection, string> _swipeConfig)
	{
		m_gamePlayBtns.ShowActionLayout(_swipeConfig);
	}

	public void showTubeInfos()
	{
		m_barrelInfos.Show();
	}

	public void updateBarrel(float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim)
	{
		m_barrelInfos.updateBarrel(_length, _depthBonus, _claimBonus, _progressionToDeep, _progressionToSuperDeep, _progressionToClaim);
	}

	public void showTubeInfosSuccess()
	{
		m_barrelInfos.displaySuccessScoreAndHide(2.0f);
	}

	public void showTurnInfos()
	{
		UICutbackInfo.Instance.Show();
	}

	public void updateTurnInfos(float _progression, bool _isGoingLeft)
	{
        UICutbackInfo.Instance.SetCutbackAngle(_progression, _isGoingLeft);
	}

	public void hideTurnInfos()
	{
		UICutbackInfo.Instance.HideWhenReady(1.0f);
	}

	/// <summary>
	/// Builds the trick result alerts from the score object's last trick. The simple timing value
	/// picks the label key and colour: bad and red by default, good and orange, or amazing and
	/// green. The detail line shows the raw timing times ten, rounded; for example, 0.74 gives
	/// "7/10". A note is added when the trick was repeated.
	/// </summary>
	public void showTrickDone()
	{
		YREngineRunScore score = __ctrl.getScoreManager();
		string trickId = score.getLastTrickCode();
		string trickName = __ctrl.getTrickName(trickId);

		int timing = score.getLastTrickTimingSimple();
		int timingDisplay = Mathf.RoundToInt(score.getLastTrickTiming() * 10.0f);
		Color timingColor = ColorSet.Instance.YRRed;
		string timingText = "common_var_timing_bad";
		if (timing == YRTimingCalculator.TIMING_GOOD)
		{
			timingText = "common_var_timing_good";
			timingColor = ColorSet.Instance.YROrange;
		}
		else if (timing == YRTimingCalculator.TIMING_AMAZING)
		{
			timingText = "common_var_timing_amazing";
			timingColor = ColorSet.Instance.YRGreen;
		}
		string timingValue = Localization.Localize(timingText);
		string timingDetail = Localization.Localize("ingame_hud_txt_trick_timing") + " " + timingDisplay.ToString() + "/10";
		if (score.getLastTrickRepeated())
		{
			timingDetail = timingDetail + " - " + Localization.Localize("ingame_hud_txt_trick_repeated");
		}
		m_actionAlert.ShowAlertDirectText(trickName + ' ' + timingValue, timingDetail, timingColor);

		// The barrel bonus is shown apart from the trick score. A last score of 500 with a bonus
		// of 120 reads "+ 380 + 120" followed by the barrel-bonus label; with no bonus it is just
		// "+ 500".
		int displayScore = score.getLastTrickScore();
		int barrelBonus = score.getLastTrickBarrelBonus();
		if (barrelBonus > 0)
		{
			displayScore -= barrelBonus;
		}
		string scoreDetail = "+ " + displayScore.ToString();
		if (barrelBonus > 0)
		{
			scoreDetail = scoreDetail + " + " + barrelBonus.ToString() + ' ' + Localization.Localize("ingame_hud_txt_trick_barrelbonus");
		}
		m_scoreAlert.ShowAlertDirectText(scoreDetail, string.Empty, timingColor);
	}

	public void showRestartAlert()
	{
		m_restartAlert.Show();
	}

	public void hideRestartAlert()
	{
		m_restartAlert.Hide();
	}

	/// <summary>
	/// Clears all highlights, panels and alerts from the run first, so only the game-over message
	/// remains. Its detail key is built from the fall type; for example, type "x" looks up
	/// "ingame_gameover_txt_reason_x".
	/// </summary>
	public void showFall(string _type)
	{
		stopHighlightBoostTube();
		stopHighlightBoostTrick();
		m_barrelInfos.HideImmediatly();
		UICutbackInfo.Instance.HideImmediatly();

		m_scoreAlert.DismissAlert();
		m_actionAlert.DismissAlert();
		m_restartAlert.Hide();

		string label = Localization.Localize("ingame_gameover_txt_gameover");
		string detail = Localization.Localize("ingame_gameover_txt_reason_" + _type);
		m_actionAlert.ShowAlertDirectText(label, detail, ColorSet.Instance.YRRed);
	}

	public void highlightBoostTube()
	{
		m_boosts.highlightTube();
	}

	public void stopHighlightBoostTube()
	{
		m_boosts.stopHighlightTube();
	}

	public void highlightBoostTrick()
	{
		m_boosts.highlightTrick();
	}

	public void stopHighlightBoostTrick()
	{
		m_boosts.stopHighlightTrick();
	}

	// Input
	public void onTakeoffLeft()
	{
		// Button handlers pass their arguments to onInput as strings. Take-off direction is -1 for
		// left and 1 for right.
		__ctrl.onInput("takeoff", (-1).ToString());
	}
	public void onTakeoffRight()
	{
		__ctrl.onInput("takeoff", 1.ToString());
	}

	public void onTakeoffBottomLeft()
	{
		__ctrl.onInput("takeoff", (-1).ToString(), 1.ToString()); // (-1) LEFT, 1 BOTTOM
	}

	public void onTakeoffBottomRight()
	{
		__ctrl.onInput("takeoff", 1.ToString(), 1.ToString()); // 1 RIGHT, 1 BOTTOM
	}

	public void onRidingDirectionUp()
	{
		// Riding direction is 1 for up and -1 for down. Stop sends no parameter, so the
		// empty-string default is used.
		__ctrl.onInput("riding_direction", 1.ToString());
	}

	public void onRidingDirectionDown()
	{
		__ctrl.onInput("riding_direction", (-1).ToString());
	}

	public void onRidingDirectionStop()
	{
		__ctrl.onInput("riding_direction");
	}

	public void onClaimStart()
	{
		__ctrl.onInput("claim_start");
	}

	public void onClaimStop()
	{
		__ctrl.onInput("claim_stop");
	}

	public void onStallStart()
	{
		__ctrl.onInput("stall_start");
	}

	public void onStallStop()
	{
		__ctrl.onInput("stall_stop");
	}

	public void onChangeCamera()
	{
		__ctrl.onInput("camera");
	}

	public void onCutbackStart()
	{
		// Cutback starts a turn with "cutback" as its kind, while turn_stop carries no kind.
		__ctrl.onInput("turn_start", "cutback");
	}

	public void onTurnStop()
	{
		__ctrl.onInput("turn_stop");
	}

	public void onDoExit()
	{
		__ctrl.onInput("exit");
	}

	// ==================================================================
	// PUBLIC VARIABLES
	// ==================================================================

	public HUDAlert m_scoreAlert;
	/// <summary>
	/// Set in the inspector. The methods above use these without null checks, so each one must be
	/// set in the scene.
	/// </summary>
	public HUDAlert m_actionAlert;
	public HUDEventAlert m_restartAlert;

	public UIScoreDisplay m_scoreTxt;
    public UIScoreStars m_scoreStars;
    public UIScoreJauge m_scoreBar;

	public UITubeInfo m_barrelInfos;
	public UI_BalanceCursor m_balanceCursor;
	public UIChallengesDisplayGameplay m_challengeDisplay;

	/// <summary>
	/// Also given to the swipe controller, and moved by hideHUD.
	/// </summary>
	public Camera m_hudCamera;
	public YRInputLayoutManager m_gamePlayBtns;
	public GameplayBoostersView m_boosts;
    public BoxCollider m_tricks;
	public YRLauncher m_engine;
    public YRRiderDisplay m_riderDisplay;

	// ==================================================================
	// PROTECTED VARIABLES
	// ==================================================================

	protected YRGamePlayController __ctrl;
    protected ISInputSwipeController __swipeCtrl;
}
