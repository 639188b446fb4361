using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine, its own data folder and a new game.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Clear();
        SaveLoad.RESET();
        typeof(BuddaStatues).GetField("buddaLock", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Random.InitState(7);
    }

    /// <summary>Presses a button for one frame, then runs the given seconds.</summary>
    protected static void Press(string button, float thenRun = 0f)
    {
        Host.Press(button);
        Host.Frame();
        Host.Run(thenRun);
    }

    /// <summary>Holds a stick axis for the given seconds, then lets go.</summary>
    protected static void Hold(string axis, float value, float seconds)
    {
        Host.SetAxis(axis, value);
        Host.Run(seconds);
        Host.SetAxis(axis, 0f);
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
    {
        Vector3 d = expected - actual;
        d.z = 0;
        Assert.True(d.magnitude <= tolerance, $"expected {expected}, was {actual}");
    }
}
