/*
 * Drives the game from the world map or a level's infos through scripted clicks, key presses and
 * waits, then checks the journey's lives and YRC, the rendered screen text, the log and stored
 * rows. runResult chains a full run to its result screen, and assertSounds reads four audio flags
 * and sources. The tests share the "scene" collection, so they run one at a time.
 */
using System.Linq;
using Xunit;

//! From the player's start: lives, YRC bought with real money, tutorials, replay, sound
[Collection("scene")]
public class LifeJobsTests
{
	[Fact]
	public void aLivesPackBoughtWithYRCAddsLivesThatComeBackOverTime()
	{
		App app = App.worldMap().run("click WorldMapInterface/Lives", "click BuyLives/Pack2", "wait 1");
		// The starting 5 lives plus the pack's 10; the starting 500 YRC minus its 150 price.
		Assert.Equal(5 + 10, App.journey.getUserNbLives());
		Assert.Equal(500 - 150, App.journey.getUserYRCash());

		int delay = ISJourney.CONFIG_USER_LIVES_DELAY;
		// Lives return every 3 seconds here so the test can see it. The static delay is restored
		// in finally because other tests read it.
		ISJourney.CONFIG_USER_LIVES_DELAY = 3;
		try
		{
			// 15 - 12 leaves 3. After 1.2 s the timer reads 0:02, then each 3-second wait brings
			// back one life: 4, then 5.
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
		App app = App.worldMap().run("click btnBuyYRC", "click BuyYRC/Pack2", "wait 1");
		Assert.Equal(500, App.journey.getUserYRCash());

		// Reset in finally so later tests see the unpaid default.
		BillingStandIn.AnswersPaid = true;
		try { app.run("click BuyYRC/Pack2", "wait 1"); }
		finally { BillingStandIn.AnswersPaid = false; }
		Assert.Equal(500 + 300, App.journey.getUserYRCash());
		// Pack 2 gives 300 YRC plus one life.
		Assert.Equal(5 + 1, App.journey.getUserNbLives());
		Assert.Contains("content: Your YRC are added.", app.show());
		Assert.Contains(SwrveComponent.Instance.SDK.Events, e => e.StartsWith("iap_google_play yrc_pack_2"));

		// Single also asserts that exactly one bank row was written for the user.
		Assert.Equal(300, new App.AWS().query<YRBankTransaction>(App.journey.getUserId()).Single().reward);
	}

	[Fact]
	public void tutorialsStartWithTheirScreensHighlightTheirStepAndAreStoredDone()
	{
		App app = App.worldMap().run("click region_1/Overlay", "wait 1");
		Assert.Contains("Label - Text: Each pin is a spot.", app.show());
		string screen = app.run("click TOP RIGHT/Button - OK", "click btnUserWarning").show();
		// The step's spot carries the Highlight tag and no popup covers it.
		Assert.Contains("spot_1: LblNumber: 1 {StarBackground WaveIcon Highlight}", screen);
		Assert.DoesNotContain("[Popup]", screen);
		app.run("click spot_1", "wait 1");
		Assert.True(App.journey.isTutorialDoneByUser("region_welcome"));

		// A missing life makes the lives tutorial the next one to open.
		App.journey.removeUserLives(1);
		screen = app.run("click TOP RIGHT/Button - OK", "click btnClose", "wait 1").show();
		Assert.Contains("Label - Text: A lost challenge costs a life.", screen);
		Assert.Contains("LivesHighlight", screen);
		Assert.DoesNotContain("LivesHighlight", app.run("click TOP RIGHT/Button - OK").show());
		Assert.True(App.journey.isTutorialDoneByUser("region_lives"));
	}

	//! A sequence that cannot start (it has no steps) is not done, and the next one starts
	[Fact]
	public void aTutorialThatCannotStartLetsTheNextOneStart()
	{
		App app = App.worldMap();
		// With no steps, the welcome sequence cannot start.
		UnityEngine.GameObject.Find("region_welcome").GetComponent<TutorialSequence>().TutorialSteps.Clear();
		App.journey.removeUserLives(1);
		Assert.Contains("Label - Text: A lost challenge costs a life.", app.run("click region_1/Overlay", "wait 1").show());
		Assert.False(App.journey.isTutorialDoneByUser("region_welcome"));
	}

	//! On the first level's infos, its tutorials done, then a run left to its end: the result.
	static App runResult()
	{
		// The final 40-second wait lets the run reach its end.
		return App.levelInfos().run("click btnPlay", "wait 2", "click TOP RIGHT/Button - OK", "wait 1", "click startLeft", "wait 2", "click TOP RIGHT/Button - OK", "wait 40");
	}

	[Fact]
	public void replayAsksToBeEnabledThenHasNoRecordingThenPlaysTheNextRunsRecording()
	{
		App app = runResult();
		string screen = app.run("click TOP RIGHT/Button - OK", "click btnReplay").show();
		Assert.Contains("content: Replay recording is off. Turn it on?", screen);
		// Recording on, but the run already played left nothing to replay.
		screen = app.run("click btnYes", "click btnReplay").show();
		Assert.Contains("content: No recording of this run.", screen);
		Assert.DoesNotContain("videoAvailable", screen);

		screen = app.run("click btnOk", "click btnPlay", "wait 40", "click TOP RIGHT/Button - OK").show();
		Assert.Contains("videoAvailable", screen);
		app.run("click btnReplay");
		// The duration must be positive and the recording must belong to level 0.
		Assert.Matches(@"\[Everyplay\] playing the last recording: [1-9][0-9.]* s, .*level_id=0", app.log);
	}

	//! The run's sounds (the rider's paddling), voice-over and button sounds, on or off
	static void assertSounds(bool _on)
	{
		Assert.Equal(_on, YRSoundManager.Instance.isActivated());
		Assert.Equal(_on, YRVoiceOverManager.Instance.isActivated());
		Assert.Equal(_on, YRSoundManager.GetEmitter("rider").isPlaying);
		Assert.Equal(_on, SoundManager.Instance.GetComponent<UnityEngine.AudioSource>().isPlaying);
	}

	[Fact]
	public void theSoundFlagsSwitchTheRunsSoundVoiceOverAndButtonSounds()
	{
		App app = runResult();
		GameManager settings = UnityEngine.Object.FindObjectOfType<GameManager>();
		app.run("click TOP RIGHT/Button - OK", "click btnPlay");
		assertSounds(true);

		// Both flags off: on the next run, all four checks in assertSounds must read false.
		settings.SoundEffectsActivated = settings.AmbianceAndMusicActivated = false;
		app.run("wait 40", "click TOP RIGHT/Button - OK", "click btnPlay");
		assertSounds(false);
	}
}
