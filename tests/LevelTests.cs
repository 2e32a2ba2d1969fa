/*
 * Checks how Game.LoadMap and Data.LoadData turn map JSON into tiles, items, enemies, a ground
 * polygon and camera limits. Active lists the active direct children of Game, which is where every
 * test looks for spawned objects. Tests cover a normal level, level-dependent goals, reloading
 * every level in turn, a map file written on the fly, and a missing map.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Engine
{
    static GameObject[] Active(SceneSetup scene) =>
        scene.Game.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();

    [Fact]
    public void LoadMapBuildsTheLevelAndPutsTheHeroBack()
    {
        var scene = Play(1);
        var spawned = Active(scene);

        var tiles = spawned.Where(g => g.name == "Ground_1").ToArray();
        // Level 1 has twelve Ground_1 tiles, each using Tiles[0]; the sixth sits at x 5 * 0.56, y
        // -3 * 0.56.
        Assert.Equal(12, tiles.Length);
        Assert.All(tiles, t => Assert.Same(scene.Data.Tiles[0], t.GetComponent<SpriteRenderer>().sprite));
        Assert.Equal(new Vector3(0.56f * 5, -0.56f * 3), tiles[5].transform.position);
        // Items appear in order apple, grape, win, and exactly one enemy is spawned.
        Assert.Equal(new[] { "apple", "grape", "win" }, spawned.Where(g => g.tag != "Monster" && !g.name.StartsWith("Ground_") && g.name != "polygon").Select(g => g.name));
        Assert.Single(spawned, g => g.GetComponent<enemy>() != null);

        var ground = spawned.Single(g => g.name == "polygon");
        Assert.Equal("Ground", ground.tag);
        Assert.Equal(8, ground.layer);
        Assert.True(ground.GetComponent<PolygonCollider2D>().usedByEffector);
        Assert.NotNull(ground.GetComponent<PlatformEffector2D>());
        // The ground polygon's third point lies at 12 * 0.56 = 6.72, the width of the twelve
        // tiles.
        Assert.Equal(new Vector2(6.72f, -0.56f), ground.GetComponent<PolygonCollider2D>().points[2]);
        Assert.Equal(new Vector3(-0.28f, -1.4f), ground.transform.position);

        // Max is the map width less half the view width less half a tile: 6.72 - 5 * aspect -
        // 0.28; MinValue is -(2.24 - 5 - 0.28) = 3.04.
        Assert.Equal(12 * 0.56f - 5 * scene.Camera.aspect - 0.28f, scene.Camera.GetComponent<CameraMove>().Max, 4);
        Assert.Equal(-(4 * 0.56f - 5 - 0.28f), CameraMove.MinValue, 4);
        Assert.Equal(new Vector3(0, 1), scene.Player.transform.position);
        Assert.Equal(new Vector3(3, -7.4f, -10), scene.Camera.transform.position);
    }

    [Fact]
    public void GoalAndBossItemsDependOnTheLevel()
    {
        Assert.DoesNotContain(Active(Play(4)), g => g.tag == "win");
        EngineLoop.Reset();
        // Reset clears the first scene so the level 3 scene is checked on its own.
        Assert.Contains(Active(Play(3)), g => g.name == "wincat");
    }

    [Fact]
    public void EveryLevelLoadsAndReloadingDoesNotStack()
    {
        var scene = Play(1);
        int count = Active(scene).Length;
        // Levels 2 to 16, then 1 again; ending with the same active count as the first load shows
        // each load clears the previous map.
        foreach (int level in Enumerable.Range(2, 15).Append(1))
        {
            scene.Game.lv = level;
            scene.Data.LoadData(level);
            scene.Game.LoadMap(level);
            EngineLoop.Frame(0.02f);
        }
        Assert.Equal(count, Active(scene).Length);
    }

    [Fact]
    public void ObjectWithCatPropertyBecomesCatTrigger()
    {
        var file = Path.Combine(AppContext.BaseDirectory, "Resources", "Maps", "level90.json");
        File.WriteAllText(file, "{\"width\":1,\"height\":1,\"layers\":[{\"data\":[0]},{\"data\":[0]},{\"data\":[0]},{\"objects\":["
            + "{\"x\":100,\"y\":50,\"polygon\":[{\"x\":0,\"y\":0},{\"x\":20,\"y\":40},{\"x\":12.5,\"y\":0.5}],\"properties\":{\"cat\":\"1\"}},{\"x\":5,\"y\":5}]}]}");
        var culture = CultureInfo.CurrentCulture;
        // Under de-DE the decimal separator is a comma, so 12.5 must still parse as twelve and a
        // half for the points below to match.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var scene = Play(1);
            scene.Game.LoadMap(90);
            EngineLoop.Frame(0.02f);
            var cat = Active(scene).Single(g => g.name == "polygon");
            Assert.Equal("cat", cat.tag);
            Assert.True(cat.GetComponent<PolygonCollider2D>().isTrigger);
            Assert.Null(cat.GetComponent<PlatformEffector2D>());
            // Polygon points are divided by 100 with y negated: (20, 40) becomes (0.2, -0.4) and
            // (12.5, 0.5) becomes (0.125, -0.005).
            Assert.Equal(new Vector2(0.2f, -0.4f), cat.GetComponent<PolygonCollider2D>().points[1]);
            Assert.Equal(new Vector2(0.125f, -0.005f), cat.GetComponent<PolygonCollider2D>().points[2]);
            Assert.Equal(new Vector3(0.72f, -0.22f), cat.transform.position);
        }
        finally
        {
            // The file and culture are restored even if an assertion fails, so later tests see
            // neither.
            File.Delete(file);
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MissingMapThrowsAndSkipOpensMainMenu()
    {
        var scene = Play(1);
        // No level99 file exists, so LoadMap throws NullReferenceException.
        Assert.Throws<NullReferenceException>(() => scene.Game.LoadMap(99));
        Click(scene.Game.btnSkip);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }
}
