/*
 * Calls the journey plug-in directly, without the screens, for a player who skipped sign-in. It
 * checks level statuses and unlocking after saved results, and a challenge result fed with run
 * events and elapsed time.
 */
using System.Collections.Generic;
using Xunit;

//! The journey plug-in as the app joins it: levels and regions, challenge goals
public class JourneyTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets a fresh app from its own
	/// constructor run.
	/// </summary>
	YRJourneyApp app;

	public JourneyTests()
	{
		new App().run("click btnSkip", "wait 1");
		app = App.journey;
	}

	[Fact]
	public void aWonLevelLeadsToTheNextOneAndABossToTheNextRegionsFirst()
	{
		ISJourneyRegion region = app.findRegion("r01_usa_eastcoast");
		// The first level is open (0) and the rest locked (-1). After a 2 star result the first
		// level reads 2 and the second opens, as the next assert shows.
		Assert.Equal(new List<int> { 0, -1, -1, -1 }, app.getLevelStatusForRegion(region));

		app.saveChallengeResult(0, 2, 5500);
		Assert.Equal(new List<int> { 2, 0, -1, -1 }, app.getLevelStatusForRegion(region));
		Assert.True(app.userCanAccessLevel(1));

		Assert.True(app.getLevel(14).isBoss() && app.getLevelChallenge(14).isBoss());
		// Level 14 is the region's boss: winning it moves the user level to 100 and opens the next
		// region.
		app.saveChallengeResult(14, 3, 1);
		Assert.Equal(100, app.getUserLevel());
		Assert.Equal(0, app.userCanAccessRegion("r02_caribbean"));
	}

	[Fact]
	public void aRunMeetsTheChallengesGoalsOrFailsThemWhenFalling()
	{
		ISJourneyChallengeResult result = new ISJourneyChallengeResult();
		result.initFromChallenge(app.getLevelChallenge(5));		// forward spin, 8s on the wave
		result.onEvent(YREngineRunEvent.Takingoff(0, 0, 1f, 1f));
		result.onEvent(YREngineRunEvent.TrickStart("forward_spin_bodyboard", 0.5f, 0));
		result.onEvent(YREngineRunEvent.TrickDone("forward_spin_bodyboard", 0.5f, 0));
		// onUpdate adds elapsed seconds, 5 here and 3 more below, making up the 8 seconds on the
		// wave of challenge 5.
		result.onUpdate(5f);
		Assert.Equal(4, result.getGoals()[0].getStatus());
		Assert.Equal(1, result.getGoals()[1].getStatus());
		result.onUpdate(3f);
		result.updateScore(3000);
		Assert.True(result.isSuccess());
		Assert.Equal(2, result.getNbStars(3000));

		// The same result object is initialised again from another challenge, so earlier goals
		// must not carry over.
		result.initFromChallenge(app.getLevelChallenge(1));		// a barrel, 1000 points
		result.onEvent(YREngineRunEvent.Takingoff(0, 0, 1f, 1f));
		result.onEvent(YREngineRunEvent.BarrelIn(1));
		result.onEvent(YREngineRunEvent.BarrelOut(1.5f, 1, false));
		result.updateScore(800);
		// The fall comes after the barrel goal is met: that goal stays a success while the run
		// fails, and the score goal's suffix shows the 800 reached against its 1000.
		result.onEvent(YREngineRunEvent.Fall("default"));
		Assert.True(result.isGoalSuccess(0));
		Assert.False(result.isSuccess());
		Assert.Equal(" (800)", result.getGoalDisplayedSuffix(1));
	}
}
