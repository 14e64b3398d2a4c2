using System.IO;
using UnityEngine;

//! The program as the player starts it: the main scene built in code, frames run, commands given as a user would.
public class App
{
	readonly StringWriter __output = new StringWriter();
	readonly Commands __commands;

	public App()
	{
		MainScene.build();
		__commands = new Commands(__output);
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
		__output.GetStringBuilder().Clear();
		__commands.run("show");
		return __output.ToString();
	}

	public static YRJourneyApp journey { get { return YRJourneyApp.Instance; } }
}
