/*
 * Builds the main menu, world map, shop and loading components by hand with only the fields they
 * use, runs one frame so their start-up code runs, and checks PlayerPrefs and the active scene
 * afterwards. Saved level, score and heart values are set before building so the start-up reads
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Engine
{
    MainMenu BuildMainMenu()
    {
        var go = SceneSetup.Make("MainMenu");
        var menu = go.AddComponent<MainMenu>();
        menu.btnstart = SceneSetup.MakeButton("Start", go.transform);
        menu.btnnewgame = SceneSetup.MakeButton("NewGame", go.transform);
        menu.btncontinue = SceneSetup.MakeButton("Continue", go.transform);
        menu.choose = SceneSetup.Make("Choose", go.transform);
        menu.Btnstart = menu.btnstart.gameObject;
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return menu;
    }

    [Fact]
    public void NewGameResetsProgressAndOpensMap()
    {
        PlayerPrefs.SetInt("level", 7);
        PlayerPrefs.SetInt("score", 900);
        var menu = BuildMainMenu();

        Click(menu.btnnewgame);

        // New game sets hearts and every item stock to 8888, score to 0 and level to 1.
        Assert.Equal(8888, PlayerPrefs.GetInt("heart"));
        Assert.Equal(0, PlayerPrefs.GetInt("score", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        foreach (var stock in new[] { "NumRiu", "NumBoomerang", "NumKLThuong", "NumKlLua", "NumKLCat" })
            Assert.Equal(8888, PlayerPrefs.GetInt(stock));
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StartShowsChoiceAndContinueKeepsProgress()
    {
        PlayerPrefs.SetInt("level", 6);
        var menu = BuildMainMenu();

        Click(menu.btnstart);
        // Start hides its own button and shows the choose panel; continue opens Map with level 6
        // kept.
        Assert.False(menu.Btnstart.activeSelf);
        Assert.True(menu.choose.activeSelf);

        Click(menu.btncontinue);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.Equal(6, PlayerPrefs.GetInt("level"));
    }

    ManagerMapLevel BuildMap(int level)
    {
        PlayerPrefs.SetInt("level", level);
        var go = SceneSetup.Make("ManagerMapLevel");
        var map = go.AddComponent<ManagerMapLevel>();
        map.LsLevel = new List<Image>();
        // Sixteen entries sit 2 world units and 200 anchored units apart, so entry i is at x 2i
        // and 200i.
        for (int i = 0; i < 16; i++)
        {
            var entry = SceneSetup.Make("Level" + (i + 1), go.transform);
            entry.transform.position = new Vector3(i * 2, 0);
            entry.AddComponent<RectTransform>().anchoredPosition = new Vector2(i * 200, 0);
            map.LsLevel.Add(entry.AddComponent<Image>());
        }
        map.Player = SceneSetup.Make("Marker", go.transform);
        map.Scroll = go.AddComponent<ScrollRect>();
        map.PlayButton = SceneSetup.MakeButton("Play", go.transform);
        map.back = SceneSetup.MakeButton("Back", go.transform);
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return map;
    }

    [Fact]
    public void MapShowsReachedLevelsAndWalksTheMarkerThere()
    {
        var map = BuildMap(3);
        // At level 3 only the first three entries are shown, and the marker starts on entry 2 at x
        // 2.
        Assert.Equal(new[] { true, true, true, false }, map.LsLevel.Take(4).Select(l => l.gameObject.activeSelf));
        Assert.Equal(new Vector3(2, 0), map.Player.transform.position);

        Run(1);
        // The marker walks about one unit per second: x 3 after 1 s, entry 3 at x 4 by 2.1 s.
        Assert.Equal(3, map.Player.transform.position.x, 1);
        Run(1.1f);
        Assert.Equal(new Vector3(4, 0), map.Player.transform.position);

        Click(map.PlayButton);
        Assert.Equal("Shop", SceneManager.GetActiveScene().name);
        Click(map.back);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MapScrollsToLaterLevels()
    {
        var map = BuildMap(6);
        // Level 6 opens the scroll at 800/3548, then the marker walks from x 8 to entry 6 at x 10.
        Assert.Equal(800 / 3548f, map.Scroll.horizontalNormalizedPosition, 4);
        Run(2.1f);
        Assert.Equal(new Vector3(10, 0), map.Player.transform.position);
        Run(3);
        // The scroll eases toward 1000/2800 from below without reaching past it.
        Assert.InRange(map.Scroll.horizontalNormalizedPosition, 1000 / 2800f - 0.1f, 1000 / 2800f);

        // Moving entry 6 to anchored x 3400 and walking there again drives the scroll to between
        // 0.9 and 0.95.
        map.LsLevel[5].GetComponent<RectTransform>().anchoredPosition = new Vector2(3400, 0);
        map.MovePlayer(6);
        Run(6);
        Assert.InRange(map.Scroll.horizontalNormalizedPosition, 0.9f, 0.95f);
    }

    [Fact]
    public void ShopButtonsAndLoadingScreen()
    {
        var go = SceneSetup.Make("Shop");
        var shop = go.AddComponent<ControlBtn>();
        shop.BtnPlay = SceneSetup.MakeButton("Play", go.transform);
        shop.BtnBack = SceneSetup.MakeButton("Back", go.transform);
        go.SetActive(true);
        EngineLoop.Frame(0.02f);

        Click(shop.BtnBack);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Loading.NameScene = "Other";
        Click(shop.BtnPlay);
        // Play stores GameScene as the scene to load and opens LoadScene first.
        Assert.Equal("GameScene", Loading.NameScene);
        Assert.Equal("LoadScene", SceneManager.GetActiveScene().name);

        var loading = SceneSetup.Make("Loading");
        var slider = loading.AddComponent<Slider>();
        loading.AddComponent<Loading>();
        loading.SetActive(true);
        EngineLoop.Frame(0.02f);
        // A Loading component with a Slider loads the stored scene on its first frame, fills the
        // slider to 1 and sets background loading priority to Low.
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1, slider.value);
        Assert.Equal(ThreadPriority.Low, Application.backgroundLoadingPriority);
    }
}
