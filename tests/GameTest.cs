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

    /// <summary>
    /// An object with a Collider, for contacts.
    /// </summary>
    protected static GameObject Body(string name, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.AddComponent<Collider>();
        return go;
    }

    /// <summary>
    /// The host's contact: other touches the target's object.
    /// </summary>
    protected static void Touch(Component target, GameObject other, string message = "OnTriggerEnter")
    {
        target.SendMessage(message, other.GetComponent<Collider>());
    }

    /// <summary>
    /// Plays to a tenth of a second before the given seconds from now, when the condition must
    /// not hold yet, then to a tenth past them, when it must.
    /// </summary>
    protected static void BecomesTrueAt(float seconds, System.Func<bool> condition)
    {
        Host.Run(seconds - 0.1f);
        Assert.False(condition());
        Host.Run(0.2f);
        Assert.True(condition());
    }

    /// <summary>
    /// Retries the won level: a completion still queued from it must not pay the coins again.
    /// </summary>
    protected static void RetryPaysNothing(GameStateManager gameState)
    {
        int coins = PlayerPrefs.GetInt("Coins");
        gameState.RetryButton();
        Host.Run(2.1f);
        Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.05f, "expected " + expected + ", was " + actual);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }
}
