/*
 * Controls the in-wave gameplay buttons and the trick wheel. The Hide methods deactivate single
 * buttons, HideLockedGameplayButtons enables or greys out buttons and wheel entries by unlock
 * state, and Resetlayout reactivates all six buttons. YRInputlayout shows and hides the whole
 * layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRGameplayInputLayout : YRInputlayout
{

	public GameObject cameraBtn;
	public GameObject upBtn;
	public GameObject downBtn;
	public GameObject tubeBtn;
	public GameObject cutbackBtn;
	public GameObject stallBtn;

	private YRVisualInputButton cutbackBtn_sprite;
	private YRVisualInputButton tubeBtn_sprite;
	private YRVisualInputButton stallBtn_sprite;
	private YRVisualInputButton cameraBtn_sprite;
	public UITrickWheel trickWheel;

	/// <summary>
	/// Caches the visual of the cutback, tube, stall and camera buttons. Up and down get none, so
	/// unlock checks leave them unchanged.
	/// </summary>
	void Awake(){
		cutbackBtn_sprite = cutbackBtn.GetComponent<YRVisualInputButton>();
		tubeBtn_sprite = tubeBtn.GetComponent<YRVisualInputButton>();
		stallBtn_sprite = stallBtn.GetComponent<YRVisualInputButton>();
		cameraBtn_sprite = cameraBtn.GetComponent<YRVisualInputButton>();
	}

	/// <summary>
	/// Each Hide method logs a warning and returns when its button reference is unset, instead of
	/// throwing.
	/// </summary>
	public void HideCutbackBtn(){
		if(cutbackBtn == null) {
			Debug.LogWarning("[YRSummerStartLayout] - Missing public references for Cutback btn");
			return;
		}
		cutbackBtn.SetActive(false);
	}

	public void HideTubeBtn(){
		if(tubeBtn == null) {
			Debug.LogWarning("[YRSummerStartLayout] - Missing public references for Tube btn");
			return;
		}
		tubeBtn.SetActive(false);
	}

	public void HideStallBtn(){
		if(stallBtn == null) {
			Debug.LogWarning("[YRSummerStartLayout] - Missing public references for Stall btn");
			return;
		}
		stallBtn.SetActive(false);
	}

	public void HideCameraBtn(){
		if(cameraBtn == null) {
			Debug.LogWarning("[YRSummerStartLayout] - Missing public references for Camera btn");
			return;
		}
		cameraBtn.SetActive(false);
	}

	/// <summary>
	/// Locked buttons stay active here; each of the four visuals is only enabled or disabled by its
	/// maneuver's unlock state.
	/// </summary>
	public void HideLockedGameplayButtons(Dictionary<YRSwipeDirection, string> _swipeConfig)
	{
		if(YRJourneyApp.Instance.IsManeuverUnlocked(YRGameplayManeuverName.CUTBACK_SPEEDCHECK))
		{
			this.cutbackBtn_sprite.Enable();
		}
		else
		{
			this.cutbackBtn_sprite.Disable();
		}

		if(YRJourneyApp.Instance.IsManeuverUnlocked(YRGameplayManeuverName.TUBE))
		{
			this.tubeBtn_sprite.Enable();
		}
		else
		{
			this.tubeBtn_sprite.Disable();
		}

		if(YRJourneyApp.Instance.IsManeuverUnlocked(YRGameplayManeuverName.STALL))
		{
			this.stallBtn_sprite.Enable();
		}
		else
		{
			this.stallBtn_sprite.Disable();
		}

		if(YRJourneyApp.Instance.IsManeuverUnlocked(YRGameplayManeuverName.CAMERA))
		{
			this.cameraBtn_sprite.Enable();
		}
		else
		{
			this.cameraBtn_sprite.Disable();
		}

		// Stays true unless some trick in the config is unlocked, so an empty config hides the
		// whole wheel. For each direction, one of the active and disabled visuals is shown.
		bool _areAllTricksLocked = true;

		foreach(KeyValuePair<YRSwipeDirection, string> _swipeTrick in _swipeConfig)
		{
			YRSwipeDirection _swipeNumber = _swipeTrick.Key;
			string _trickId = _swipeTrick.Value;

			if(YRJourneyApp.Instance.isTrickUnlocked(_trickId))
			{
				trickWheel.ShowActive(_swipeNumber);
				trickWheel.HideDisabled(_swipeNumber);
				_areAllTricksLocked = false;
			}
			else
			{
				trickWheel.ShowDisabled(_swipeNumber);
				trickWheel.HideActive(_swipeNumber);
			}
		}

		if(_areAllTricksLocked)
		{
			trickWheel.Hide();
		}
		else
		{
			trickWheel.Show();
		}
	}

	/// <summary>
	/// Undoes the Hide methods by reactivating every button GameObject, up and down included; the
	/// visuals' enabled state is left as it was.
	/// </summary>
	public void Resetlayout()
	{
		cameraBtn.SetActive(true);
		upBtn.SetActive(true);
		downBtn.SetActive(true);
		tubeBtn.SetActive(true);
		cutbackBtn.SetActive(true);
		stallBtn.SetActive(true);
	}
}
