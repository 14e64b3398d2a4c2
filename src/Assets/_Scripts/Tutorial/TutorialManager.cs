using UnityEngine;

public class TutorialManager : MonoBehaviour {
	/// <summary>
	/// Gets or sets the m_ available sequences.
	/// List of all the tutorial sequences in the game where this class is instanciated
	/// </summary>
	private static TutorialSequence[] AvailableSequences;

	/// <summary>
	/// The m_ current sequence.
	/// Static reference to the ongoing tutorial sequence
	/// Ensure that there can only be one sequence at any time
	/// </summary>
	private static TutorialSequence CurrentSequence;

	/// <summary>
	/// the current sequence to start when the college takes off
	/// </summary>
	private static TutorialSequence SequenceToStartOnGameplayPostTakeOff;
	/// <summary>
	/// the delay to start the current tutorial on gameplay post take off
	/// </summary>
	private static float SequenceToStartOnGameplayPostTakeOffDelay;

	public static void ScheduleSequenceForGameplayPostTakeOff(string tutorialKey, float delayAfterTakeOff)
	{
		Debug.Log("[TutorialManager] Scheduling tutorial with key : " + tutorialKey);
		bool isTutorialDone = YRJourneyApp.Instance.isTutorialDoneByUser(tutorialKey);
		if(isTutorialDone)
		{
			return;
		}
		else
		{
			foreach(TutorialSequence sequence in AvailableSequences)
			{
				if(sequence.TutorialSequenceId.Equals(tutorialKey))
				{
					SequenceToStartOnGameplayPostTakeOff = sequence;
					SequenceToStartOnGameplayPostTakeOffDelay = delayAfterTakeOff;
					return;
				}
			}
		}
	}

	#region Static Access functions. 
	// Game should ask form those functions only from now on. 

	public static bool InTutorial()
	{
		if(CurrentSequence == null)
		{
			return false;
		}
		
		return true;
	}

	public static bool IsCurrentSequenceWaiting()
	{
		if(CurrentSequence != null)
		{
			return CurrentSequence.isWaiting();
		}
		
		return false;
	}

	/// <summary>
	/// Call to know if a simpleButton has to be active or not depending of the sequence of a tutorial. 
	/// </summary>
	/// <returns><c>true</c>, if simple button active was ised, <c>false</c> otherwise.</returns>
	/// <param name="button">Button.</param>
	public static bool IsSimpleButtonActive(SimpleButton button)
	{
		if(InTutorial() == true)
		{
			return CurrentSequence.IsSimpleButtonActive(button);
		}
		return true;
	}

	/// <summary>
	/// Call for every call of continue. 
	/// </summary>
	public static void TutorialEndCurrent()
	{
		if(CurrentSequence != null)
		{
			CurrentSequence.EndTutorialSequence();
		}
	}

	/// <summary>
	/// Call when the player feels ready to go to the next step. 
	/// </summary>
	public static void TutorialNextStep()
	{
		if(CurrentSequence != null)
		{
			CurrentSequence.NextStep();
		}
		else
		{
			Debug.LogError("[TutorialManager] There is no tutorial in progress");
		}
	}

	/// <summary>
	/// Call when the curretn sequence ends. 
	/// </summary>
	public static void TutorialEnded()
	{
		YRJourneyApp.Instance.addTutorialDoneByUser(CurrentSequence.TutorialSequenceId);
		CurrentSequence = null;
		TutorialGUIManager.Instance.HideMessage();
		TutorialGUIManager.Instance.HideOKButton();
	}

	/// <summary>
	/// Call when the current sequence can not start. 
	/// </summary>
	public static void TutorialNotStarted()
	{
		CurrentSequence = null;
	}

	/// <summary>
	/// Starts a tutorial sequence. 
	/// </summary>
	public static void StartTutorialSequence(string _tutorialKey)
	{	
		// test if we are in a tutorial. In such case return; cant start a tutorial while in an other one. 
		if(InTutorial() == true)
		{
			return;
		}

		bool isTutorialDone = YRJourneyApp.Instance.isTutorialDoneByUser(_tutorialKey);
		if(isTutorialDone)
		{
			return;
		}
		
		foreach(TutorialSequence sequence in AvailableSequences)
		{
			if(sequence.TutorialSequenceId.Equals(_tutorialKey))
			{
				CurrentSequence = sequence;
				sequence.StartTutorialSequence();
			return;
			}
		}
		
		Debug.LogError("[TutorialManager] There is no Tutorial Sequence available with id : " + _tutorialKey);
	}
	
	
	#endregion

	public static void GameplayPostTakeOff()
	{
		Debug.Log("[TutorialManager] Post Take off");
		if(SequenceToStartOnGameplayPostTakeOff != null && CurrentSequence == null)
		{
			CurrentSequence = SequenceToStartOnGameplayPostTakeOff;
			SequenceToStartOnGameplayPostTakeOff.StartTutorialSequenceWithDelay(SequenceToStartOnGameplayPostTakeOffDelay);
			SequenceToStartOnGameplayPostTakeOff = null;
		}
	}

	// Use this for initialization
	void Start () {
		AvailableSequences = GetComponentsInChildren<TutorialSequence>();
	}
}
