using System.Linq;
using UnityEngine;
using Xunit;

// The engine, the player's scene and the stand-in's loop are static: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//! A wave ridden from YRLauncher.startPlaying in the player's scene, the engine set up as YRGamePlayController sets it up
public class EngineTests
{
	YRLauncher launcher;
	YREngineRunScore score = new YREngineRunScore();
	YRGameInputSource_ui inputUI = new YRGameInputSource_ui();
	string fallType;

	public EngineTests()
	{
		new App();		// the app loads the surf engine plug-in's data
		YRJourneyApp app = App.journey;
		EngineLoop.reset();
		launcher = EngineScene.build();
		launcher.init();
		launcher.initCameras(false);
		launcher.setTricks(app.getEngineTricks(), app.getEngineTurns());
		launcher.setRiderPhysics(app.getEngineCalibration());
		YRGameInputSource_keyboard keys = new YRGameInputSource_keyboard();
		keys.setTricksKeys(app.getEngineTricksKeyConfig());
		keys.setTurnsKeys(app.getEngineTurnsKeyConfig());
		launcher.addInputSource(keys);
		inputUI.setTricksSwipe(app.getEngineTricksSwipeConfig());
		launcher.addInputSource(inputUI);
		launcher.setCallback(_fallType => fallType = _fallType);
		launcher.addRunListener(score);
		launcher.addRunListener(new YRVoiceOverController(score));
		launcher.setRiderDisplay(launcher.GetComponentInChildren<YRRiderDisplay>(true));
		launcher.setAvailableTricks(app.getEngineTricks().Keys.ToList());
		launcher.startPlaying("wave_1");
		launcher.showEngine();
	}

	static void key(KeyCode _key)
	{
		Input.PressKey(_key);
		EngineLoop.step();
		Input.ReleaseKey(_key);
		EngineLoop.step();
	}

	//! Paddling for a second, then a take-off to the right and two seconds' ride
	static void takeOff()
	{
		EngineLoop.run(1f);
		key(KeyCode.LeftArrow);
		EngineLoop.run(2f);
	}

	[Fact]
	public void aWaveIsRiddenWithKeysToItsExit()
	{
		takeOff();
		Assert.True(YRSoundManager.GetEmitter("board").isPlaying);
		key(KeyCode.E);
		key(KeyCode.R);
		EngineLoop.run(2f);
		Assert.Equal(1, score.getTricksDone()["forward_spin_bodyboard"]);
		Assert.StartsWith("maneuver_done", YRVoiceOverManager.Instance.GetComponent<AudioSource>().clip.name);

		key(KeyCode.Y);
		Assert.Null(fallType);
		EngineLoop.run(YRGameEngine.FALLING_TIME + 0.5f);
		Assert.Equal(YRRiderCtrl.FALL_TYPE_EXIT, fallType);
		Assert.InRange(score.getRidingTime(), 2f, 5.5f);
		Assert.True(score.getScore() > score.getRidingTime() * YREngineRunScore.RIDING_NB_PTS_PER_SEC);
	}

	[Fact]
	public void aWaveRiddenWithoutExitEndsWhenItIsTooSmall()
	{
		takeOff();
		EngineLoop.run(30f);
		Assert.Equal(YRRiderCtrl.FALL_TYPE_RIDE_WAVETOOSMALL, fallType);
	}

	class SwipeView : MonoBehaviour
	{
		public ISInputSwipeController swipe = new ISInputSwipeController();
		public YRGameInputSource_ui input;

		void Update()
		{
			YRSwipeDirection direction = swipe.checkForSwipe();
			if (direction != YRSwipeDirection.NONE) input.onSwipeTrick(direction);
		}
	}

	[Fact]
	public void aSwipeOnTheTricksAreaIsATrick()
	{
		GameObject hud = new GameObject("HUD", typeof(Camera));
		GameObject area = new GameObject("Tricks", typeof(BoxCollider));
		area.transform.position = new Vector3(0f, 0f, 10f);
		area.GetComponent<BoxCollider>().size = new Vector3(20f, 20f, 1f);
		SwipeView view = hud.AddComponent<SwipeView>();
		view.swipe.setRestriction(hud.GetComponent<Camera>(), area.GetComponent<BoxCollider>());
		view.input = inputUI;

		takeOff();
		Commands.swipe(YRSwipeDirection.E);
		EngineLoop.run(2f);
		Assert.Equal("forward_spin_bodyboard", score.getLastTrickCode());
	}
}
