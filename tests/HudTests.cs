/*
 * Exercises the in-game HUD, the level panels and the sound manager through their button handlers
 * and one-frame updates. Pause, home and restart are checked on Time.timeScale, Player.isPlaying
 * and the active scene name, since leaving while paused must restore time first. Level choice
 * depends on a HorizontalScrollSnap found in the scene, sound toggles on a HomeButton built here
 * with named sprites, and ManagerSound on its source pool and single Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class HudTests : Engine
{
    [Fact]
    public void PauseAndContinueToggleTimeAndTheHero()
    {
        var s = Play(1);
        Click(s.Menu.btnPause);
        Assert.Equal(0, Time.timeScale);
        Assert.False(s.Player.isPlaying);
        Assert.True(s.Menu.Pause.activeSelf);
        Click(s.Menu.btnContinue);
        Assert.Equal(1, Time.timeScale);
        Assert.True(s.Player.isPlaying);
        Assert.False(s.Menu.Pause.activeSelf);
    }

    [Fact]
    public void HomeUnpausesShowsAnAdAndOpensMainMenu()
    {
        var s = Play(1);
        Click(s.Menu.btnPause);
        int ads = AdMobAndroid.interstitialsShown;
        Click(s.Menu.btnHome);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(ads + 1, AdMobAndroid.interstitialsShown);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RestartWhilePausedUnfreezesTimeAndOpensMap()
    {
        var s = Play(1);
        Click(s.Menu.btnPause);
        s.Menu.BtnRestart();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingOpensAndClosesAndEscapeLeavesTheLevelPanel()
    {
        var s = Play(1);
        var setting = s.Menu.Home.transform.FindChild("Setting").gameObject;
        s.Menu.ButtonSettingClick();
        Assert.True(setting.activeSelf);
        s.Menu.ButtonQuitSettingClick();
        Assert.False(setting.activeSelf);

        s.Menu.ButtonPlayClick();
        Assert.True(s.Menu.Level.activeSelf);
        // The held Escape key is read by the next frame's update, which returns from the Level
        // panel to Home.
        Input.SetKey(KeyCode.Escape, true);
        EngineLoop.Frame(0.02f);
        Assert.True(s.Menu.Home.activeSelf);
        Assert.False(s.Menu.Level.activeSelf);
    }

    [Fact]
    public void LevelChoiceSwitchesPanelsOnlyWhenTheSnapSucceeds()
    {
        var s = Play(1);
        var snap = SceneSetup.Make("Snap");
        for (int i = 0; i < 4; i++) SceneSetup.Make("Page" + i, snap.transform);
        snap.AddComponent<HorizontalScrollSnap>();
        snap.SetActive(true);
        s.Menu.Control.SetActive(false);
        s.Menu.Level.SetActive(true);

        // The snap has four pages (0 to 3), so choosing 5 fails and both panels stay as they were.
        s.Menu.ButtonStateClick(5);
        Assert.True(s.Menu.Level.activeSelf);
        Assert.False(s.Menu.Control.activeSelf);

        s.Menu.ButtonStateClick(2);
        Assert.False(s.Menu.Level.activeSelf);
        Assert.True(s.Menu.Control.activeSelf);
        Assert.True(s.Menu.Game.activeSelf);
        // Choosing 2 succeeds: the snap moves to page 2, Game gets lv 2 and shows its win goal.
        Assert.Equal(2, snap.GetComponent<HorizontalScrollSnap>().CurrentPage);
        Assert.Equal(2, s.Game.lv);
        Assert.True(s.Game.transform.FindChild("win").gameObject.activeSelf);

        s.Menu.ButtonStateClick(3);
        Assert.Equal(3, s.Game.lv);
        // Level 3 uses the wincat goal and hides win.
        Assert.True(s.Game.transform.FindChild("wincat").gameObject.activeSelf);
        Assert.False(s.Game.transform.FindChild("win").gameObject.activeSelf);
    }

    /// <summary>
    /// Sprites get names so tests compare icons by name; the frame runs the button's start-up,
    /// which picks icons from the saved choices.
    /// </summary>
    HomeButton BuildSoundButtons()
    {
        var go = SceneSetup.Make("HomeButton");
        var home = go.AddComponent<HomeButton>();
        home.BtnSound = SceneSetup.MakeButton("Sound", go.transform);
        home.BtnMusic = SceneSetup.MakeButton("Music", go.transform);
        home.soundon = new Sprite { name = "soundon" };
        home.soundoff = new Sprite { name = "soundoff" };
        home.musicon = new Sprite { name = "musicon" };
        home.musicoff = new Sprite { name = "musicoff" };
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return home;
    }

    [Fact]
    public void TogglesSaveTheChoiceSwapIconsAndDriveTheMusic()
    {
        // Music is saved as off before the scene loads, so the background track never starts.
        PlayerPrefs.SetInt("Music", 0);
        var s = Play(1);
        Assert.False(s.Sound.Backgound.isPlaying);
        var home = BuildSoundButtons();
        Assert.Equal("musicoff", home.music.sprite.name);
        Assert.Equal("soundon", home.sound.sprite.name);

        Click(home.BtnMusic);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.Equal("musicon", home.music.sprite.name);
        Assert.True(s.Sound.Backgound.isPlaying);
        Click(home.BtnMusic);
        Assert.False(s.Sound.Backgound.isPlaying);

        Click(home.BtnSound);
        // The default 1 tells an unset key apart from the stored 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.Equal("soundoff", home.sound.sprite.name);
        s.Sound.PlaySoundEffect(Sounds.hit);
        // With sound off, PlaySoundEffect starts no source.
        Assert.DoesNotContain(s.Sound.Sources, src => src.isPlaying);
    }

    [Fact]
    public void EffectsUseAnIdleSourceAndABusyPoolGrowsByOne()
    {
        var s = Play(1);
        s.Sound.PlaySoundEffect(Sounds.eat);
        s.Sound.PlaySoundEffect(Sounds.fire);
        // Two effects fill two idle sources in order.
        Assert.Equal(new[] { s.Sound.eat, s.Sound.fire }, s.Sound.Sources.ConvertAll(src => src.clip));
        s.Sound.PlaySoundEffect(Sounds.hit);
        // With both sources busy, a third effect adds exactly one new source, which plays it.
        Assert.Equal(3, s.Sound.Sources.Count);
        Assert.Equal(s.Sound.hit, s.Sound.Sources[2].clip);
        Assert.True(s.Sound.Sources[2].isPlaying);
        Assert.Equal(0.5f, s.Sound.Sources[0].volume);

        var second = SceneSetup.Make("ManagerSound2");
        second.AddComponent<ManagerSound>();
        second.SetActive(true);
        EngineLoop.Frame(0.02f);
        // A second ManagerSound destroys its own object on its first frame, and Instance keeps the
        // first.
        Assert.True(second == null);
        Assert.Same(s.Sound, ManagerSound.Instance);
    }
}
