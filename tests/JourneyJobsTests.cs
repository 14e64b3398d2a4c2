/*
 * Drives the player's screens through App's command lines (click, wait, key) and checks both the
 * text that show prints and the journey's state. Each test starts from App.worldMap or
 * App.levelInfos, so the welcome tutorials are already done before its own steps.
 */
using Xunit;

//! The world map, region maps, level infos and rides from the player's start, through the screens' buttons and the keyboard
public class JourneyJobsTests
{
	[Fact]
	public void aRegionTappedTwiceOpensItsMapOrItsLockedComingSoonOrNeedsUpdatePopup()
	{
		// The first tap on a region opens nothing, which is why the popup check comes before the
		// second tap.
		App app = App.worldMap().run("click region_2/Overlay", "wait 1");
		Assert.DoesNotContain("[Popup]", app.show());
		app.run("click region_2/Overlay", "wait 1");
		Assert.Contains("content: Finish the regions before this one first.", app.show());
		// Region 3 is tapped twice with no wait between, so two taps in a row are enough to count
		// as a double tap.
		app.run("click btnOk", "click region_3/Overlay", "click region_3/Overlay", "wait 1");
		Assert.Contains("ComingSoonDate: 01/01/2099", app.show());
		app.run("click btnClose", "wait 1", "click region_4/Overlay", "click region_4/Overlay", "wait 1");
		Assert.Contains("content: Update the game to play this region.", app.show());
		Assert.Contains("Application.OpenURL " + GameConfig.GetAppUrl(), app.run("click btnOk").log);

		string screen = app.run("click region_1/Overlay", "click region_1/Overlay", "wait 1").show();
		Assert.Contains("[RegionMap]", screen);
		// No level has been won yet, so the second spot is still locked.
		Assert.Contains("spot_2: LblNumber: 2 {StatusLocked}", screen);
	}

	[Fact]
	public void aSpotOpensItsLevelWhosePlayNeedsALifeAndBuysTheBoostersWithEnoughYRC()
	{
		App app = App.levelInfos();
		string screen = app.show();
		Assert.Contains("spotName: Outer Banks", screen);
		Assert.Contains("Label - Challenge Text: Score " + App.journey.getLevelChallenge(0).getGoals()[0].getThreshold() + " points", screen);
		// All lives are removed so that play leads to the no-more-lives screen rather than a run.
		App.journey.removeUserLives(App.journey.getUserNbLives());
		Assert.Contains("[NoMoreLivesScreen]", app.run("click btnPlay", "wait 1").show());

		App.journey.buyLives("lives_25");
		App.journey.buyLives("lives_10");		// 500 - 300 - 150: 50 YRC left, the tube booster's price
		// With 50 YRC left, the tube booster alone is affordable but tube plus trick is not, so
		// play asks to buy YRC.
		Assert.Contains("content: You need more YRC. Buy some?", app.run("click btnClose", "wait 1", "click Tube", "click Trick", "click btnPlay", "wait 1").show());
		// After the refusal, tube stays selected and only the trick booster is toggled off, so
		// play spends exactly the 50 YRC for the tube and the balance reaches 0.
		screen = app.run("click btnNo", "click Trick", "click Trick", "click btnPlay", "wait 1").show();		// the trick booster's third click takes it off
		Assert.Equal(0, App.journey.getUserYRCash());
		Assert.Contains("[Gameplay]", screen);
		Assert.Contains("(startLeft)", screen);
	}

	[Fact]
	public void aRunRiddenWithKeysIsWonAndUnlocksTheNextLevel()
	{
		// Each "Button - OK" dismisses a tutorial. The arrow keys steer, and Y after the 10 second
		// ride ends the run. The win takes the user from level 0 to 1 with one star.
		App app = App.levelInfos().run("click btnPlay", "wait 2", "click Button - OK", "wait 1", "key LeftArrow", "wait 1.5", "click Button - OK",
			"key UpArrow 1", "key DownArrow 1", "wait 10", "key Y", "wait 3");
		string screen = app.show();
		Assert.Contains("{success star1}", screen);
		Assert.Contains("(btnNext)", screen);
		Assert.Equal(1, App.journey.getUserLevel());
		Assert.Equal(1, App.journey.getUserNbStarsAtLevel(0));
	}
}
