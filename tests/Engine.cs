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

    /// <summary>GameScene on that saved level, after its first frame (the map is loaded).</summary>
    protected static SceneSetup Play(int level)
    {
        PlayerPrefs.SetInt("level", level);
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
        var scene = SceneSetup.Build();
        EngineLoop.Frame(0.02f);
        return scene;
    }

    /// <summary>Sends a trigger to the object, as Unity's physics would.</summary>
    protected static void Touch(Component target, GameObject other) =>
        target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());

    /// <summary>A prefab: switched on itself, but held outside the scene like an asset.</summary>
    protected static GameObject Prefab(SceneSetup scene, string name, string tag = "Untagged")
    {
        var go = SceneSetup.Make(name, scene.Prefabs.transform, tag);
        go.SetActive(true);
        return go;
    }

    protected static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    protected static GameObject Tagged(string tag, string name = null)
    {
        var go = SceneSetup.Make(name ?? tag, null, tag);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.SetActive(true);
        return go;
    }
}
