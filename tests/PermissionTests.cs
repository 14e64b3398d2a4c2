using System.Collections.Generic;
using Xunit;

public class PermissionTests
{
	ISPermission permission = new ISPermission();
	PluginFixture.AppUser app;

	public PermissionTests()
	{
		new App();
		app = PluginFixture.Load(permission, new ISShop());
	}

	[Fact]
	public void aRegionOpensAtItsLevelAndAtItsDate()
	{
		Assert.Equal(0, permission.userCanAccessItemStatus("locationregion", "r01_usa_eastcoast"));
		Assert.Equal(-2, permission.userCanAccessItemStatus("locationregion", "r02_caribbean"));
		permission.setUserLevel(100);
		Assert.Equal(0, permission.userCanAccessItemStatus("locationregion", "r02_caribbean"));
		Assert.Equal(-3, permission.userCanAccessItemStatus("locationregion", "r03_usa_norcal"));
	}

	[Fact]
	public void anItemIsBoughtOnceWithEnoughYRC()
	{
		int yrc = ISPermission.CONFIG_USER_YRC_DEFAULT;
		Assert.Equal(-2, permission.buyItem("shopitem", "bodyboard_pride_bodyboard_crescent_tail"));
		Assert.Equal(0, permission.buyItem("shopitem", "bodyboard_nomad_bodyboard_bat_tail"));
		Assert.Equal(-3, permission.buyItem("shopitem", "bodyboard_nomad_bodyboard_bat_tail"));
		Assert.Equal(yrc - 300, permission.getUserYRC());
		Assert.True(permission.isUserOwnsItem("shopitem", "bodyboard_nomad_bodyboard_bat_tail"));
	}

	[Fact]
	public void theYRCBalanceIsRebuiltFromTheMergedLedger()
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		app.export(ref data);
		ISPermission other = new ISPermission();		// the same account on another device buys a tee
		PluginFixture.Load(other).load(data);
		other.buyItem("shopitem", "wetsuit_pride_tshirt_tshirt");
		Dictionary<string, string> remote = new Dictionary<string, string>();
		other.getUser().export(ref remote);

		permission.buyItem("shopitem", "bodyboard_nomad_bodyboard_bat_tail");
		app.mergeConflict("pm_trans", remote["pm_trans"]);
		Assert.Equal(ISPermission.CONFIG_USER_YRC_DEFAULT - 300 - 120, permission.getUserYRC());
	}
}
