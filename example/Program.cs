/*
 * Steps the engine loop in fixed 0.02-second frames and, between runs, drives the hero directly: a
 * RightDown call stands for input, and SendMessage to OnTriggerEnter2D stands for touching an
 * object, since physics is not simulated here. The saved level is set before Build, because Build
 * switches the scene's objects on and their Awake runs there.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does Unity's part for GameScene, then plays saved level 1 frame by frame and prints
/// what each step produced.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.SetInt("level", 1);
        var scene = SceneSetup.Build();
        EngineLoop.Frame(0.02f);
        // Only direct children of the GameController object are listed; the counts below sort them
        // by name prefix, by an enemy component, or by name.
        var spawned = scene.Game.transform.Cast<Transform>().Select(t => t.gameObject).ToList();
        Console.WriteLine($"Level 1 loaded: {spawned.Count(g => g.name.StartsWith("Ground_"))} ground tiles, "
            + $"{spawned.Count(g => g.GetComponent<enemy>() != null)} enemy, {spawned.Count(g => g.name == "polygon")} ground collider, "
            + $"items: {string.Join(", ", spawned.Where(g => g.tag != "Monster" && g.tag != "Ground" && !g.name.StartsWith("Ground_")).Select(g => g.name))}");
        Console.WriteLine($"Hero at {scene.Player.transform.position}, health {scene.Player.health}");

        scene.Player.RightDown();
        Run(0.5f);
        Console.WriteLine($"Running right: velocity {scene.Player.Rigd.velocity}, facing {scene.Player.transform.localScale}");

        var fruit = spawned.First(g => g.name == "apple");
        scene.Player.SendMessage("OnTriggerEnter2D", fruit.GetComponent<Collider2D>());
        Run(0.1f);
        Console.WriteLine($"Ate the {fruit.name}: score {scene.Menu.Score.text}, health {scene.Player.health}");

        var goal = spawned.First(g => g.name == "win");
        scene.Player.SendMessage("OnTriggerEnter2D", goal.GetComponent<Collider2D>());
        Console.WriteLine($"Touched the goal: saved score {PlayerPrefs.GetInt("score")}, walking off");
        Run(2.5f);
        Console.WriteLine($"Active scene {SceneManager.GetActiveScene().name}, saved level {PlayerPrefs.GetInt("level")}");
    }

    static void Run(float seconds)
    {
        // Runs 0.02-second frames until the summed time reaches seconds, so 0.5 gives about 25
        // frames.
        for (float t = 0; t < seconds; t += 0.02f) EngineLoop.Frame(0.02f);
    }
}
