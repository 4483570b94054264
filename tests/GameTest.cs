using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine: no scene, empty PlayerPrefs, timeScale 1, no ad ready, and
/// the game's static counters at their first values.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        GameStateManager.rateScreenCounter = 1;
        GameStateManager.adsCounter = 0;
    }

    /// <summary>
    /// Registers the build as the scene "Level" and opens it.
    /// </summary>
    protected static void Open(Action build)
    {
        Host.RegisterScene("Level", 2, build);
        Host.Open("Level");
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
