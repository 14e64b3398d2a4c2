using System;
using UnityEngine;

//! The start: builds the main scene, then reads commands on standard input, one a line, until the end or "quit"; on quit, Unity writes PlayerPrefs.
public static class Program
{
    public static int Main(string[] args)
    {
        MainScene.build();
        var player = new Commands(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!player.run(line)) break;
        PlayerPrefs.Save();
        return 0;
    }
}
