using System.Globalization;
using UnityEngine;
using Xunit;

// The engine, the player's scene and the stand-in's loop are static: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//! A wave ridden on the gameplay screen: the third level, a forward spin to do
public class EngineTests
{
	//! Its play pressed, then a take-off to the left and a second's ride.
	static App takenOff()
	{
		return App.worldMap(1).run("click region_1/Overlay", "wait 1", "click region_1/Overlay", "wait 1", "click Button - OK", "click spot_3", "wait 1", "click Button - OK",
			"click btnPlay", "wait 1", "key LeftArrow", "wait 1");
	}

	[Fact]
	public void aSwipeOnTheTricksAreaIsATrick()
	{
		string screen = takenOff().run("swipe E", "wait 2").show();
		Assert.Contains("actionAlert: Label - Title: Forward Spin", screen);
		Assert.Contains("Do 1 Forward Spin {SUCCESS", screen);
		Assert.StartsWith("maneuver_done", YRVoiceOverManager.Instance.GetComponent<AudioSource>().clip.name);
	}

	//! On a device whose language writes decimals with a comma (French), the data files' decimals (plug-ins, calibration, wave) still read
	[Fact]
	public void aWaveIsRiddenOnADeviceWhoseLanguageWritesDecimalsWithAComma()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
		try
		{
			Assert.Contains("Do 1 Forward Spin {SUCCESS", takenOff().run("swipe E", "wait 2").show());
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	//! The rider's animation: a landing calls back once, after half its clip; a late take-off waits for its landing, then for its
	//! out clip of the riding side, and leaves the landing clip's length as it was
	[Fact]
	public void aLandingCallsBackOnceAndALateTakeOffWaitsForItsLanding()
	{
		App app = takenOff();
		RiderAnimController anim = Object.FindObjectOfType<RiderAnimController>();
		int landings = 0;
		anim.Jump();
		app.run("wait 0.1");
		anim.Land("landing", () => landings++);
		app.run("wait 0.6");
		Assert.Equal(1, landings);

		anim.LaunchLateTakeOff(0.5f);
		app.run("wait 1");
		Assert.Equal(YRRiderState.LATE_TAKE_OFF, anim.riderState);
		anim.Land("landing", () => landings++);
		app.run("wait 1");
		Assert.Equal(YRRiderState.ON_WAVE, anim.riderState);
		Assert.Equal(2, landings);

		anim.Jump();
		app.run("wait 0.1");
		anim.Land("landing", () => landings++);
		app.run("wait 0.3");
		Assert.Equal(3, landings);
	}

	[Fact]
	public void aWaveRiddenWithoutExitEndsWhenItIsTooSmallItsGoalsFailedForALife()
	{
		App app = takenOff();
		int lives = App.journey.getUserNbLives();
		app.run("wait 40");
		Assert.Contains("normal_exit=ride_wavetoosmall", app.log);
		Assert.Contains("{failure}", app.show());
		Assert.Equal(lives - 1, App.journey.getUserNbLives());
	}
}
