using System;
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

// The stand-in keeps static state, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's start, its scene and frames, as the tests drive them.</summary>
public static class Game
{
    // A first start: no saved values, scene 0 loaded and one frame run.
    public static Host Start()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), $"rpg-tests-{Environment.ProcessId}.json");
        PlayerPrefs.DeleteAll();
        return new Host();
    }

    public static GameObject Find(string name) => Host.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static string Text(string name) => Get<TextMeshProUGUI>(name).text;
    public static bool Active(string name) => Find(name).activeInHierarchy;

    // Runs frames until the condition holds.
    public static void Until(Func<bool> condition, float seconds = 30)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < seconds / Engine.FixedStep, "the game did not get there in time");
            Engine.Frame();
        }
    }
}
