using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Facebook.Unity;
using Xunit;

//! The start to Home, the account's paths from Home's buttons, rewards and deep links, the user's save
public class StartTests
{
	//! The community's tables as the game reads them.
	static ISCommunity community() { return new ISCommunity(new App.AWS(), false); }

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
		App app = signedIn();
		Assert.Contains("(btnExit)", app.show());
		string yrId = App.journey.getUserId();
		string fbYrId = null;
		community().getUserYRIdFromFBId(FB.TEST_USER_ID, id => fbYrId = id);
		Assert.Equal(yrId, fbYrId);
		YRGamePlayer first = gamePlayer(yrId);
		Thread.Sleep(1000);
		app.run("wait 0.1");		// the session synced

		Assert.Contains("(btnExit)", new App().show());		// the Facebook login and the identity kept: signed in with no button
		Assert.Equal(yrId, App.journey.getUserId());
		Assert.Equal(first.awsid, gamePlayer(yrId).awsid);
		Assert.Equal(first.session_count + 1, gamePlayer(yrId).session_count);
	}

	[Fact]
	public void exitSignsOutAndResetsTheUser()
	{
		App app = signedIn().run("click btnExit", "click btnYes");
		Assert.False(App.journey.isUserSignedIn());
		Assert.Equal(0, App.journey.getUserYRCash());
		Assert.Contains("(btnSignin)", app.show());
		Assert.Contains("(btnSignin)", new App().show());
	}

	[Fact]
	public void warningLinksTheIncognitoUserToFacebook()
	{
		App app = new App().run("click btnSkip", "wait 1", "click btnWarning", "click btnYes", "wait 1");
		Assert.False(App.journey.isUserIncognito());
		Assert.True(App.journey.isUserSignedIn());
		Assert.Contains("(btnExit)", app.show());
	}

	//! Each change exports the plug-ins' data to the dataset, synced once the change is a second old. The device's storage and the
	//! server are the data folder's: a start from another folder finds a new user, the next start from the first folder finds all back
	//! with no button pressed (the skipped user's identity kept on the device).
	//! The first device's language may write dates otherwise than the next one reads them (Korean on the first).
	[Theory]
	[InlineData("")]
	[InlineData("ko-KR")]
	public void theUsersChangesAreSyncedToTheDatasetThatTheNextStartLoads(string _firstDeviceCulture)
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(_firstDeviceCulture);
		App app = new App().run("click btnSkip", "wait 1");
		YRJourneyApp journey = App.journey;
		Singleton<YRUIController>.Instance.activateRecording();
		journey.addYRCToUser(50, "test");
		journey.saveChallengeResult(100, 3, 16000);
		journey.removeUserLives(2);
		journey.startJourneyBossHeat(115);
		journey.addScoreJourneyBossHeat(12500);
		int yrc = journey.getUserYRCash(), level = journey.getUserLevel(), lives = journey.getUserNbLives();
		string heat = journey.getCurrentJourneyBossHeat().export();
		Thread.Sleep(1000);
		app.run("wait 0.1");
		string folder = Environment.GetEnvironmentVariable("YR_DATA_DIR");

		Environment.SetEnvironmentVariable("YR_DATA_DIR", Path.Combine(folder, "other"));
		App other = signedIn();
		Assert.Equal(0, App.journey.getUserNbStarsAtLevel(100));
		Singleton<YRUIController>.Instance.watchRecording();
		Assert.Contains("content: Replay recording is off. Turn it on?", other.show());
		Environment.SetEnvironmentVariable("YR_DATA_DIR", folder);

		CultureInfo.CurrentCulture = culture;
		app = new App();
		journey = App.journey;
		Assert.Equal(yrc, journey.getUserYRCash());
		Assert.Equal(level, journey.getUserLevel());
		Assert.Equal(3, journey.getUserNbStarsAtLevel(100));
		Assert.Equal(16000, journey.getUserScoreAtLevel(100));
		Assert.Equal(lives, journey.getUserNbLives());
		Assert.Equal(heat, journey.getCurrentJourneyBossHeat().export());
		Singleton<YRUIController>.Instance.watchRecording();
		Assert.Contains("content: No recording of this run.", app.show());
	}

	//! A new user gets the legacy XML user put on the device (User.cs: the data folder's device/files/user.xml) before the start,
	//! with its spots' results and its current heat, whether it holds transactions or none, whatever the device's language (French:
	//! day first)
	[Theory]
	[InlineData("<Transactions><UserTransaction Date='2015-05-13T10:00:00' Amount='750' Type='1' ProductId='init' /></Transactions>", "fr-FR")]
	[InlineData("<Transactions />", "")]
	public void aLegacyXMLUserIsImportedForANewUserWithItsResultsAndHeat(string _transactions, string _deviceCulture)
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(_deviceCulture);
		ISHeat heat = new ISHeat(115, "final", 0);
		heat.addPlayer("me", "You", "none");
		heat.start();
		string files = Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("YR_DATA_DIR"), "device", "files")).FullName;
		File.WriteAllText(Path.Combine(files, "user.xml"), "<User id='1' version='1' last_modified='06/01/2015 10:00:00' date_first_session='05/13/2015 10:00:00'"
			+ " date_last_session='06/01/2015 10:00:00' nb_sessions='12' lifetime='3600' nb_lives='4' time_since_last_life='06/01/2015 09:00:00'"
			+ " nb_yrcash='750' nb_yrc_orders='1'><UserCustomization /><QuiverItems><ArrayOfString /></QuiverItems>"
			+ "<UserProgressionData><LastSpotUnlocked>1</LastSpotUnlocked><SpotResults><SpotResult spot_unique_id='0' score='15000' nb_stars='3' /></SpotResults>"
			+ "<TutorialsDone /></UserProgressionData>"
			+ _transactions + "<Heat><ISHeat>" + heat.export() + "</ISHeat></Heat></User>");

		try { new App().run("click btnSkip", "wait 1"); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.Equal(3, App.journey.getUserNbStarsAtLevel(0));
		Assert.Equal(15000, App.journey.getUserScoreAtLevel(0));
		Assert.Equal(heat.export(), App.journey.getCurrentJourneyBossHeat().export());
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
		app.run("button reward?param_1=yrc&param_2=100");
		Assert.Equal(yrc + 100, App.journey.getUserYRCash());
		Assert.Contains("content: You get 100 YRC.", app.show());

		app.run("push opened reward lives 2", "click btnOk", "click btnPlay", "wait 1");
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

		app = new App();
		Assert.Equal(yrc + 100, App.journey.getUserYRCash());
		Assert.Contains("content: welcome back", app.show());
		Assert.Empty(gamePlayer(App.journey.getUserId()).admin_msg);
	}
}
