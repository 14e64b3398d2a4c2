using System.Threading;
using Xunit;

//! The permission plug-in as the app joins it: regions' access, the shop's purchases with YRC, the YRC ledger
public class PermissionTests
{
	const string BOARD = "bodyboard_nomad_bodyboard_bat_tail", TEE = "wetsuit_pride_tshirt_tshirt";

	static int buy(YRJourneyApp _app, string _itemId)
	{
		int result = 1;
		_app.buyShopItem(_itemId, r => result = r);
		return result;
	}

	[Fact]
	public void aRegionOpensAtItsLevelAndAtItsDate()
	{
		new App().run("click btnSkip", "wait 1");
		YRJourneyApp app = App.journey;
		Assert.Equal(0, app.userCanAccessRegion("r01_usa_eastcoast"));
		Assert.Equal(-2, app.userCanAccessRegion("r02_caribbean"));
		app.giveRewardToUser("level", "100");
		Assert.Equal(0, app.userCanAccessRegion("r02_caribbean"));
		app.giveRewardToUser("level", "300");
		Assert.Equal(-3, app.userCanAccessRegion("r03_usa_norcal"));
	}

	[Fact]
	public void anItemIsBoughtOnceWithEnoughYRC()
	{
		new App().run("click btnSkip", "wait 1");
		YRJourneyApp app = App.journey;
		Assert.Equal(-2, buy(app, "bodyboard_pride_bodyboard_crescent_tail"));
		Assert.Equal(0, buy(app, BOARD));
		Assert.Equal(-1, buy(app, BOARD));
		Assert.Equal(ISPermission.CONFIG_USER_YRC_DEFAULT - 300, app.getUserYRCash());
		Assert.True(app.isUserOwnsItem("shopitem", BOARD));
	}

	//! Two devices of one account buy meanwhile: the second to sync merges the ledgers (syncs wait for a change to be a second old).
	[Fact]
	public void theYRCBalanceIsRebuiltFromTheMergedLedger()
	{
		App device = new App().run("click btnSignin", "wait 1");
		YRJourneyApp other = App.journey;
		Thread.Sleep(1000);
		device.run("wait 0.1");

		device = new App().run("click btnSignin", "wait 1");
		int yrc = App.journey.getUserYRCash();
		buy(other, TEE);
		buy(App.journey, BOARD);
		Thread.Sleep(1000);
		other.tryToSyncChanges();
		device.run("wait 0.1");
		Assert.Equal(yrc - 120 - 300, App.journey.getUserYRCash());
	}
}
