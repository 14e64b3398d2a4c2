using System.Collections.Generic;
using System.Threading;
using Facebook.Unity;
using Xunit;

//! J1, J2, J13, J17: the start to Home, the account's paths from Home's buttons, rewards and deep links, the user's save
public class StartTests
{
	//! The community's tables as the game reads them (dynalite at GameConfig.GetAWSEndPoint()).
	static ISCommunity community()
	{
		ISAWS aws = new ISAWS();
		aws.init("test_pool", GameConfig.GetAWSEndPoint());
		return new ISCommunity(aws, false);
	}

	static YRGamePlayer gamePlayer(string _yrId)
	{
		YRGamePlayer player = null;
		community().loadGamePlayer(_yrId, 1, p => player = p);
		return player;
	}

	static App signedIn() { return new App().run("click btnSignin", "wait 1"); }

	// ---- start and account

	[Fact]
	public void theStartShowsHomeWithSignInAndSkip()
	{
		string screen = new App().show();
		Assert.Contains("[Home]", screen);
		Assert.Contains("(btnSignin)", screen);
		Assert.Contains("(btnSkip)", screen);
		Assert.DoesNotContain("(btnPlay)", screen);
	}

	[Fact]
	public void skipSignsInAnIncognitoUserAndShowsPlay()
	{
		App app = new App().run("click btnSkip", "wait 2");
		Assert.True(App.journey.isUserSignedIn());
		Assert.True(App.journey.isUserIncognito());
		Assert.NotEqual("", App.journey.getUserId());
		string screen = app.show();
		Assert.Contains("(btnPlay)", screen);
		Assert.Contains("(btnWarning)", screen);
	}

	[Fact]
	public void signInWritesTheRowsThatASecondStartReadsBack()
	{
		Assert.Contains("(btnExit)", signedIn().show());
		string yrId = App.journey.getUserId();
		string fbYrId = null;
		community().getUserYRIdFromFBId(FB.TEST_USER_ID, id => fbYrId = id);
		Assert.Equal(yrId, fbYrId);
		string awsId = gamePlayer(yrId).awsid;

		signedIn();
		Assert.Equal(yrId, App.journey.getUserId());
		Assert.Equal(awsId, gamePlayer(yrId).awsid);
	}

	[Fact]
	public void exitSignsOutAndResetsTheUser()
	{
		App app = signedIn().run("click btnExit", "click btnYes");
		Assert.False(App.journey.isUserSignedIn());
		Assert.Equal(0, App.journey.getUserYRCash());
		Assert.Contains("(btnSignin)", app.show());
	}

	[Fact]
	public void warningLinksTheIncognitoUserToFacebook()
	{
		App app = new App().run("click btnSkip", "wait 1", "click btnWarning", "click btnYes", "wait 1");
		Assert.False(App.journey.isUserIncognito());
		Assert.True(App.journey.isUserSignedIn());
		Assert.Contains("(btnExit)", app.show());
	}

	//! J17: each change exports the plug-ins' data to the dataset, synced once the change is a second old
	[Fact]
	public void theUsersChangesAreSyncedToTheDatasetThatTheNextStartLoads()
	{
		App app = signedIn();
		YRJourneyApp journey = App.journey;
		journey.addYRCToUser(50, "test");
		journey.saveChallengeResult(100, 3, 16000);
		journey.removeUserLives(2);
		journey.startJourneyBossHeat(115);
		journey.addScoreJourneyBossHeat(12500);
		int yrc = journey.getUserYRCash(), level = journey.getUserLevel(), lives = journey.getUserNbLives();
		string heat = journey.getCurrentJourneyBossHeat().export();
		Thread.Sleep(1000);
		app.run("wait 0.1");

		signedIn();
		journey = App.journey;
		Assert.Equal(yrc, journey.getUserYRCash());
		Assert.Equal(level, journey.getUserLevel());
		Assert.Equal(3, journey.getUserNbStarsAtLevel(100));
		Assert.Equal(16000, journey.getUserScoreAtLevel(100));
		Assert.Equal(lives, journey.getUserNbLives());
		Assert.Equal(heat, journey.getCurrentJourneyBossHeat().export());
	}

	// ---- social media, rewards and deep links

	[Fact]
	public void socialButtonsOpenTheirPagesAndQuestionShowsItsInformation()
	{
		App app = new App().run("click btnSocialYoutube", "click btnQuestion");
		Assert.Contains("Application.OpenURL " + GameConfig.GetSocialMediaLink("youtube"), app.log);
		Assert.Contains("content: Sign in with Facebook to keep your progress on all your devices.", app.show());
	}

	[Fact]
	public void rewardDeepLinksFromACustomButtonAndAPushGiveTheirReward()
	{
		App app = new App().run("click btnSkip", "wait 1");
		int yrc = App.journey.getUserYRCash(), lives = App.journey.getUserNbLives();
		SwrveComponent.Instance.SDK.DeliverCustomButtonAction("reward?param_1=yrc&param_2=100");
		Assert.Equal(yrc + 100, App.journey.getUserYRCash());
		Assert.Contains("content: You get 100 YRC.", app.show());

		SwrveComponent.Instance.SDK.DeliverPush(new Dictionary<string, object> { { "action", "reward" }, { "param_1", "lives" }, { "param_2", "2" } }, true);
		app.run("click btnOk", "click btnPlay", "wait 1");
		Assert.Equal(lives + 2, App.journey.getUserNbLives());
	}

	[Fact]
	public void gotoScreenDeepLinksOpenTheirScreens()
	{
		App app = new App().run("click btnSkip", "wait 1", "click btnPlay", "wait 1");
		App.journey.executeDeepLinkActionFromString("goto_screen?param_1=SHOP");
		Assert.Contains("[Shop]", app.run("wait 1").show());
		App.journey.executeDeepLinkActionFromString("goto_screen?param_1=TRICKS");
		Assert.Contains("[Tricks]", app.run("wait 1").show());
	}

	[Fact]
	public void anAdminMessageOnTheGamePlayerGivesItsRewardAtLogin()
	{
		App app = signedIn();
		int yrc = App.journey.getUserYRCash();
		YRGamePlayer player = gamePlayer(App.journey.getUserId());
		player.admin_msg = new List<Dictionary<string, string>> { new Dictionary<string, string> { { "reward_type", "yrc" }, { "reward_p1", "100" }, { "comment", "welcome back" } } };
		community().saveGamePlayer(player);

		app.run("click btnExit", "click btnYes", "click btnSignin", "wait 1");
		Assert.Equal(yrc + 100, App.journey.getUserYRCash());
		Assert.Contains("content: welcome back", app.show());
		Assert.Empty(gamePlayer(App.journey.getUserId()).admin_msg);
	}
}
