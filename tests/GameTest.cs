// Drives the game as the start does: the example's scenes, frames and typed commands.
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Start.Do(command);
    }

    protected static GameObject Find(string name) => Start.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>From the menu into level n, once its passengers are counted.</summary>
    protected static void PlayLevel(int n)
    {
        PlayerPrefs.SetInt("LevelComp", n);
        Start.Launch();
        Run("click Level" + n, "wait 1");
    }

    /// <summary>Parks at a stop: into its trigger and front zone, then long enough to complete.</summary>
    protected static void Park(string stop)
    {
        Run("enter " + stop + ".Trigger", "enter " + stop + ".Front", "wait 3.5");
    }

    protected int Count(string text) => output.ToString().Split(text).Length - 1;
}
