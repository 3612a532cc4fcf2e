using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example as a player does, on a fresh install.
/// </summary>
public abstract class Play
{
    /// <summary>
    /// A level from the start to the win, with the craft docked at the start.
    /// </summary>
    protected static readonly string[] Solution = {
        "tap Monkey", "tap Cat", "wait 2", "swipe up", "wait 2", "tap Cat", "wait 2", "swipe down", "wait 2",
        "tap Dog", "wait 2", "swipe up", "wait 2", "tap Dog", "wait 2", "tap Cat", "wait 2", "swipe down", "wait 2",
        "tap Cat", "tap Mouse", "wait 2", "swipe up", "wait 2", "tap Mouse", "wait 2", "swipe down", "wait 2",
        "tap Cat", "wait 2", "swipe up", "wait 2", "tap Cat", "tap Monkey"
    };

    protected static readonly string[] AllTutorials = Enumerable.Range(0, 7).Select(i => "DidShowTutorial" + i).ToArray();

    protected Play() {
        Engine.Restart();
        File.Delete(PlayerPrefs.path);
    }

    protected static void Save(params string[] keys) {
        foreach(var key in keys) {
            PlayerPrefs.SetInt(key, 1);
        }
        PlayerPrefs.Save();
    }

    protected static string Launch() {
        return Capture(Program.Boot);
    }

    protected static string Do(params string[] commands) {
        return Capture(() => Array.ForEach(commands, c => Program.Run(c)));
    }

    /// <summary>
    /// Launches to the main menu with these keys saved, and opens the level from the picker.
    /// </summary>
    protected static string Open(int world, int level, params string[] saved) {
        Save(saved.Concat(new[] {"didShowIntro", "LevelComplete:" + world + ":" + (level - 1)}).ToArray());
        Launch();
        return Do("click play", "click level " + world + "-" + level);
    }

    protected static string Level(int world, int level) {
        return Open(world, level, AllTutorials);
    }

    static string Capture(Action action) {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try {
            action();
        } finally {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name) {
        return GameObject.Find(name);
    }

    protected static T Get<T>(string name) {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Visible(string panel, string parameter = "isVisible") {
        return Get<Animator>(panel).GetBool(parameter);
    }

    protected static ATTransport Transport {
        get { return ATFacade.Instance.transport; }
    }

    protected static ATAnimal Animal(string name) {
        return Get<ATAnimal>(name);
    }
}
