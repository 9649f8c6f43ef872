using UnityEngine;

/// <summary>Each test starts in an empty world: no objects, prefs, input or stand-in state.</summary>
public abstract class GameTest
{
    protected GameTest() => EngineHost.Reset();
}
