/*
 * Holds the setup and outcome of one gameplay run and routes its result back to the app and UI.
 * Each init path clears per-run state through reset, then sets the run type, wave, spot and boost
 * rules, which callers read through the getters. Callers may also set top bar data and boost
 * selections. onGamePlayOver stores the score, writes replay metadata and saves the result in the
 * way the run type needs. It then queues goBackAfterGamePlayOver, which opens the matching screen
 * and notifies the app. The replay manager created in the constructor records the screen and
 * reports uploads through onRecordingUploaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRGamePlayRun
{
	/// <summary>
	/// Run type codes stored in __type select the save path in onGamePlayOver and the return screen
	/// in goBackAfterGamePlayOver. TypeToString names only some of them: codes 6 to 10 give
	/// "unknown".
	/// </summary>
	public const int			RUN_TYPE_JOURNEY_CHALLENGE = 1;
	public const int			RUN_TYPE_JOURNEY_BOSS = 2;
	public const int			RUN_TYPE_JOURNEY_FREERIDE = 3;
	public const int			RUN_TYPE_YRL_VT_PRACTICE = 4;
	public const int			RUN_TYPE_YRL_VT_COMPETITION = 5;
	public const int			RUN_TYPE_PRACTICE = 6;
	public const int			RUN_TYPE_MULTI_LIVE_PRACTICE = 7;
	public const int			RUN_TYPE_MULTI_LIVE_COMPETITION = 8;
	public const int			RUN_TYPE_MULTI_CHALLENGE_PRACTICE = 9;
	public const int			RUN_TYPE_MULTI_CHALLENGE_COMPETITION = 10;
	public const int			RUN_TYPE_PRACTICE_MULTI = 11;
	public const int			RUN_TYPE_PRACTICE_PLAYBYPLAY = 12;


	protected YRJourneyApp		__app;
	protected YRUIController	__uiCtrl;
	protected ISVideoReplayMgr	__videoReplay;

	protected int				__type = 0;
	protected int				__waveId = 0;
	protected ISSurfAtlasSpot 	__spot = null;
	protected bool				__isPractice = false;
	/// <summary>
	/// Set only by initForRun for practice runs; it is true when the app's user status at that spot
	/// and wave is not 2.
	/// </summary>
	protected bool				__mustUsePracticeRun = false;
	protected bool				__useBoosts = false;
	/// <summary>
	/// Codes filled by initBoosts and checked through isBoostUnlocked, including the extra_wave
	/// entry.
	/// </summary>
	protected List<string>		__boostsUnlocked;
	/// <summary>
	/// Maps a boost code to its chosen level; useBoost fills it, and getBoostValue and
	/// tryToUseBoosts read it.
	/// </summary>
	protected Dictionary<string, int> __boostSelection;
	protected string			__eventId;

	protected	int				__levelId = 0;
	protected	ISJourneyChallengeResult	__challengeResult;
	
	protected YREngineRunScore 	__runScore = null;
	protected bool				__newHighscore = false;
	
	protected bool				__success = false;

	/// <summary>
	/// Exported rider customization. When empty, getRiderConfiguration falls back to the app's own
	/// configuration.
	/// </summary>
	protected string			__riderConfig = string.Empty;
	protected int				__riderStance = -1;
	protected YRManeuver		__trickToTest;
	/// <summary>
	/// Exposed through getScoreScale; it is 1 except in multi live competition runs, where it is
	/// 1.30.
	/// </summary>
	protected float				__scoreScale = 1.0f;
	
	protected string			__topbarTitle;
	protected string			__topbarSubtitle;
	protected string			__topbarSubtitle2;
	protected Sprite			__topbarIcon;
	protected bool				__topbarUseLives = false;
	protected bool				__topbarUsePractice = false;
	protected bool				__topbarUsePlayByPlay = false;
	
	protected	bool			__unlockAllTricks = false;

	protected	int				__heatPlayerIndex = 0;
	protected	ISHeat			__heat = null;
	protected	bool			__heatShowHud = true;
	
	/// <summary>
	/// Screen code shown after a multi challenge practice run. MULTI_ROUND or MULTI_HEAT marks a
	/// competition run as part of a round.
	/// </summary>
	protected string			__returnScreen = string.Empty;

	// ======================================

	public YRGamePlayRun(YRJourneyApp _app, YRUIController _uiCtrl)
	{
		__app = _app;
		__uiCtrl = _uiCtrl;
		
		__boostsUnlocked = new List<string>();
		__boostSelection = new Dictionary<string, int>();
		__challengeResult = new ISJourneyChallengeResult();
		
		__videoReplay = new ISVideoReplayMgr();
		// Passes onRecordingUploaded as the upload callback and reads the app's replay kit state,
		// so __app must already be assigned.
		initVideoReplay();
	}

	public		void	initVideoReplay()
	{
		__videoReplay.init(onRecordingUploaded, __app.cache_isReplayKitActive());
	}

	public static string TypeToString(int _type)
	{
		if(_type == RUN_TYPE_JOURNEY_CHALLENGE)
			return "journey_challenge";
		if(_type == RUN_TYPE_JOURNEY_BOSS)
			return "journey_boss";
		if(_type == RUN_TYPE_JOURNEY_FREERIDE)
			return "journey_freeride";
		if(_type == RUN_TYPE_YRL_VT_PRACTICE)
			return "yrl_vt_practice";
		if(_type == RUN_TYPE_YRL_VT_COMPETITION)
			return "yrl_vt_competition";
		if(_type == RUN_TYPE_PRACTICE_MULTI)
			return "practice_multi";
		if(_type == RUN_TYPE_PRACTICE_PLAYBYPLAY)
			return "practice_playbyplay";
		return "unknown";
	}
	/// <summary>
	/// Clears per-run state but leaves __type, __waveId, __spot, __levelId, __eventId,
	/// __trickToTest, the boost lists, __newHighscore, __success and the top bar data untouched.
	/// Each init sets the ones it needs, and the rest keep their previous values.
	/// </summary>
	public		void			reset()
	{
		__challengeResult.empty();

		__runScore = null;
		
		__unlockAllTricks = false;
		
		__riderConfig = string.Empty;
		__riderStance = -1;
		
		__heatPlayerIndex = 0;
		__heat = null;
		__heatShowHud = true;
		
		__returnScreen = string.Empty;

		__isPractice = false;
		__mustUsePracticeRun = false;
		
		__scoreScale = 1.0f;
	}

	/// <summary>
	/// Spot and wave used when initForPractice gets a spot id of 0.
	/// </summary>
	protected const int			PRACTICE_WAVE_ID = 764;
	protected const int			PRACTICE_SPOT_ID = 284;

	public		void			initForPractice(YRManeuver _trickToTest = null, int _idSpot = 0, int _idWave = 0)
	{
		reset();
		__type = RUN_TYPE_PRACTICE;
		
		// A spot id of 0 selects the default practice spot and wave and ignores _idWave.
		if(_idSpot == 0)
		{
			__waveId = PRACTICE_WAVE_ID;
			__spot = __app.getSpot(PRACTICE_SPOT_ID);
		}
		else
		{
			__waveId = _idWave;
			__spot = __app.getSpot(_idSpot);
		}
		// This practice mode unlocks every trick and disables boosts.
		__unlockAllTricks = true;
		__trickToTest = _trickToTest;
		initBoosts(false);
	}
	
	/// <summary>
	/// Shared setup for practice, virtual tour and multi challenge runs. Returns 0, or -3 when the
	/// app has no spot for _idSpot; in that case the wave is already set and the boost lists keep
	/// their old contents.
	/// </summary>
	protected	int initForRun(int _idSpot, int _idWave, int _type, bool _isPractice, bool _reset = true)
	{
		if(_reset)
			reset();
		
		__type = _type;
		__isPractice = _isPractice;
		
		if(__isPractice)
		{
			int status = __app.getUserStatusAtLevel(_idSpot, _idWave);
			__mustUsePracticeRun = (status != 2);
		}

		__waveId = _idWave;
		__spot = __app.getSpot(_idSpot);
		
		if(__spot == null)
			return -3;
		
		initBoosts(false);
		
		return 0;
	}
	
	public		int	initForPractice(int _idSpot, int _idWave, int _type)
	{
		return initForRun(_idSpot, _idWave, _type, true);
	}

	public		int	initForYRLVirtualTour(string _eventCode, int _idSpot, int _idWave, bool _isPractice)
	{
		int type = _isPractice ? RUN_TYPE_YRL_VT_PRACTICE : RUN_TYPE_YRL_VT_COMPETITION;
		// The event code is stored whatever initForRun returns.
		int err = initForRun(_idSpot, _idWave, type, _isPractice);
		__eventId = _eventCode;
		return err;
	}

	public		int	initForMultiChallenge(ISHeat _heat, string _returnScreen)
	{
		reset();

		__heat = _heat;
		__heatPlayerIndex = __heat.findPlayer(__app.getUserId());
		__heatShowHud = true;
		
		// Resets here and passes _reset false, so the heat fields set above survive initForRun;
		// this run is never practice.
		return	initForMultiChallenge(__heat.getSpotId(), __heat.getWaveId(), false, _returnScreen, false);
	}

	public		int	initForMultiChallenge(int _idSpot, int _idWave, bool _isPractice, string _returnScreen, bool _reset = true)
	{
		int type = _isPractice ? RUN_TYPE_MULTI_CHALLENGE_PRACTICE : RUN_TYPE_MULTI_CHALLENGE_COMPETITION;
		int err = initForRun(_idSpot, _idWave, type, _isPractice, _reset);
		__returnScreen = _returnScreen;
		return err;
	}

	public		int	initGamePlayRunForMultiLivePractice(int _idSpot, int _idWave)
	{
		reset();
		__type = RUN_TYPE_MULTI_LIVE_PRACTICE;
		
		__waveId = _idWave;
		__spot = __app.getSpot(_idSpot);
		
		if(__spot == null)
			return -3;
		
		initBoosts(false);
		
		__unlockAllTricks = true;
		__riderConfig = string.Empty;
		
		return 0;
	}

	public		int	initGamePlayRunForMultiLiveRun(ISHeat _heat, int _playerIndex)
	{
		reset();
		__type = RUN_TYPE_MULTI_LIVE_COMPETITION;

		__heatPlayerIndex = _playerIndex;
		__heat = _heat;
		__heatShowHud = false;

		__waveId = _heat.getWaveId();
		__spot = __app.getSpot(_heat.getSpotId());
		
		if(__spot == null)
			return -3;
		
		initBoosts(false);
		
		__unlockAllTricks = true;
		// Live competition scores are scaled by 1.30, read through getScoreScale.
		__scoreScale = 1.30f;
		__riderConfig = string.Empty;
		__riderStance = -1;

		// A negative player index keeps the default rider. Otherwise, if the heat player has
		// player info, that player's customization and stance replace the defaults.
		if(_playerIndex >= 0)
		{
			ISHeatPlayer  hp = _heat.getPlayerAt(_playerIndex);
			ISPlayerInfos pi = hp.getPlayerInfo();
			if(pi != null)
			{
				__riderConfig = pi.getCustomization();
				__riderStance = pi.getStance();
			}
		}

		return 0;
	}


	public		int	initForJourneyChallenge(int _levelId, int _challengeIndex)
	{
		reset();
		// Challenge index 2 means a freeride run; any other index is a scored challenge, and its
		// result tracker is initialised from that index.
		__type = _challengeIndex == 2 ? RUN_TYPE_JOURNEY_FREERIDE : RUN_TYPE_JOURNEY_CHALLENGE;
		
		__levelId = _levelId;
		ISJourneyLevel jl = __app.getLevel(__levelId);
		// Returns -1 without a level, -2 without a level challenge and -3 without a spot; __type
		// and __levelId are already set in those cases.
		if(jl == null)
			return -1;
		
		ISJourneyChallenge jc = __app.getLevelChallenge(__levelId);
		if(jc == null)
			return -2;
		
		if(__type == RUN_TYPE_JOURNEY_CHALLENGE)
		{
			__challengeResult.initFromChallenge(jc, _challengeIndex);
		}
		
		__waveId = jc.getWaveId();
		
		__spot = __app.getSpot(jl.getSpotId());
		if(__spot == null)
			return -3;
		
		// Only scored challenges use boosts; freeride runs do not.
		bool usePBoosts = (__type == RUN_TYPE_JOURNEY_CHALLENGE);
		initBoosts(usePBoosts);
		
		return 0;
	}

	public		int	initForJourneyBoss(int _levelId, bool _extraWave)
	{
		reset();
		__type = RUN_TYPE_JOURNEY_BOSS;

		__levelId = _levelId;
		ISJourneyLevel jl = __app.getLevel(__levelId);
		if(jl == null)
			return -1;
		
		ISJourneyChallenge jc = __app.getLevelChallenge(__levelId);
		if(jc == null)
			return -2;
		
		__waveId = jc.getWaveId();
		
		__spot = __app.getSpot(jl.getSpotId());
		if(__spot == null)
			return -3;
		
		// Boss runs always use boosts. _extraWave adds the extra_wave entry, which tryToUseBoosts
		// charges for and onGamePlayOver turns into extra stars.
		initBoosts(true, _extraWave);
		
		return 0;
	}

	public		bool	getIsPractice()
	{
		return __isPractice;
	}
	
	public		bool	getMustUsePracticeRun()
	{
		return __mustUsePracticeRun;
	}
	
	public		bool	getUnlockAllTricks()
	{
		return __unlockAllTricks;
	}
	
	public		int		getHeatPlayerIndex()
	{
		return __heatPlayerIndex;
	}

	public		ISHeat	getHeat()
	{
		return __heat;
	}

	public		bool	getHeatShowHud()
	{
		return __heatShowHud;
	}
	
	public		YRRiderConfiguration	getRiderConfiguration()
	{
		if(__riderConfig == string.Empty)
			return __app.getRiderConfiguration();

		YRRiderConfiguration rc = new YRRiderConfiguration();
		rc.import(__riderConfig);
		return rc;
	}

	/// <summary>
	/// Clears the selection and the unlocked list on every call. When active, it adds each of the
	/// three boosters for which IsBoosterLocked returns true, plus extra_wave when requested.
	/// </summary>
	protected	void	initBoosts(bool _active, bool _extraWave = false)
	{
		__useBoosts = _active;
		
		__boostSelection.Clear();
		__boostsUnlocked.Clear();
		
		if(__useBoosts)
		{
			if(__app.IsBoosterLocked("boost_tube"))
				__boostsUnlocked.Add("boost_tube");
			if(__app.IsBoosterLocked("boost_trick"))
				__boostsUnlocked.Add("boost_trick");
			if(__app.IsBoosterLocked("boost_trick_timing"))
				__boostsUnlocked.Add("boost_trick_timing");
			if(_extraWave)
				__boostsUnlocked.Add("extra_wave");
		}
	}

	public int getWaveId()
	{
		return __waveId;
	}

	public int getSpotId()
	{
		if(__spot != null)
			return __spot.getId();
		return 0;
	}
	
	public	int		getType()
	{
		return __type;
	}
	
	public bool isPracticeMode()
	{
		return __type == RUN_TYPE_PRACTICE;
	}

	public YRManeuver	getPracticeTrick()
	{
		return __trickToTest;
	}
	
	public ISSurfAtlasSpot getSpot()
	{
		return __spot;
	}
	
	public bool isBoostActive()
	{
		return __useBoosts;
	}
	
	public bool isBoostUnlocked(string _code)
	{
		return __boostsUnlocked.Contains(_code);
	}
	
	public void clearBoosts()
	{
		__boostSelection.Clear();
	}
	
	public void useBoost(string _code, int _level)
	{
		// Levels of 0 or below are ignored. Dictionary.Add throws if the same code is added twice
		// before clearBoosts.
		if(_level > 0)
			__boostSelection.Add(_code, _level);
	}
	
	public float getBoostValue(string _code)
	{
		int level = 0;
		if(__boostSelection.ContainsKey(_code))
			level = __boostSelection[_code];
		// Each level lowers the factor by a quarter: level 0 gives 1.0, level 1 gives 0.75, level
		// 2 gives 0.5. Codes that were not selected give 1.0.
		return (1.0f - 0.25f * level);
	}
	
	/// <summary>
	/// Prices the selection. Level 1 costs 2 energy under the code's own name, level 2 costs 3
	/// under the code plus "_max", and other levels cost nothing; an unlocked extra_wave adds 2 as
	/// boss_extra_wave. Example: boost_tube at level 1 and boost_trick at level 2 with an extra
	/// wave give energy 7 and counts 2, 3, 2. With zero energy nothing is charged and the result is
	/// true.
	/// </summary>
	public bool tryToUseBoosts()
	{
		int energy = 0;
		List<int> count = new List<int>();
		List<string> boards = new List<string>();
		foreach(KeyValuePair<string, int> kvp in __boostSelection)
		{
			if(kvp.Value == 1)
			{
				energy += 2; count.Add(2); boards.Add(kvp.Key);
			}
			else if(kvp.Value == 2)
			{
				energy += 3; count.Add(3); boards.Add(kvp.Key + "_max");
			}
		}
		
		if(this.isBoostUnlocked("extra_wave"))
		{
			energy += 2;
			count.Add(2);
			boards.Add("boss_extra_wave");
		}
		
		bool success = false;
		if(energy > 0)
			success = __app.tryToUseBoosts(energy, count, boards, __levelId);
		else
			success = true;
		return success;
	}
	
	public bool showChallenge()
	{
		return (__type == RUN_TYPE_JOURNEY_CHALLENGE);
	}
	
	public	ISJourneyChallengeResult	getChallengeResult()
	{
		return __challengeResult;
	}
	
	public bool	isNewHighscore()
	{
		return __newHighscore;
	}
	
	public	YREngineRunScore	getScoreInfos()
	{
		return __runScore;
	}
	
	public int	getScore()
	{
		if(__runScore != null)
			return __runScore.getScore();
		// -1 means no finished run has been stored since the last reset.
		return -1;
	}

	public	YREngineRunPlayByPlay getPlayByPlay()
	{
		// Needs both a stored run score and a spot; otherwise it returns null, and
		// getPlayByPlayExport then returns an empty string.
		if(__runScore != null && __spot != null)
			return __runScore.getPlayByPlay(__spot.getId(), __waveId);
		return null;
	}

	public	string getPlayByPlayExport()
	{
		YREngineRunPlayByPlay pp = getPlayByPlay();
		if(pp != null)
			return pp.export();
		return string.Empty;
	}

	public	void	sendAnalyticsPrepEvent()
	{
		// Requires __spot to have been set by a successful init.
		AnalyticsManager.Instance.NavPreparation(__type, __waveId, __spot.getId());
	}
	
	public	void	sendAnalyticsStartEvent()
	{
		__app.gameplayRunIsStarting(__type, __waveId, __spot.getId(), __levelId, __eventId);
	}
	
	public static bool	TypeIsJourney(int _type)
	{
		return (_type == RUN_TYPE_JOURNEY_BOSS || _type == RUN_TYPE_JOURNEY_CHALLENGE || _type == RUN_TYPE_JOURNEY_FREERIDE);
	}

	public	void	onGamePlayOver(string _reason, YREngineRunScore _runScore)
	{
		stopScreenRecording();
		// Must be stored before saveVideoReplayMetadata, which reads barrel and trick data from
		// __runScore.
		__runScore = _runScore;
		__success = false;

		int score = _runScore.getScore();

		float ridingTime = _runScore.getRidingTime();
		string playByPlay = getPlayByPlayExport();

		saveVideoReplayMetadata(score, ridingTime);

		// Each run type saves through its own app call and sets __success. Boss runs leave
		// __success false, and types without a branch here (plain practice and both multi live
		// types) save nothing.
		if(__type == RUN_TYPE_JOURNEY_BOSS)
		{
			bool addExtraStars = isBoostUnlocked("extra_wave");
			__app.addScoreJourneyBossHeat(score, addExtraStars);
		}
		else if(__type == RUN_TYPE_JOURNEY_CHALLENGE)
		{
			__success = __challengeResult.isSuccess();
			__app.saveChallengeResult(__levelId, __challengeResult.getLevelIndex(), __success, _reason, ridingTime );

			if(__success)
				__uiCtrl.sound_menu_challengeSuccess();
			else
				__uiCtrl.sound_menu_challengeFailure();
		}
		else if(__type == RUN_TYPE_JOURNEY_FREERIDE)
		{
			__newHighscore = __app.saveFreerideScore(__levelId, score, _reason, ridingTime, playByPlay);
			__success = __newHighscore;
			if(__newHighscore)
				__uiCtrl.sound_menu_challengeSuccess();
		}
		else if(__type == RUN_TYPE_YRL_VT_COMPETITION)
		{
			__newHighscore = __app.saveYRLVirtualTourRun(__eventId, score, playByPlay);
			__success = __newHighscore;
			if(__newHighscore)
				__uiCtrl.sound_menu_challengeSuccess();
		}
		else if(__type == RUN_TYPE_MULTI_CHALLENGE_COMPETITION)
		{
			// MULTI_ROUND or MULTI_HEAT as the return screen marks the run as part of a heat. The
			// score is also saved as a practice score, but only the multi challenge save decides
			// __success.
			bool inRound = (__returnScreen == "MULTI_ROUND" || __returnScreen == "MULTI_HEAT");
			__newHighscore = __app.saveMultiChallengeRun(__spot.getId(), score, inRound, __heat);
			__success = __newHighscore;
			__app.savePracticeScore(__spot.getId(), __waveId, score, playByPlay);
			if(__newHighscore)
				__uiCtrl.sound_menu_challengeSuccess();
		}
		else if(__type == RUN_TYPE_MULTI_CHALLENGE_PRACTICE || __type == RUN_TYPE_YRL_VT_PRACTICE
				|| __type == RUN_TYPE_PRACTICE_MULTI || __type == RUN_TYPE_PRACTICE_PLAYBYPLAY)
		{
			__newHighscore = __app.savePracticeScore(__spot.getId(), __waveId, score, playByPlay);
			__success = __newHighscore;
			if(__newHighscore)
				__uiCtrl.sound_menu_challengeSuccess();
		}
		
		// Navigation and the run-over notification are queued on ISEventProcessor rather than
		// called directly.
		ISEventProcessor.QueueEvent(goBackAfterGamePlayOver);
	}

	/// <summary>
	/// Opens the screen for the finished run type, then reports the end to the app with __success.
	/// Plain practice returns to the previous screen, and an unlisted type only reports.
	/// </summary>
	protected	void	goBackAfterGamePlayOver()
	{
		if(__type == RUN_TYPE_JOURNEY_BOSS)
		{
			__uiCtrl.showScreen_LevelBoss(__levelId, true);
		}
		else if(__type == RUN_TYPE_JOURNEY_CHALLENGE || __type == RUN_TYPE_JOURNEY_FREERIDE)
		{
			__uiCtrl.showScreen_LevelInfos(__levelId, true);
		}
		else if(__type == RUN_TYPE_YRL_VT_PRACTICE || __type == RUN_TYPE_YRL_VT_COMPETITION)
		{
			__uiCtrl.showScreen_vtEvent(__eventId, true);
		}
		else if(__type == RUN_TYPE_MULTI_LIVE_COMPETITION)
		{
			__uiCtrl.showScreen_MultiLiveHeat(null, true);
		}
		else if(__type == RUN_TYPE_MULTI_LIVE_PRACTICE)
		{
			__uiCtrl.showScreen_MultiLiveRound(null);
		}
		else if(__type == RUN_TYPE_MULTI_CHALLENGE_PRACTICE)
		{
			__uiCtrl.showScreen(__returnScreen, string.Empty, string.Empty);
		}
		else if(__type == RUN_TYPE_MULTI_CHALLENGE_COMPETITION)
		{
			__uiCtrl.showScreen_MultiLiveHeat(null, true);
		}
		else if(__type == RUN_TYPE_PRACTICE)
		{
			__uiCtrl.gotoPreviousScreen();
		}
		else if(__type == RUN_TYPE_PRACTICE_MULTI)
		{
			__uiCtrl.showScreen_PracticeMulti();
		}
		else if(__type == RUN_TYPE_PRACTICE_PLAYBYPLAY)
		{
			__uiCtrl.showScreen_PracticePlayByPlay(true);
		}

		// Reads __spot, so it requires the spot set at init.
		__app.gameplayRunIsOver(__type, __waveId, __spot.getId(), __levelId, __eventId, __success);
	}
	
	/// <summary>
	/// Writes replay metadata from the spot, level, run score and rider equipment. Lengths are
	/// floored to two decimals; for example, 12.3456 becomes 12.34.
	/// </summary>
	protected void saveVideoReplayMetadata(int _score, float _ridingTime)
	{
		// Challenge videos are sorted by event name (instead of pipeline name)
		string eventName = __spot.getEventName();
		// event_name is added only when the spot's event name is non-empty.
		if(eventName != string.Empty)
		{
			__videoReplay.setMetadata("event_name", eventName);
		}
		
		__videoReplay.setMetadata("level_id", __levelId);
		__videoReplay.setMetadata("score", _score);
		__videoReplay.setMetadata("region", __app.getRegionNameOfLevelId(__levelId));
		__videoReplay.setMetadata("spot", __spot.getName());
		
		_ridingTime = Mathf.Floor(_ridingTime * 100.0f) / 100.0f;
		__videoReplay.setMetadata("length", _ridingTime);
		
		__videoReplay.setMetadata("barrel_number", __runScore.getBarrelNumber());
		
		float barrelLongest = __runScore.getBarrelLongest();
		barrelLongest = Mathf.Floor(barrelLongest * 100.0f) / 100.0f;
		__videoReplay.setMetadata("barrel_longest", barrelLongest);
		
		__videoReplay.setMetadata("barrel_topscore", __runScore.getBarrelTopScore());
		
		// Fill tricks done & highscores
		Dictionary<string, int> tricksDone = __runScore.getTricksDone();
		// Trick counts use the trick code as key and trick highscores use the code plus "_score",
		// both alongside the fixed keys.
		foreach(KeyValuePair<string, int> kvp in tricksDone)
		{
			__videoReplay.setMetadata(kvp.Key, kvp.Value);
		}
		
		// Compute highscore for each trick type
		Dictionary<string, int> tricksHighscores = __runScore.getTricksHighscores();
		foreach(KeyValuePair<string, int> kvp in tricksHighscores)
		{
			__videoReplay.setMetadata(kvp.Key + "_score", kvp.Value);
		}
		
		// Add equipment infos
		__videoReplay.setMetadata("equipment_board", __app.getRiderEquipmentToString("bodyboard") );
		__videoReplay.setMetadata("equipment_fins", __app.getRiderEquipmentToString("bodyboard_fins") );
		__videoReplay.setMetadata("equipment_top", __app.getRiderEquipmentToString("tshirt") );
		__videoReplay.setMetadata("equipment_wetsuit", __app.getRiderEquipmentToString("wetsuit") );
	}

	public void startScreenRecording()
	{
		__videoReplay.startRecording();
	}
	
	public void stopScreenRecording()
	{
		__videoReplay.stopRecording();
	}
	
	public bool isScreenRecordingReplayAvailable()
	{
		return __videoReplay.isReplayAvailable();
	}

	public void onRecordingUploaded(int _videoId)
	{
		// Send analytics event
		string levelId = __videoReplay.getMetadataToString("level_id");
		AnalyticsManager.Instance.ReplayUpload(levelId);
	}
	
	/// <summary>
	/// Plays the replay when available. Otherwise it picks a popup: if recording is disabled it
	/// offers to enable it through activateRecording, and if recording is unsupported or no
	/// recording exists it only informs.
	/// </summary>
	public void watchRecording()
	{
		if(isScreenRecordingReplayAvailable())
		{
			__videoReplay.playRecording();
			
			// Send analytics event
			string levelId = __videoReplay.getMetadataToString("level_id");
			AnalyticsManager.Instance.ReplayWatch(levelId);
		}
		else
		{
			if(!__videoReplay.isEnabled())
			{
				__uiCtrl.showPopupConfirmation("challenge_replay_error_title", "challenge_replay_error_content_disable", activateRecording);
			}
			else if(!__videoReplay.isSupported())
			{
				__uiCtrl.showPopupInformation("challenge_replay_error_title", "challenge_replay_error_content_notsupported");
			}
			else
			{
				__uiCtrl.showPopupInformation("challenge_replay_error_title", "challenge_replay_error_content_norecording");
			}
		}
	}

	public void activateRecording()
	{
		__videoReplay.enableRecording(true);
	}

	public	int	 getLevelId()
	{
		return __levelId;
	}
	
	/// <summary>
	/// Stores top bar data for the run screen to read back through the getters. reset does not
	/// clear it, so it lasts until the next call.
	/// </summary>
	public void setTopBarSituation(string _title, string _subtitle, Sprite _icon, bool _useLives = false, string _subtitle2 = "", bool _usePractice = false, bool _usePlayByPlay = false)
	{
		__topbarTitle = _title;
		__topbarSubtitle = _subtitle;
		__topbarSubtitle2 = _subtitle2;
		__topbarIcon = _icon;
		__topbarUseLives = _useLives;
		__topbarUsePractice = _usePractice;
		__topbarUsePlayByPlay = _usePlayByPlay;
	}
		
	public string getTopBarTitle()
	{
		return __topbarTitle;
	}
	
	public string getTopBarSubtitle()
	{
		return __topbarSubtitle;
	}
	
	public string getTopBarSubtitle2()
	{
		return __topbarSubtitle2;
	}
	
	public bool getTopBarUseLives()
	{
		return __topbarUseLives;
	}
	
	public bool getTopBarUsePractice()
	{
		return __topbarUsePractice;
	}

	public bool getTopBarUsePlayByPlay()
	{
		return __topbarUsePlayByPlay;
	}
		
	public Sprite getTopBarIcon()
	{
		return __topbarIcon;
	}

	public	float	getScoreScale()
	{
		return __scoreScale;
	}

	public	int		getRiderStance()
	{
		return __riderStance;
	}
}
