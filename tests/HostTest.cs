using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test on a fresh host with empty prefs and keeps what the game prints.
public abstract class HostTest
{
    protected readonly StringWriter output = new StringWriter();

    protected HostTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.seed = 7;
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    protected static GameObject Find(string name)
    {
        return Engine.Find(name);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return Engine.Find(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Get<SpriteText>(name).text;
    }

    // Fires toward world point x, y: the touch that puts the reticle on the line from the shoot point.
    protected static void Aim(float x, float y)
    {
        Host.Tap(0.5f * x - 4.5f, 0.5f * y - 5);
    }

    // Opens level index (0-59) of theme 1, chapter 1, from the main menu, and lets it settle.
    protected static void PlayLevel(int index)
    {
        Do("press Play", "press Theme1");
        if (index >= 20)
        {
            Do("press LevelRight");
        }
        Do("press Level" + (index + 1), "wait 0.6");
    }
}
