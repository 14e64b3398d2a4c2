/*
 * Plays the boss heat, the quiver shop and the tricks list from the world map's interface by
 * clicks and keys, and checks the printed screen and the journey's YRC, lives, levels and owned
 * items. Boss heats start from App.worldMap(5) so that the boss spot is reachable.
 */
using Xunit;

//! The boss heat, the quiver shop and the tricks list from the world map's interface, as the player clicks them
public class ShopJobsTests
{
	/// <summary>
	/// Checks that the texts appear in the given order. Each earlier text's index must lie between
	/// 0 and the next one's, so a missing text (index -1) fails either bound. For example, "A" at 3
	/// and "B" at 10 passes with InRange(3, 0, 10).
	/// </summary>
	static void inOrder(string _screen, params string[] _texts)
	{
		for (int i = 1; i < _texts.Length; i++)
			Assert.InRange(_screen.IndexOf(_texts[i - 1]), 0, _screen.IndexOf(_texts[i]));
	}

	[Fact]
	public void aBossHeatRiddenToItsEndAgainstTheSkippedBotIsLostForALife()
	{
		// Winning level 5 first makes the boss spot, spot_4, reachable. The region is tapped twice
		// to open it, and its tutorial is dismissed.
		App app = App.worldMap(5).run("click Overlay", "wait 1", "click Overlay", "wait 1", "click Button - OK", "click spot_4", "wait 1");
		int yrc = App.journey.getUserYRCash(), lives = App.journey.getUserNbLives();
		// Each of the three waves is a short ride, then the skip-bot screen is closed once without
		// paying and then paid through SkipBotWaveButton.
		for (int i = 0; i < 3; i++)
		{
			app.run("click btnScoreNext", "click btnPlayRun", "wait 1", "key LeftArrow", "wait 2", "key Y", "wait 4", "click btnNextWave");
			Assert.Contains("[SkipBotWaveScreen]", app.show());
			Assert.DoesNotContain("[SkipBotWaveScreen]", app.run("click SkipBotWaveScreen/btnClose").show());		// closed without paying
			app.run("click btnNextWave", "click SkipBotWaveButton");
		}
		string screen = app.show();
		Assert.Contains("scoreHeaderRunNumber1: 3/3", screen);
		Assert.Contains("scoreHeaderRunNumber2: 3/3", screen);
		Assert.Contains("failure}", screen);
		// Only the three paid skips cost YRC; the closed screens cost nothing.
		Assert.Equal(yrc - 3 * GameConfig.GetPriceBossSkipWave(), App.journey.getUserYRCash());

		// Declining at the finish ends the heat: it is cleared, a life is taken, and the user
		// stays at level 14 on the region map.
		app.run("click btnScoreFinish", "click btnNo", "wait 1");
		Assert.Null(App.journey.getCurrentJourneyBossHeat());
		Assert.Equal(lives - 1, App.journey.getUserNbLives());
		Assert.Equal(14, App.journey.getUserLevel());
		Assert.Contains("[RegionMap]", app.show());
	}

	[Fact]
	public void aBossHeatWonWithLongerRidesGivesThreeStarsAndTheNextRegion()
	{
		App app = App.worldMap(5).run("click Overlay", "wait 1", "click Overlay", "wait 1", "click Button - OK", "click spot_4", "wait 1");
		for (int i = 0; i < 3; i++)
			app.run("click btnScoreNext", "click btnPlayRun", "wait 1", "key LeftArrow", "key UpArrow 2", "key E", "key R", "wait 3", "key DownArrow 2", "key S 2", "wait 8", "key Y", "wait 4", "click btnNextWave", "click SkipBotWaveButton", "wait 1");
		Assert.Contains("success}", app.show());
		app.run("click btnScoreFinish", "wait 1");
		// Winning the boss moves the user level to 100 with three stars at level 14.
		Assert.Equal(100, App.journey.getUserLevel());
		Assert.Equal(3, App.journey.getUserNbStarsAtLevel(14));
		Assert.Contains("[WorldMap]", app.show());
	}

	[Fact]
	public void aQuiverItemBoughtWithYRCIsEquippedATeeTakenOffAndOneTooDearLeadsToBuyYRC()
	{
		App app = App.worldMap().run("click btnShop", "wait 1", "click Button - OK");
		inOrder(app.show(), "name: Pride Pro", "name: Bat", "name: Crescent");
		int yrc = App.journey.getUserYRCash();

		// Buying the Bat costs 300 YRC and equips it at once.
		app.run("click Bat", "click btnBuy", "wait 1");
		Assert.True(App.journey.isShopItemUsed("bodyboard_nomad_bodyboard_bat_tail"));
		Assert.Equal(yrc - 300, App.journey.getUserYRCash());
		string screen = app.show();
		Assert.Contains("{txtEquipped}", screen);
		Assert.Contains("name: Bat | txtOwned: Equipped", screen);

		// The tee is equipped and then taken off, leaving it owned but unused.
		screen = app.run("click btnAvatarTShirt", "click Tee", "click btnEquip", "click btnTakeoff").show();
		Assert.False(App.journey.isShopItemUsed("wetsuit_zalnonor_yr_tshirt_tshirt"));
		Assert.Contains("name: Tee | txtOwned: Owned", screen);

		// The Pride Pro costs more than the YRC left, so confirming leads to the BuyYRC screen and
		// the item is not owned.
		app.run("click btnAvatarBoard", "click Pride Pro", "click btnBuy", "wait 1", "click btnYes", "wait 1");
		Assert.False(App.journey.isUserOwnsItem("shopitem", "bodyboard_pride_bodyboard_crescent_tail"));
		Assert.Contains("[BuyYRC]", app.show());
	}

	[Fact]
	public void theTricksAreListedByUnlockLevelALockedOneNamingItsRegion()
	{
		// Winning level 1 first sets the unlock state the listed order and the locks below are
		// checked against.
		App app = App.worldMap(1).run("click btnTricks", "wait 1", "click Button - OK");
		string screen = app.show();
		inOrder(screen, "name: Forward Spin", "name: El Rollo", "name: Reverse Spin", "name: Invert Air", "name: Backflip");

		screen = app.run("click Invert Air").show();
		// A locked trick names its region and shows no swipe control.
		Assert.Contains("lockedRegion: Caribbean", screen);
		Assert.DoesNotContain("controlSwipe:", screen);

		screen = app.run("click El Rollo").show();
		Assert.Contains("controlSwipe: N", screen);
		Assert.DoesNotContain("lockedRegion:", screen);
	}
}
