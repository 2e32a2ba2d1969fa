/*
 * Checks the hero controller through its input methods, trigger contacts and timed frames on
 * levels loaded by Play. Most tests set public fields such as _isGround, canjump, ID or haveboss
 * directly to reach a state, then assert on velocity, animator state, health bar objects,
 * PlayerPrefs values and the active scene name. Timed rules are probed on both sides of their
 * threshold with Run, for example 1.9 s and 2.1 s for the eating freeze. Ad counts are compared
 * against a value read beforehand, because the counter is static and outlives each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HeroTests : Engine
{
    [Fact]
    public void RunningRampsTowardMaxSpeedAndTurnsTheHero()
    {
        var s = Play(1);
        s.Player.RightDown();
        Run(0.5f);
        // Running ramps up: about 3 after 0.5 s and between 4 and 4.1 after 1.5 s, facing right
        // with scale x 1.
        Assert.Equal(3, s.Player.Rigd.velocity.x, 1);
        Assert.Equal(1, s.Player.transform.localScale.x);
        Run(1);
        Assert.InRange(s.Player.Rigd.velocity.x, 4, 4.1f);

        s.Player.RightUp();
        // Releasing in the air (_isGround false) keeps the current speed.
        Assert.InRange(s.Player.Rigd.velocity.x, 4, 4.1f);
        s.Player.LeftDown();
        EngineLoop.Frame(0.02f);
        // A single frame after pressing left already gives less than -4, so turning keeps the
        // speed and flips its sign instead of ramping from zero.
        Assert.True(s.Player.Rigd.velocity.x < -4);
        Assert.Equal(-1, s.Player.transform.localScale.x);
        s.Player._isGround = true;
        s.Player.LeftUp();
        // A grounded release replaces the velocity with a slow coast of 0.5 in the facing
        // direction and zero vertical speed.
        Assert.Equal(new Vector2(-0.5f, 0), s.Player.Rigd.velocity);
    }

    [Fact]
    public void CoastIsFasterOnTheLastLevelsExceptForTheCommonDinosaur()
    {
        var s = Play(14);
        s.Player._isGround = true;
        s.Player.RightUp();
        // On level 14 the grounded coast is 3 in either direction, but with ID 1 it is 0.5 again.
        Assert.Equal(new Vector2(3, 0), s.Player.Rigd.velocity);
        s.Player.LeftUp();
        Assert.Equal(new Vector2(-3, 0), s.Player.Rigd.velocity);
        s.Player.ID = 1;
        s.Player.RightUp();
        Assert.Equal(new Vector2(0.5f, 0), s.Player.Rigd.velocity);
    }

    [Fact]
    public void JumpPushesUpUntilReleased()
    {
        var s = Play(1);
        s.Player._isGround = true;
        s.Player.canjump = true;
        s.Player.JumpDown();
        Assert.Contains(s.Sound.Sources, src => src.isPlaying && src.clip == s.Sound.jump);
        EngineLoop.Frame(0.02f);
        // Each frame while held pushes y up by 5: 5 after one frame, 10 after two; after JumpUp it
        // stays at 10 with no further push.
        Assert.Equal(5, s.Player.Rigd.velocity.y, 3);
        EngineLoop.Frame(0.02f);
        Assert.Equal(10, s.Player.Rigd.velocity.y, 3);
        s.Player.JumpUp();
        EngineLoop.Frame(0.02f);
        Assert.Equal(10, s.Player.Rigd.velocity.y, 3);
    }

    [Fact]
    public void AttackThrowsTheWeaponOncePerHalfSecond()
    {
        var s = Play(1);
        s.Player.AttackDown();
        EngineLoop.Frame(0.02f);
        // Without haveWepon an attack throws nothing.
        Assert.Empty(GameObject.FindGameObjectsWithTag("playerwepon"));

        Run(0.5f);
        s.Player.haveWepon = true;
        s.Player.AttackDown();
        EngineLoop.Frame(0.02f);
        var thrown = GameObject.FindGameObjectsWithTag("playerwepon");
        Assert.Single(thrown);
        // The thrown weapon starts at the hero's position plus (0.3, 0.3).
        Assert.Equal(s.Player.transform.position + new Vector3(0.3f, 0.3f), thrown[0].transform.position);
        s.Player.AttackDown();
        EngineLoop.Frame(0.02f);
        // A second press in the same half second adds nothing; after another 0.5 s a press throws
        // a second weapon.
        Assert.Single(GameObject.FindGameObjectsWithTag("playerwepon"));
        Run(0.5f);
        s.Player.AttackDown();
        EngineLoop.Frame(0.02f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("playerwepon").Length);
    }

    [Fact]
    public void EachFruitAddsItsScoreAndHealth()
    {
        var s = Play(1);
        s.Player.health = 1;
        // Fruit i gives scores[i] and healths[i]; traced from health 1 and score 0 the totals run
        // 30, 70, 120, 180, 250 and health 2, 3, 5, 7, 10.
        int[] scores = { 30, 40, 50, 60, 70 }, healths = { 1, 1, 2, 2, 3 };
        int score = 0, health = 1;
        for (int i = 0; i < 5; i++)
        {
            var fruit = s.Data.ItemsPrefab[i].Spawn(new Vector3(i, 0));
            Touch(s.Player, fruit);
            score += scores[i];
            health += healths[i];
            Assert.False(fruit.activeSelf);
            Assert.Equal(score.ToString(), s.Menu.Score.text);
            Assert.Equal(health, s.Player.health);
        }
        Assert.Equal(new[] { true, true, true, true, true, true, true, true, true, true, false },
            s.Player.HealthyBar.Take(11).Select(b => b.activeSelf));
        Assert.Equal("30", GameObject.Find("ScoreUp(Clone)").GetComponentInChildren<UnityEngine.UI.Text>().text);
        Run(1.1f);
        // The first fruit's ScoreUp popup shows "30" and is gone after 1.1 s.
        Assert.Null(GameObject.Find("ScoreUp(Clone)"));
        s.Player.CongMau(10);
        EngineLoop.Frame(0.02f);
        // CongMau(10) on 10 health ends at 15 after a frame, so the result is not a plain sum.
        Assert.Equal(15, s.Player.health);
    }

    [Fact]
    public void HealthDrainsEveryThreeSecondsAndKillsAtZero()
    {
        var s = Play(1);
        s.Player.health = 2;
        Run(2);
        // Health 2 drops to 1 within 2 s and to 0 within 3 more, which sets checkdie, plays
        // playerdie_enemy and turns the whole bar off.
        Assert.Equal(1, s.Player.health);
        Assert.False(s.Player.checkdie);
        Run(3);
        Assert.Equal(0, s.Player.health);
        Assert.True(s.Player.checkdie);
        Assert.True(s.Player.Ani.GetCurrentAnimatorStateInfo(0).IsName("playerdie_enemy"));
        Assert.All(s.Player.HealthyBar, b => Assert.False(b.activeSelf));
    }

    [Fact]
    public void BossLevelsHideTheBarAndDoNotDrain()
    {
        var s = Play(4);
        Run(6);
        // On level 4 six seconds pass with no drain and the bar object stays hidden.
        Assert.Equal(10, s.Player.health);
        Assert.False(s.Player.helthbar.activeSelf);
    }

    [Fact]
    public void EveryTwoThousandPointsAddOneHeartOnce()
    {
        var s = Play(1);
        s.Menu.score = 1990;
        Touch(s.Player, s.Data.ItemsPrefab[0].Spawn(Vector3.zero));
        // 1990 + 30 = 2020 crosses 2000 and raises the saved heart count to 4; the next fruit
        // reaches 2050 without adding another, and memory is 1.
        Assert.Equal(4, PlayerPrefs.GetInt("heart"));
        Assert.Equal("4", s.Menu.Heart.text);
        Touch(s.Player, s.Data.ItemsPrefab[0].Spawn(Vector3.zero));
        Assert.Equal("2050", s.Menu.Score.text);
        Assert.Equal(4, PlayerPrefs.GetInt("heart"));
        Assert.Equal(1, PlayerPrefs.GetInt("memory"));
    }

    [Fact]
    public void EatingADinosaurFreezesTheGameThenResumesMounted()
    {
        var s = Play(1);
        s.Player.ID = 2;
        s.Player.SetBox(2);
        var dinosaur = Tagged("Rongthuong");
        Touch(s.Player, dinosaur);
        // Eating freezes time and play, protects the hero, stores one NumKlLua and plays eatKL.
        Assert.Equal(0, Time.timeScale);
        Assert.False(s.Player.isPlaying);
        Assert.True(s.Player.IsProtect);
        Assert.True(s.Player.Ani.GetCurrentAnimatorStateInfo(0).IsName("EatKLT"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumKlLua"));
        Assert.Contains(s.Sound.Sources, src => src.isPlaying && src.clip == s.Sound.eatKL);

        // Run keeps stepping frames while timeScale is 0, so the wait is counted in unscaled
        // frames: still frozen at 1.9 s, resumed by 2.1 s.
        Run(1.9f);
        Assert.Equal(0, Time.timeScale);
        Run(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(s.Player.isPlaying);
        Assert.False(s.Player.IsProtect);
        // After the freeze the hero is ID 1 with BoxRongThuong active, BoxRongLua off, and the
        // eaten object destroyed.
        Assert.Equal(1, s.Player.ID);
        Assert.True(s.Player.BoxRongThuong.activeSelf);
        Assert.False(s.Player.BoxRongLua.activeSelf);
        Assert.True(dinosaur == null);
    }

    [Theory]
    [InlineData("fire")]
    [InlineData("Monster")]
    [InlineData("stone")]
    public void HazardsAndMonstersUnmountInsteadOfKilling(string tag)
    {
        var s = Play(1);
        s.Player.ID = 1;
        s.Player.SetBox(1);
        Touch(s.Player, Tagged(tag));
        // Contact while mounted (ID 1) drops to ID 0 with BoxThuong and the vapda animation
        // instead of dying; after 0.6 s vap is false and Speed is 3.
        Assert.Equal(0, s.Player.ID);
        Assert.True(s.Player.BoxThuong.activeSelf);
        Assert.True(s.Player.Ani.GetCurrentAnimatorStateInfo(0).IsName("vapda"));
        Run(0.6f);
        Assert.False(s.Player.checkdie);
        Assert.False(s.Player.vap);
        Assert.Equal(3, s.Player.Speed);
    }

    [Theory]
    [InlineData("Monster", "playerdie_enemy")]
    [InlineData("fire", "playerdie_fire")]
    [InlineData("Lava", "playerdie_enemy")]
    [InlineData("boss", "playerdie_enemy")]
    public void ContactOnFootKillsOnceAndSpendsAHeart(string tag, string animation)
    {
        var s = Play(1);
        // haveboss is set so the boss tag also counts as a deadly contact.
        s.Player.haveboss = true;
        int ads = AdMobAndroid.interstitialsShown;
        Touch(s.Player, Tagged(tag));
        // The second contact must not kill again: the heart count drops to 2 once and is still 2
        // two seconds later.
        Touch(s.Player, Tagged(tag));
        Assert.True(s.Player.checkdie);
        Assert.True(s.Player.Ani.GetCurrentAnimatorStateInfo(0).IsName(animation));
        Run(1.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("heart"));
        Run(2);
        Assert.Equal(2, PlayerPrefs.GetInt("heart"));
        // After a death with hearts left the game shows an ad and opens Map without the GameOver
        // panel.
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.True(AdMobAndroid.interstitialsShown > ads);
        Assert.False(s.Player.GameOver.activeSelf);
    }

    [Fact]
    public void BossContactNeedsAnAwakeBossAndProtectionSaves()
    {
        var s = Play(4);
        Touch(s.Player, Tagged("boss"));
        // Boss contact does nothing without haveboss, and IsProtect still prevents death once
        // haveboss is set.
        Assert.False(s.Player.checkdie);
        s.Player.haveboss = true;
        s.Player.IsProtect = true;
        Touch(s.Player, Tagged("boss"));
        Assert.False(s.Player.checkdie);
    }

    [Fact]
    public void LastHeartShowsGameOverAndGoesBackToTheBlockStart()
    {
        PlayerPrefs.SetInt("heart", 1);
        PlayerPrefs.SetInt("score", 500);
        var s = Play(7);
        Touch(s.Player, Tagged("Monster"));
        Run(3.1f);
        Assert.True(s.Player.GameOver.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("heart"));
        Assert.Equal(0, PlayerPrefs.GetInt("score", -1));
        // Losing the last heart shows GameOver, resets hearts to 3 and score to 0, and moves level
        // 7 back to 5 while staying in GameScene.
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void GoalBanksTheCarriedItemsThenWalksOffToTheNextLevel()
    {
        var s = Play(2);
        s.Player.haveWepon = true;
        s.Player.ID = 2;
        s.Menu.score = 120;
        var start = s.Player.transform.position;
        Touch(s.Player, Tagged("win"));
        // Reaching the goal with a weapon and ID 2 banks one NumRiu, one NumKlLua and the score
        // 120, and stops play.
        Assert.Equal(1, PlayerPrefs.GetInt("NumRiu"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumKlLua"));
        Assert.Equal(120, PlayerPrefs.GetInt("score"));
        Assert.False(s.Player.isPlaying);
        Run(1);
        // The hero then walks right at about 2 per second; the level is still 2 after 1 s and
        // becomes 3 by 2.1 s, when Map opens.
        Assert.Equal(2, s.Player.transform.position.x - start.x, 1);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Run(1.1f);
        Assert.Equal(4, s.Player.transform.position.x - start.x, 1);
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
        Assert.Equal(10, s.Player.health);
    }
}
