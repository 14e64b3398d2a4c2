using System;
using System.Collections.Generic;
using Xunit;

public class JourneyTests
{
	ISJourney journey = new ISJourney();
	PluginFixture.AppUser app;
	ISJourneyUser user;

	public JourneyTests()
	{
		app = PluginFixture.Load(journey, new ISShop(), new ISSurfAtlas(), new ISSurfEngine(), new ISTutorial());
		user = (ISJourneyUser)journey.getUser();
	}

	[Fact]
	public void livesAreLostThenComeBackOneByDelayUpToTheMax()
	{
		int max = ISJourney.CONFIG_USER_LIVES_MAX, delay = ISJourney.CONFIG_USER_LIVES_DELAY;
		DateTime now = GameConfig.Now();
		user.removeLives(3, now);
		Assert.Equal(max - 3, journey.getNbLives());

		user.checkLives(now.AddSeconds(2 * delay + 10));
		Assert.Equal(max - 1, journey.getNbLives());
		Assert.Equal(delay - 10, user.getTimeRemainingToNewLife(now.AddSeconds(2 * delay + 10)));

		user.checkLives(now.AddSeconds(10 * delay));
		Assert.Equal(max, journey.getNbLives());
		Assert.Equal(0, journey.getTimeRemaningToAllLives());
	}

	[Fact]
	public void aLevelLeadsToTheNextOneAndABossToTheNextRegionsFirst()
	{
		ISJourneyRegion region = journey.findRegion("r01_usa_eastcoast");
		Assert.Equal(new List<int> { 0, -1, -1, -1 }, journey.getLevelStatusForRegion(region));

		journey.updateUserLevelResult(0, 2, 5500);
		journey.setUserLevel(journey.getLevel(0).getNextLevelId());
		Assert.Equal(new List<int> { 2, 0, -1, -1 }, journey.getLevelStatusForRegion(region));

		ISJourneyLevel boss = journey.getLevel(14);
		Assert.True(boss.isBoss() && boss.getChallenge().isBoss());
		Assert.Equal(-1, boss.getNextLevelId());
		Assert.Equal(100, journey.getFirstLevelIdInRegion(journey.getNextRegionCode(boss.getRegion())));
	}

	[Fact]
	public void theUsersJourneyIsExportedAndLoadedBack()
	{
		journey.setUserLevel(104);
		journey.updateUserLevelResult(100, 3, 16000);
		user.removeLives(2, GameConfig.Now());
		ISHeat heat = new ISHeat(115, "final", 0);
		heat.setScoreTo10(journey.getLevelChallenge(115).getHeatScoreFor10());
		heat.addPlayer("me", "You", "none");
		heat.addPlayer("bot", "Marisol Reyes", "rider_caribbean");
		heat.start();
		heat.addRun(0, 12500, true);
		journey.setUserCurrentHeat(heat);
		Dictionary<string, string> data = new Dictionary<string, string>();
		app.export(ref data);

		ISJourney loaded = new ISJourney();
		PluginFixture.Load(loaded).load(data);
		Assert.Equal(104, loaded.getUserLevel());
		Assert.Equal(3, loaded.getUserNbStarsAtLevel(100));
		Assert.Equal(16000, loaded.getUserScoreAtLevel(100));
		Assert.Equal(ISJourney.CONFIG_USER_LIVES_MAX - 2, loaded.getNbLives());
		Assert.Equal(5f, loaded.getUserCurrentHeat().getPlayerAt(0).getBestScore(0));
		Assert.Equal(heat.export(), loaded.getUserCurrentHeat().export());
	}

	[Fact]
	public void aRunMeetsTheChallengesGoalsOrFailsThemWhenFalling()
	{
		ISJourneyChallengeResult result = new ISJourneyChallengeResult();
		result.initFromChallenge(journey.getLevelChallenge(5));		// forward spin, 8s on the wave
		result.onEvent(YREngineRunEvent.Takingoff(0, 0, 1f, 1f));
		result.onEvent(YREngineRunEvent.TrickStart("forward_spin_bodyboard", 0.5f, 0));
		result.onEvent(YREngineRunEvent.TrickDone("forward_spin_bodyboard", 0.5f, 0));
		result.onUpdate(5f);
		Assert.Equal(4, result.getGoals()[0].getStatus());
		Assert.Equal(1, result.getGoals()[1].getStatus());
		result.onUpdate(3f);
		result.updateScore(9000);
		Assert.True(result.isSuccess());
		Assert.Equal(2, result.getNbStars(9000));

		result.initFromChallenge(journey.getLevelChallenge(1));		// a barrel, 3000 points
		result.onEvent(YREngineRunEvent.Takingoff(0, 0, 1f, 1f));
		result.onEvent(YREngineRunEvent.BarrelIn(1));
		result.onEvent(YREngineRunEvent.BarrelOut(1.5f, 1, false));
		result.updateScore(1500);
		result.onEvent(YREngineRunEvent.Fall("default"));
		Assert.True(result.isGoalSuccess(0));
		Assert.False(result.isSuccess());
		Assert.Equal(" (1500)", result.getGoalDisplayedSuffix(1));
	}
}
