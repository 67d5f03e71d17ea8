using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs, the loaded scene and the scripts' static fields are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's own scene layouts through the engine stand-in, as the host does: a fresh
/// player each test, frames of a chosen length, button methods called with the load that follows.
/// </summary>
public abstract class GameTest
{
    static GameTest()
    {
        Scenes.Register();
    }

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    protected static void Load(int level)
    {
        Engine.Load(level);
    }

    protected static void Tap(Action button)
    {
        button();
        Engine.Flush();
    }

    protected static void Frames(float seconds, float frame = 0.1f)
    {
        for (int i = 0; i < Math.Round(seconds / frame); i++)
        {
            Engine.Step(frame);
        }
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static UIManager Canvas
    {
        get { return Find("canvas").GetComponent<UIManager>(); }
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static float Fill(string name)
    {
        return Find(name).GetComponent<Image>().fillAmount;
    }

    protected static bool Shown(string name)
    {
        return Find(name) != null;
    }

    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    /// <summary>
    /// Picks the level on the level select with levels up to highest unlocked, races, and lets
    /// the loading screen carry the player into the mission.
    /// </summary>
    protected static void Mission(int level, int highest = 0)
    {
        PlayerPrefs.SetInt(Data.tag_level, Math.Max(level, highest));
        Load(2);
        Find("level" + level).GetComponent<Level>().CurrentLevel();
        Tap(Canvas.clickRace);
        Frames(1.6f);
    }

    protected static void Drop(int level, int pieces)
    {
        for (int piece = 1; piece <= pieces; piece++)
        {
            Engine.Collide(Find("cargo" + level + "_" + piece), Find("terrain"));
        }
    }
}
