using System;
using UnityEngine;

/// <summary>Each test starts in an empty world: no objects, prefs, input or stand-in state.</summary>
public abstract class GameTest
{
    protected GameTest() => EngineHost.Reset();

    /// <summary>Runs frames until the condition holds, for at most the given game seconds.</summary>
    protected static void Until(Func<bool> done, float seconds = 10)
    {
        for (int i = 0; i < seconds / EngineHost.FrameTime && !done(); i++) EngineHost.Step();
    }
}
