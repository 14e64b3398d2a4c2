using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit.Sdk;

[assembly: App.OwnDataFolder]

//! The program as the player starts it: the main scene built in code, frames run, commands given as a user would.
public class App
{
	readonly StringWriter __output = new StringWriter();
	readonly StringWriter __log = new StringWriter();
	readonly Commands __commands;

	//! A start of the program, the log kept.
	public App()
	{
		// The console is redirected before the scene is built, so what start-up writes is in log
		// too.
		Console.SetOut(__log);
		MainScene.build();
		// Commands write to their own writer, kept apart from the log, so show() returns only what
		// commands print.
		__commands = new Commands(__output);
		// Every App already has a second of frames run before a test gives its first command.
		run("wait 1");
	}

	public App run(params string[] _lines)
	{
		foreach (string line in _lines) __commands.run(line);
		return this;
	}

	//! What the "show" command prints: the active screens, their labels and buttons.
	public string show()
	{
		// Cleared first, so only this "show" is returned, not what earlier commands printed.
		__output.GetStringBuilder().Clear();
		__commands.run("show");
		return __output.ToString();
	}

	//! What the program wrote to the console since it started.
	public string log { get { return __log.ToString(); } }

	/// <summary>
	/// Read on each call, not kept by the App; BackEndTest keeps the first device's instance in a
	/// local before it starts a second App.
	/// </summary>
	public static YRJourneyApp journey { get { return YRJourneyApp.Instance; } }

	//! Each test starts from an empty data folder of its own (YR_DATA_DIR: the device's storage and the game's server), made when first used
	//! and removed after the test; a test class's constructor runs in it too.
	static string s_dataFolder;

	/// <summary>
	/// Runs once, as the assembly loads, so the first test and its class's constructor already have
	/// a folder set.
	/// </summary>
	[ModuleInitializer]
	internal static void newDataFolder()
	{
		s_dataFolder = Path.Combine(Path.GetTempPath(), "journey-test-" + Guid.NewGuid());
		Environment.SetEnvironmentVariable("YR_DATA_DIR", s_dataFolder);
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class OwnDataFolder : BeforeAfterTestAttribute
	{
		public override void After(MethodInfo _test)
		{
			// A test that never wrote leaves no folder. It is deleted before s_dataFolder is
			// pointed at the next test's folder.
			if (Directory.Exists(s_dataFolder)) Directory.Delete(s_dataFolder, true);
			newDataFolder();
		}
	}

	//! Signed in (skip), on the world map, its welcome tutorial done; _levelWon: a level won (3 stars) before.
	public static App worldMap(int _levelWon = -1)
	{
		App app = new App().run("click btnSkip", "wait 2");
		// Saved before the world map opens, so the map already shows the level won.
		if (_levelWon >= 0) journey.saveChallengeResult(_levelWon, 3, 15000);
		return app.run("click btnPlay", "wait 1", "click Button - OK", "wait 1");
	}

	//! On the first level's infos, from the first region's map, their tutorials done.
	public static App levelInfos()
	{
		return worldMap().run("click region_1/Overlay", "wait 1", "click Button - OK", "click spot_1", "wait 1", "click Button - OK");
	}

	//! The game's AWS on this machine: DynamoDB is dynalite at GameConfig.GetAWSEndPoint() (YR_AWS_ENDPOINT), started by .ci/run.
	public class AWS : ISAWS
	{
		public AWS() { init("test_pool", GameConfig.GetAWSEndPoint()); }

		//! The items of a hash key.
		public List<T> query<T>(object _hashKey) { return dbContext().QueryAsync<T>(_hashKey).GetRemainingAsync().GetAwaiter().GetResult(); }
	}
}
