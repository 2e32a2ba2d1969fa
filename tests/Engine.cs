using System;
using UnityEngine;
using Xunit;

// The engine stand-in is global state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty world and no saved prefs before each one.
/// </summary>
public abstract class Engine : IDisposable
{
    protected Engine()
    {
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
    }

    public void Dispose() => EngineLoop.Reset();

    /// <summary>Runs frames of 0.02 s for that many seconds.</summary>
    protected static void Run(float seconds, float step = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += step) EngineLoop.Frame(step);
    }

    protected static void Click(UnityEngine.UI.Button button) => button.onClick.Invoke();
}
