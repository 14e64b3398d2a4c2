/*
 * Runs an ordered list of tutorial steps one at a time and reports the start, each step and the
 * end to analytics. A start happens either at once or after a delay through Invoke, and while that
 * delay is pending isWaiting is true and buttons report as inactive. A failed start tells
 * TutorialManager, which drops its current sequence. During gameplay the engine is paused at start
 * and resumed at the end.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tutorial sequence. 
/// </summary>
public class TutorialSequence : MonoBehaviour {

	public string TutorialSequenceId;

	/// <summary>
	/// The m_ tutorial steps.
	/// </summary>
	public List<TutorialStep> TutorialSteps;

	public UIScreen RequiredScreenToStart;

	/// <summary>
	/// Null until the first start. It then always matches TutorialSteps[CurrentStepIndex].
	/// </summary>
	private TutorialStep CurrentStep;
	private int CurrentStepIndex;
	private bool DelayedTutorialSequenceScheduled = false;

	#region Public Game Functions

	/// <summary>
	/// If a step is active, that step decides. If only a delayed start is pending, every button is
	/// blocked. Otherwise every button stays allowed.
	/// </summary>
	public bool IsSimpleButtonActive(SimpleButton button)
	{
		if(CurrentStep != null)
		{
			return CurrentStep.IsSimpleButtonActive(button);
		}
		else
		{
			if(DelayedTutorialSequenceScheduled == true)
			{
				return false;
			}
		}
		return true;
	}

	public void NextStep()
	{
		if(CurrentStep != null)
		{
			CurrentStep.EndStep();
		}

		// Advances only while a later step exists. With 3 steps, index 2 is the last, so a call
		// from there ends the sequence.
		if(CurrentStepIndex < TutorialSteps.Count - 1)
		{
			++CurrentStepIndex;
			CurrentStep = TutorialSteps[CurrentStepIndex];
						
			// A step with this message key is passed over, and the step after it starts in its
			// place.
			if (CurrentStep.TutorialMessageKey == "tutorial_challenge_star_4") 
			{
				Debug.Log("[Tutorial] on évite le classement / Facebook");
				CurrentStepIndex++;
				CurrentStep = TutorialSteps[CurrentStepIndex];
			}
			
			CurrentStep.StartStep();
			AnalyticsManager.Instance.TutorialStep(TutorialSequenceId, CurrentStepIndex, CurrentStep.TutorialMessageKey);
		}
		else
		{
			EndTutorialSequence();
		}
	}
	#endregion

	#region Start/End Functions

	/// <summary>
	/// Starts the tutorial sequence with delay in Seconds. 
	/// Used when a delay is need because of animation fades ect...
	/// </summary>
	/// <param name="delay">Delay.</param>
	public void StartTutorialSequenceWithDelay(float delay)
	{
		Debug.Log("[TutorialSequence] Starting sequence in : " + delay);
		// Invoke looks the method up by its name string, so renaming StartTutorialSequenceDelayed
		// stops the delayed start.
		Invoke("StartTutorialSequenceDelayed", delay);
		DelayedTutorialSequenceScheduled = true;
	}

	public bool isWaiting()
	{
		return DelayedTutorialSequenceScheduled;
	}

	public void StartTutorialSequenceDelayed()
	{
		DelayedTutorialSequenceScheduled = false;
		StartTutorialSequence();
	}

	/// <summary>
	/// Starts the tutorial sequence.
	/// </summary>
	public void StartTutorialSequence()
	{
		if(TutorialSteps.Count == 0)
		{
			Debug.LogError("[TutorialSequence] This tutorial has no steps.");
			TutorialManager.TutorialNotStarted();
			return;
		}

		// A null screen means the sequence may start on any screen.
		if(RequiredScreenToStart != null && UIController.Instance.GetCurrentScreen () != RequiredScreenToStart)
		{
			Debug.LogError("[TutorialSequence] This tutorial can not be started on this screen : " + UIController.Instance.GetCurrentScreen().name);
			TutorialManager.TutorialNotStarted();
			return;
		}

		if(YRUIController.Instance.InGameplay())
		{
			UIController.Instance.SkipFadeInOuts();
			YRLauncher.Instance.pauseEngine();
		}
		CurrentStep = TutorialSteps[0];
		CurrentStepIndex = 0;
		CurrentStep.StartStep();
		AnalyticsManager.Instance.TutorialStart(TutorialSequenceId);
	}

	/// <summary>
	/// Ends the tutorial sequence.
	/// </summary>
	public void EndTutorialSequence()
	{		
		// Marks the sequence done for the user and clears the manager's current sequence.
		TutorialManager.TutorialEnded();
		AnalyticsManager.Instance.TutorialEnd(TutorialSequenceId);

		if(YRUIController.Instance.InGameplay())
		{
			YRLauncher.Instance.playEngine();
		}
	}
	
	#endregion
}
