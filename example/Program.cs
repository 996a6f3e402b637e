/*
 * The console host: does Unity's part for the game. Options: --small (480x320 screen),
 * --prefs FILE (PlayerPrefs kept there, playerprefs.txt by default). Commands, one a line:
 * press NAME, tap X Y, back, resume, wait S, show [NAME], quit.
 */
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int prefsAt = Array.IndexOf(args, "--prefs");
        string prefs = prefsAt >= 0 && prefsAt + 1 < args.Length ? args[prefsAt + 1] : "playerprefs.txt";
        PlayerPrefs.LoadFile(prefs);
        Host.Start(Array.IndexOf(args, "--small") >= 0);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && Host.Command(line))
        {
        }
        Host.Quit();
        PlayerPrefs.SaveFile(prefs);
    }
}
