/*
 * Journey plug-in front: reads regions and levels from its model, and the user's level, stars,
 * scores, lives and current heat from its user, each through a cast of the base's model and user
 * objects. Life timing uses GameConfig.Now() and the two CONFIG_USER_LIVES constants.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ISJourney : ISPluginInterface
{
	public const string PLUGIN_NAME = "journey";
	public const string PLUGIN_SHORT_NAME = "jy";

	public static int CONFIG_USER_LIVES_MAX = 5;
	public static int CONFIG_USER_LIVES_DELAY = 1200;	//! seconds to get one life back

	public ISJourney()
	{
		Debug.Log("[ISJourney] creation");
	}

	protected ISJourneyModel getModel()
	{
		// 'as' gives null when the base's model is of another type.
		return __model as ISJourneyModel;
	}

	protected ISJourneyUser getUser()
	{
		return __user as ISJourneyUser;
	}

	public override string getName() { return PLUGIN_NAME; }
	public override string getShortName() { return PLUGIN_SHORT_NAME; }
	protected override void createModel() { __model = new ISJourneyModel(); }
	/// <summary>
	/// These overrides supply the objects that getModel and getUser cast.
	/// </summary>
	protected override void createUser() { __user = new ISJourneyUser(this); }

	//--------------------------------------------------------------------------
	// REGIONS AND LEVELS
	//--------------------------------------------------------------------------

	public Dictionary<string, ISJourneyRegion> getRegions()
	{
		return getModel().getRegions();
	}

	public ISJourneyRegion findRegion(string _code)
	{
		return getModel().findRegion(_code);
	}

	public ISJourneyLevel getLevel(int _levelId)
	{
		return getModel().getLevel(_levelId);
	}

	public ISJourneyChallenge getLevelChallenge(int _levelId)
	{
		ISJourneyLevel level = getLevel(_levelId);
		// A null level yields a null challenge.
		return level != null ? level.getChallenge() : null;
	}

	public string getNextRegionCode(string _code)
	{
		return getModel().getNextRegionCode(_code);
	}

	public int getFirstLevelIdInRegion(string _code)
	{
		return findRegion(_code).getLevelIdAt(0);
	}

	public string getRegionCodeOfLevelId(int _levelId)
	{
		ISJourneyLevel level = getLevel(_levelId);
		return level != null ? level.getRegion() : string.Empty;
	}

	public string getRegionNameOfLevelId(int _levelId)
	{
		// A null level gives an empty code; when no region is found for it the name is empty.
		ISJourneyRegion region = findRegion(getRegionCodeOfLevelId(_levelId));
		return region != null ? region.getName() : string.Empty;
	}

	public string getRegionCodeOfLevelWithSpot(int _spotId)
	{
		return getModel().getRegionCodeOfLevelWithSpot(_spotId);
	}

	//! Region of the user's level: the last region whose first level is reached
	public string getLastRegionUnlocked()
	{
		string code = string.Empty;
		foreach (KeyValuePair<string, ISJourneyRegion> pair in getRegions())
		{
			// Keeps overwriting, so the result is the last region met in the dictionary's
			// enumeration order whose first level id is at or under the user's level; empty when
			// none is.
			if (pair.Value.getLevelIdAt(0) <= getUserLevel()) code = pair.Key;
		}
		return code;
	}

	//! For each level of the region: -1 when locked, else the user's stars
	public List<int> getLevelStatusForRegion(ISJourneyRegion _region)
	{
		List<int> status = new List<int>();
		List<ISJourneyLevel> levels = _region.getLevels();
		for (int i = 0; i < levels.Count; i++)
		{
			int id = levels[i].getId();
			// A level counts as unlocked once its id is at or under the user's level, e.g. user
			// level 12 gives stars for ids up to 12 and -1 from 13 on.
			status.Add(getUserLevel() >= id ? getUserNbStarsAtLevel(id) : -1);
		}
		return status;
	}

	//--------------------------------------------------------------------------
	// USER PROGRESSION
	//--------------------------------------------------------------------------

	public int getUserLevel()
	{
		return getUser().getLevel();
	}

	public void setUserLevel(int _levelId)
	{
		getUser().setLevel(_levelId);
	}

	public int getUserNbStarsAtLevel(int _levelId)
	{
		return getUser().getNbStarsAtLevel(_levelId);
	}

	public int getUserScoreAtLevel(int _levelId)
	{
		return getUser().getScoreAtLevel(_levelId);
	}

	public void updateUserLevelResult(int _levelId, int _nbStars, int _score)
	{
		getUser().setLevelResult(_levelId, _nbStars, _score);
	}

	//--------------------------------------------------------------------------
	// LIVES
	//--------------------------------------------------------------------------

	public int getNbLives()
	{
		return getUser().getNbLives();
	}

	public void addLives(int _nb)
	{
		getUser().addLives(_nb);
	}

	public void removeLives(int _nb)
	{
		getUser().removeLives(_nb, GameConfig.Now());
	}

	public void checkToGiveNewLivesToUser()
	{
		getUser().checkLives(GameConfig.Now());
	}

	public int getTimeRemainingToNewLife()
	{
		return getUser().getTimeRemainingToNewLife(GameConfig.Now());
	}

	public int getTimeRemaningToAllLives()
	{
		int missing = CONFIG_USER_LIVES_MAX - getNbLives();
		if (missing <= 0) return 0;
		// The next life plus a full delay for each other missing one, e.g. 2 lives of 5 with 300 s
		// to the next: 300 + 2 × 1200 = 2700.
		return getTimeRemainingToNewLife() + (missing - 1) * CONFIG_USER_LIVES_DELAY;
	}

	//--------------------------------------------------------------------------
	// BOSS HEAT
	//--------------------------------------------------------------------------

	public ISHeat getUserCurrentHeat()
	{
		return getUser().getHeat();
	}

	public void setUserCurrentHeat(ISHeat _heat)
	{
		getUser().setHeat(_heat);
	}

	public void userCurrentHeatHasChanged()
	{
		// Sets the same heat again so the user's setter runs after the heat was changed in place.
		getUser().setHeat(getUser().getHeat());
	}
}
