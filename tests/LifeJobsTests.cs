using System.Linq;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Amazon.Runtime;
using Xunit;

//! J11, J12, J14, J15, J16 from the player's start: lives, YRC bought with real money, tutorials, replay, sound
[Collection("scene")]
public class LifeJobsTests
{
	//! Signed in (skip), on the world map, its welcome tutorial done.
	static App worldMap()
	{
		return new App().run("click btnSkip", "wait 2", "click btnPlay", "wait 1", "click TOP RIGHT/Button - OK");
	}

	[Fact]
	public void aLivesPackBoughtWithYRCAddsLivesThatComeBackOverTime()
	{
		App app = worldMap().run("click WorldMapInterface/Lives", "click BuyLives/Pack2", "wait 1");
		Assert.Equal(5 + 10, App.journey.getUserNbLives());
		Assert.Equal(500 - 150, App.journey.getUserYRCash());

		int delay = ISJourney.CONFIG_USER_LIVES_DELAY;
		ISJourney.CONFIG_USER_LIVES_DELAY = 3;
		try
		{
			App.journey.removeUserLives(12);
			Assert.Contains("Label - Lives Count: 3", app.run("wait 1.2").show());
			Assert.Contains("Label - Lives Timer: 0:02", app.show());
			app.run("wait 3");
			Assert.Equal(4, App.journey.getUserNbLives());
			app.run("wait 3");
			Assert.Contains("Label - Lives Count: 5", app.show());
		}
		finally { ISJourney.CONFIG_USER_LIVES_DELAY = delay; }
	}

	[Fact]
	public void yrcBoughtWithRealMoneyOnlyWhenTheStoreAnswersPaid()
	{
		App app = worldMap().run("click btnBuyYRC", "click BuyYRC/Pack2", "wait 1");
		Assert.Equal(500, App.journey.getUserYRCash());

		BillingStandIn.AnswersPaid = true;
		try { app.run("click BuyYRC/Pack2", "wait 1"); }
		finally { BillingStandIn.AnswersPaid = false; }
		Assert.Equal(500 + 300, App.journey.getUserYRCash());
		Assert.Equal(5 + 1, App.journey.getUserNbLives());
		Assert.Contains("content: popup_getmoreyrc_confirmation_content", app.show());
		Assert.Contains(SwrveComponent.Instance.SDK.Events, e => e.StartsWith("iap_google_play yrc_pack_2"));

		var db = new AmazonDynamoDBClient(new BasicAWSCredentials("local", "local"), new AmazonDynamoDBConfig { ServiceURL = GameConfig.GetAWSEndPoint(), AuthenticationRegion = "us-east-1" });
		var saved = new DynamoDBContextBuilder().WithDynamoDBClient(() => db).Build().QueryAsync<YRBankTransaction>(App.journey.getUserId()).GetRemainingAsync().GetAwaiter().GetResult();
		Assert.Equal(300, saved.Single().reward);
	}
}
