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

        Assert.Equal(8888, PlayerPrefs.GetInt("heart"));
        Assert.Equal(0, PlayerPrefs.GetInt("score", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        foreach (var stock in new[] { "NumRiu", "NumBoomerang", "NumKLThuong", "NumKlLua", "NumKLCat" })
            Assert.Equal(8888, PlayerPrefs.GetInt(stock));
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }
}
