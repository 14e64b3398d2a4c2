using Xunit;

//! J4-J7 from the player's start, through the screens' buttons and the keyboard
public class JourneyJobsTests
{
	//! Signed in incognito, on the world map, its tutorial message dismissed
	static App worldMap()
	{
		return new App().run("click btnSkip", "wait 2", "click btnPlay", "wait 1", "click Button - OK");
	}

	//! On the first level's infos, from the first region's map
	static App levelInfos()
	{
		return worldMap().run("click region_1/Overlay", "wait 1", "click Button - OK", "click spot_1", "wait 1", "click Button - OK");
	}

	[Fact]
	public void aRegionTappedTwiceOpensItsMapOrItsLockedPopup()
	{
		App app = worldMap().run("click region_2/Overlay", "wait 1");
		Assert.DoesNotContain("[Popup]", app.show());
		app.run("click region_2/Overlay", "wait 1");
		Assert.Contains("content: Finish the regions before this one first.", app.show());

		string screen = app.run("click btnOk", "click region_1/Overlay", "click region_1/Overlay", "wait 1").show();
		Assert.Contains("[RegionMap]", screen);
		Assert.Contains("spot_2: LblNumber: 2 {StatusLocked}", screen);
	}

	[Fact]
	public void aSpotOpensItsLevelWhosePlayBuysTheBoostersAndStartsTheRun()
	{
		App app = levelInfos();
		string screen = app.show();
		Assert.Contains("spotName: Outer Banks", screen);
		Assert.Contains("Label - Challenge Text: Score " + App.journey.getLevelChallenge(0).getGoals()[0].getThreshold() + " points", screen);
		int yrc = App.journey.getUserYRCash();

		screen = app.run("click Tube", "click btnPlay", "wait 1").show();
		Assert.Equal(yrc - 50, App.journey.getUserYRCash());
		Assert.Contains("[Gameplay]", screen);
		Assert.Contains("(startLeft)", screen);
	}

	[Fact]
	public void aRunRiddenWithKeysIsWonAndUnlocksTheNextLevel()
	{
		App app = levelInfos().run("click btnPlay", "wait 2", "click Button - OK", "wait 1", "key LeftArrow", "wait 1.5", "click Button - OK",
			"key UpArrow 1", "key DownArrow 1", "wait 10", "key Y", "wait 3");
		string screen = app.show();
		Assert.Contains("{success star1}", screen);
		Assert.Contains("(btnNext)", screen);
		Assert.Equal(1, App.journey.getUserLevel());
		Assert.Equal(1, App.journey.getUserNbStarsAtLevel(0));
	}
}
