using Xunit;

//! J1, J2: the start to Home, and the account's sign-in paths from Home's buttons
public class StartTests
{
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
}
