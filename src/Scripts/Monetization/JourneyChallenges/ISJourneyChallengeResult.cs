using UnityEngine;
using System.Collections.Generic;

public class ISJourneyChallengeResult : YREngineRunListener
{
	// MEMBERS
	protected ISJourneyChallenge __challenge;
	protected List<ISJourneyChallengeGoalResult> __goalResults;
	
	// Ride analysis, optimized filters
	protected bool __ridingOn; // Tells if user is currently riding in a wave ("takeoff" -> "fall")
	protected bool __trickInWhitewash; // When a trick/turn occurs in the whitewash, ignore it

	//--------------------------------------------------------------------------
	// HIGH LEVEL FUNCTIONS
	//--------------------------------------------------------------------------

	public ISJourneyChallengeResult()
	{
		__goalResults = new List<ISJourneyChallengeGoalResult>();
	}
	
	public void empty()
	{
		__challenge = null;
		__goalResults.Clear();
	}
	
	public bool isSuccess()
	{
		for (int i = 0 ; i < __goalResults.Count ; i++)
		{
			if (__goalResults[i].getStatus() != 4) return false;
		}
		return true;
	}
	
	public int getNbStars(int _score)
	{
		if (_score >= __challenge.getScore3()) return 3;
		if (_score >= __challenge.getScore2()) return 2;
		if (_score >= __challenge.getScore1()) return 1;
		return 0;
	}
	
	//--------------------------------------------------------------------------
	// ACCESSORS
	//--------------------------------------------------------------------------
	
	public bool isGoalSuccess(int _index)
	{
		if (_index >= 0 && _index < __goalResults.Count)
		{
			return __goalResults[_index].getStatus() == 4;
		}
		return false;
	}
	
	public string getGoalDisplayedSuffix(int _index)
	{
		if (_index >= 0 && _index < __goalResults.Count)
		{
			return __goalResults[_index].getDisplayedSuffix();
		}
		return string.Empty;
	}
	
	public float getGoalValue(int _index)
	{
		if (_index >= 0 && _index < __goalResults.Count)
		{
			return __goalResults[_index].getValue();
		}
		return 0.0f;
	}
	
	//--------------------------------------------------------------------------
	// LIFECYCLE
	//--------------------------------------------------------------------------
	
	public void initFromChallenge(ISJourneyChallenge _challenge)
	{
		// Empty first
		empty();
		
		// Save the challenge reference (for global score display only)
		__challenge = _challenge;
		
		// Init its goals one by one
		List<ISJourneyChallengeGoal> goals = __challenge.getGoals();
		for (int i = 0 ; i < goals.Count ; i++)
		{
			ISJourneyChallengeGoalResult result = new ISJourneyChallengeGoalResult(goals[i]);
			__goalResults.Add(result);
		}
	}
	
	public ISJourneyChallenge getChallenge()
	{
		return __challenge;
	}
	
	public List<ISJourneyChallengeGoalResult> getGoals()
	{
		return __goalResults;
	}
	
	//--------------------------------------------------------------------------
	// Overrides YREngineRunListener
	//--------------------------------------------------------------------------
	
	public override void onEvent(YREngineRunEvent _event)
	{
		switch (_event.getType())
		{
		case "takeoff":
			takeoff();
			break;
		
		case "barrel_in":
			barrelIn();
			break;
		
		case "barrel_out":
		{
			int bonusDepth = _event.barrel_getBonusDepth();
			bool bonusClaim = _event.barrel_getBonusClaim();
			barrelOut(bonusDepth, bonusClaim);
			break;
		}
		
	  	case "trick_done":
			if (!__trickInWhitewash)
			{
				trickDone(_event);
			}
			break;
			
		case "turn_done":
			// Ignore turn if done in the whitewash or if it is invalid (ex: completed after waiting too much)
			if (!__trickInWhitewash && _event.turn_isValid())
			{
				turnDone(_event);
			}
			break;

		case "whitewash_in":
			__ridingOn = false;
			break;
			
		case "whitewash_out":
			__ridingOn = true;
			break;

		case "trick_start":
		case "turn_start":
			// Store if this trick happens in the whitewash
			__trickInWhitewash = !__ridingOn;
			break;
		case "fall":
			fall ();
			break;
		}
	}
	
	public override void onUpdate(float _dt)
	{
		updateLength(_dt);
	}
	
	public override void onUpdateBarrel(float _length, int _depthBonus, bool _claimBonus, float _progressionToDeep, float _progressionToSuperDeep, float _progressionToClaim)
	{
		ISJourneyChallengeGoalResult result = findFirstGoalFromType("barrel_length");
		if (result != null)
		{
			result.updateValue(_length, 5, false);
		}
	}
	
	public override void onUpdateTurn(float _progression, bool _goingLeft)
	{
	}
	
	public void updateScore(int _score)
	{
		// Global score
		ISJourneyChallengeGoalResult result = findFirstGoalFromType("wave_score");
		if (result != null)
		{
			result.updateValue(_score, 4, true);
		}
	}
	
	//--------------------------------------------------------------------------
	// LIFECYCLE EVENTS
	//--------------------------------------------------------------------------
	
	public void takeoff()
	{
		// Flag ride on
		__ridingOn = true;
		
		// Global score
		ISJourneyChallengeGoalResult resultScore = findFirstGoalFromType("wave_score");
		if (resultScore != null)
		{
			resultScore.start();
		}
		// Length
		ISJourneyChallengeGoalResult result = findFirstGoalFromType("wave_length");
		if (result != null)
		{
			result.start();
		}
	}
	
	//--------------------------------------------------------------------------
	// ADD RESULT
	//--------------------------------------------------------------------------

	protected void barrelIn()
	{
		// Barrel length
		ISJourneyChallengeGoalResult result = findFirstGoalFromType("barrel_length");
		if (result != null)
		{
			result.start();
		}
	}
	
	protected void barrelOut(int _bonusDepth, bool _bonusClaim)
	{
		// Barrel length
		ISJourneyChallengeGoalResult result = findFirstGoalFromType("barrel_length");
		if (result != null)
		{
			result.stop(false);
		}
		
		// Barrel number
		result = findFirstGoalFromType("barrel_number");
		if (result != null)
		{
			result.incrementValue(1.0f, 4, true);
		}
		
		// Barrel deep (only one level up is valid)
		if (_bonusDepth >= 2)
		{
			result = findFirstGoalFromType("barrel_depth");
			if (result != null && result.getStatus() != 4) // Take care to not (get complete and then) become current again while finishing
			{
				_bonusDepth--;
				result.updateValue(_bonusDepth, 4, true);
			}
		}
		
		// Barrel modulations
		if (_bonusClaim)
		{
			result = findFirstGoalFromType("barrel_claim");
			if (result != null)
			{
				result.incrementValue(1.0f, 4, true);
			}
		}
	}
	
	protected void turnDone(YREngineRunEvent _event)
	{
		// Turn step number
		string step = _event.turn_getStep();
		ISJourneyChallengeGoalResult result = findFirstTrickGoalFromType("step_trick_number", step);
		if (result != null)
		{
			result.incrementValue(1.0f, 4, true);
		}
	}
	
	protected void trickDone(YREngineRunEvent _event)
	{
		// Trick number
		string code = _event.trick_getCode();
		ISJourneyChallengeGoalResult result = findFirstTrickGoalFromType("trick_number", code);
		if (result != null)
		{
			result.incrementValue(1.0f, 4, true);
		}
		// Trick timing
		result = findFirstTrickGoalFromType("trick_timing", code);
		if (result != null && result.getStatus() != 4) // Take care to not (get complete and then) become current again while finishing
		{
			int timing = YRTimingCalculator.ConvertTiming(_event.trick_getTiming());
			if (timing >= result.getThreshold())
			{
				result.updateValue(timing, 4, true);
			}
		}
		// Trick in barrel
		int barrelDepth = _event.trick_getBarrelDepth();
		if (barrelDepth >= 1)
		{
			result = findFirstTrickGoalFromType("trick_number_barrel", code);
			if (result != null)
			{
				result.incrementValue(1.0f, 4, true);
			}
		}
	}
	
	//--------------------------------------------------------------------------
	// UPDATE RESULT
	//--------------------------------------------------------------------------
	protected void updateLength(float _dt)
	{
		// Length is a counter relative to the *time* only when the surfer is riding (and does not require to track contact)
		if (__ridingOn)
		{
			ISJourneyChallengeGoalResult result = findFirstGoalFromType("wave_length");
			if (result != null)
			{
				result.incrementValue(_dt, 4, false);
			}
		}
	}
	
	protected void fall ()
	{
		__ridingOn = false;

		// Stop potentially running goals
		stopAll(true);
	}
	
	protected void stopAll(bool _fail = false)
	{
		// Look for goals running
		for (int i = 0 ; i < __goalResults.Count ; i++)
		{
			__goalResults[i].stop(_fail);
		}
	}
	
	//--------------------------------------------------------------------------
	// GOALS ACCESSORS
	//--------------------------------------------------------------------------
	
	protected ISJourneyChallengeGoalResult findFirstGoalFromType(string _type)
	{
		for (int i = 0 ; i < __goalResults.Count ; i++)
		{
			if (__goalResults[i].getType() == _type)
			{
				return __goalResults[i];
			}
		}
		return null;
	}
	
	protected ISJourneyChallengeGoalResult findFirstTrickGoalFromType(string _type, string _trick)
	{
		for (int i = 0 ; i < __goalResults.Count ; i++)
		{
			if (__goalResults[i].getType() == _type
				&& __goalResults[i].getTrickCode() == _trick)
			{
				return __goalResults[i];
			}
		}
		return null;
	}
}
