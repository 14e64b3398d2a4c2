using System;
using UnityEngine;

//! The start: builds the main scene and runs its first frame, then reads commands on standard input, one a line, until the end or "quit";
//! on quit, Unity writes PlayerPrefs.
public static class Program
{
    public static int Main(string[] args)
    {
        MainScene.build();
        EngineLoop.step();
        var player = new Commands(Console.Out, true);
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!player.run(line)) break;
        PlayerPrefs.Save();
        return 0;
    }
}
