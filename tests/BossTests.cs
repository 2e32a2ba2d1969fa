/*
 * Each test builds one boss scene and steps the clock, then checks what the boss did. BuildBoss,
 * BuildBoss4 and BuildFlower each call Play with a level, give a new object its components,
 * prefabs and health, activate it and run one 0.02 s frame. The tests then act through Touch,
 * SendMessage and direct field changes, and advance time with Run. The checks cover health,
 * animator states, bullet and effect counts, saved PlayerPrefs values and the active scene's name.
 * Each builder replaces the shared field s, so a test reads only the scene it built itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BossTests : Engine
{
    /// <summary>
    /// The scene from the latest Play call, so tests can reach the player, menu and game objects
    /// after building a boss.
    /// </summary>
    SceneSetup s;

    /// <summary>
    /// The boss starts at (10, 2). Each bullet prefab gets a distinct last string, which Count
    /// later looks up, so the three shot kinds are counted apart.
    /// </summary>
    BossManager BuildBoss(BossManager.Boss kind)
    {
        s = Play(4);
        var go = SceneSetup.Make("Boss");
        go.transform.position = new Vector3(10, 2);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<CircleCollider2D>();
        var boss = go.AddComponent<BossManager>();
        boss.ani = go.AddComponent<Animator>();
        // The animator starts disabled so the test can check that the hero leaving the trigger
        // turns it back on.
        boss.ani.enabled = false;
        boss.boss = kind;
        boss.Maxhealthboss = 100;
        boss.bullet = Prefab(s, "Bullet", "danboss");
        boss.Boss2bullet = Prefab(s, "Boss2bullet", "danboss2");
        boss.Boss2bullet2 = Prefab(s, "Boss2bullet2", "danboss3");
        boss.BossDieEffect = Prefab(s, "Effect", "effect");
        go.SetActive(true);
        // One frame lets Start run on the new behaviours, since EngineLoop.Frame calls Start only
        // for enabled, active behaviours that have not started yet.
        EngineLoop.Frame(0.02f);
        return boss;
    }

    [Fact]
    public void Boss1AttacksAfterTheHeroLeavesAndTakesDamageByForm()
    {
        var boss = BuildBoss(BossManager.Boss.Boss1);
        // A weapon touch before the hero leaves the trigger is expected to leave health at 100.
        Touch(boss, Tagged("playerwepon"));
        Assert.Equal(100, boss.healthboss);

        // The hero leaving the trigger is simulated by sending OnTriggerExit2D with the player's
        // BoxThuong collider.
        boss.SendMessage("OnTriggerExit2D", s.Player.BoxThuong.GetComponent<Collider2D>());
        // The timings stack: the attack state shows by 1.1 s, Boss1_100 and haveboss by 4.1 s, and
        // one danboss shot by 6.2 s.
        Run(1.1f);
        Assert.True(boss.ani.enabled);
        Assert.True(boss.ani.GetCurrentAnimatorStateInfo(0).IsName("Boss1_attack"));
        Run(3);
        Assert.True(boss.ani.GetCurrentAnimatorStateInfo(0).IsName("Boss1_100"));
        Assert.True(s.Player.haveboss);
        Run(2.1f);
        Assert.Equal(1, Count("danboss"));

        // Damage depends on the hit and the player's ID: at ID 0 a weapon takes 10 (100 to 90), at
        // ID 1 it takes 20 (90 to 70), and a boomerang takes 15 (70 to 55).
        Touch(boss, Tagged("playerwepon"));
        Assert.Equal(90, boss.healthboss);
        Assert.True(boss.ani.GetCurrentAnimatorStateInfo(0).IsName("Boss1_hit"));
        s.Player.ID = 1;
        Touch(boss, Tagged("playerwepon"));
        Assert.Equal(70, boss.healthboss);
        Touch(boss, Tagged("boomerangPlayer"));
        Assert.Equal(55, boss.healthboss);
    }

    [Fact]
    public void BossDeathBanksRewardsAndOpensTheNextLevel()
    {
        var boss = BuildBoss(BossManager.Boss.Boss1);
        boss.SendMessage("OnTriggerExit2D", s.Player.BoxThuong.GetComponent<Collider2D>());
        Run(4.1f);
        s.Player.haveWepon = true;
        s.Player.ID = 3;
        s.Menu.score = 700;
        // Five weapon hits at ID 3 must empty 100 health.
        for (int i = 0; i < 5; i++) Touch(boss, Tagged("playerwepon"));
        // The extra frame runs the end-of-frame destroy queue, so the boss's shots are gone before
        // Count is checked.
        EngineLoop.Frame(0.02f);
        Assert.False(boss.GetComponent<SpriteRenderer>().enabled);
        Assert.False(s.Player.isPlaying);
        Assert.Equal(0, Count("danboss"));
        // By 3.7 s after death, five effects have appeared and the rewards are saved. The level
        // goes from 4 to 5, but the scene is still GameScene until one more second passes.
        Run(3.7f);
        Assert.Equal(5, Count("effect"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumRiu"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumKLCat"));
        Assert.Equal(700, PlayerPrefs.GetInt("score"));
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Run(1);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Boss2FiresThenMovesToItsNextSlot()
    {
        var boss = BuildBoss(BossManager.Boss.Boss2);
        boss.SendMessage("OnTriggerExit2D", s.Player.BoxThuong.GetComponent<Collider2D>());
        Run(1.1f);
        Assert.True(boss.GetComponent<SpriteRenderer>().enabled);
        Run(8);
        Assert.Equal(2, Count("danboss"));
        Assert.Equal(1, Count("danboss2"));
        Run(7);
        Assert.Equal(new Vector3(6, 0.5f), boss.transform.position);
        boss.healthboss = 50;
        Run(9);
        Assert.Equal(1, Count("danboss3"));
    }

    /// <summary>
    /// The boss is built at level 16 with its sprite hidden, so the test can check that the Active
    /// touch shows it. BossBullet lists the small shot first and the big shot second.
    /// </summary>
    Boss4 BuildBoss4()
    {
        s = Play(16);
        var go = SceneSetup.Make("Boss4");
        go.AddComponent<SpriteRenderer>().enabled = false;
        go.AddComponent<CircleCollider2D>();
        var boss = go.AddComponent<Boss4>();
        boss.ani = go.AddComponent<Animator>();
        boss.Maxhealthboss4 = 20;
        boss.BossDieEffect = Prefab(s, "Effect", "effect");
        boss.BossBullet = new List<GameObject> { Prefab(s, "Shot", "danboss"), Prefab(s, "BigShot", "danboss2") };
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return boss;
    }

    [Fact]
    public void Boss4WakesOnceAndFiresInFiveShotCycles()
    {
        var boss = BuildBoss4();
        // Two Active touches are made so the later counts show the boss woke only once.
        Touch(boss, Tagged("Active"));
        Touch(boss, Tagged("Active"));
        Assert.True(boss.GetComponent<SpriteRenderer>().enabled);
        Assert.True(s.Player.haveboss);
        Run(3.1f);
        Assert.True(boss.ani.GetCurrentAnimatorStateInfo(0).IsName("boss4_100"));
        Run(4);
        // Four small shots and one big shot make up one five-shot cycle.
        Assert.Equal(4, Count("danboss"));
        Assert.Equal(1, Count("danboss2"));
        // After its cycle the boss is expected somewhere with x between -6 and -0.5.
        Assert.InRange(boss.transform.position.x, -6, -0.5f);
    }

    [Fact]
    public void Boss4DeathShowsTheVictoryPanel()
    {
        var boss = BuildBoss4();
        Touch(boss, Tagged("Active"));
        Run(3.1f);
        s.Player.haveBoomerang = true;
        // A weapon hit and a boomerang hit must together clear 20 health, and the collider goes
        // off at once.
        Touch(boss, Tagged("playerwepon"));
        Touch(boss, Tagged("boomerangPlayer"));
        Assert.False(boss.GetComponent<CircleCollider2D>().enabled);
        int shots = Count("danboss");
        Run(3.1f);
        Assert.True(s.Game.victory.activeSelf);
        // The shot count recorded at death must not grow, so no shots are fired after death; the
        // level stays 16.
        Assert.Equal(shots, Count("danboss"));
        Assert.Equal(1, PlayerPrefs.GetInt("NumBoomerang"));
        Assert.Equal(16, PlayerPrefs.GetInt("level"));
    }

    /// <summary>
    /// Three child flowers share one material built from S2 ("normal"), start with colliders off,
    /// and each shoots the Seed prefab, which carries FlowerBullet.
    /// </summary>
    BossFlower BuildFlower()
    {
        s = Play(8);
        var go = SceneSetup.Make("BossFlower");
        var flower = go.AddComponent<BossFlower>();
        flower.S1 = new Shader { name = "flash" };
        flower.S2 = new Shader { name = "normal" };
        flower.Maxhealthbossflow = 30;
        flower.BossDieEffect = Prefab(s, "Effect", "effect");
        var material = new Material(flower.S2);
        var bullet = Prefab(s, "Seed", "danboss");
        bullet.AddComponent<FlowerBullet>();
        var parts = new GameObject[3];
        var animators = new Animator[3];
        for (int i = 0; i < 3; i++)
        {
            parts[i] = SceneSetup.Make("Flower" + i, go.transform);
            parts[i].AddComponent<SpriteRenderer>().sharedMaterial = material;
            parts[i].AddComponent<CircleCollider2D>().enabled = false;
            animators[i] = parts[i].AddComponent<Animator>();
            parts[i].AddComponent<BossFlowerChild>().Bossbullet = bullet;
            parts[i].SetActive(true);
        }
        (flower.Flower1s, flower.Flower2s, flower.Flower3s) = (parts[0], parts[1], parts[2]);
        (flower.Flower1, flower.Flower2, flower.Flower3) = (animators[0], animators[1], animators[2]);
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return flower;
    }

    [Fact]
    public void FlowersTakeTurnsAndShoot()
    {
        var flower = BuildFlower();
        Touch(flower, Tagged("Active"));
        Touch(flower, Tagged("Active"));
        Assert.True(flower.Flower1.GetCurrentAnimatorStateInfo(0).IsName("BossFlower_100"));
        Run(3.1f);
        Assert.True(flower.Flower1s.GetComponent<CircleCollider2D>().enabled);
        Assert.True(flower.Flower1.GetCurrentAnimatorStateInfo(0).IsName("BossFlower100_attack"));
        Run(3.3f);
        Assert.True(flower.Flower1.GetCurrentAnimatorStateInfo(0).IsName("BossFlowerOpen"));
        // Seven seeds are expected about 6.4 s after waking.
        Assert.Equal(7, Count("danboss"));
        Run(3);
        Assert.False(flower.Flower1s.GetComponent<CircleCollider2D>().enabled);
        Run(2);
        // When the first flower's turn ends, id moves to 1 and the second flower starts its idle
        // state.
        Assert.Equal(1, flower.id);
        Assert.True(flower.Flower2.GetCurrentAnimatorStateInfo(0).IsName("BossFlower_100"));
        Assert.Equal(0, s.Player.dem);
    }

    [Fact]
    public void HitsOnAFlowerReachTheParentAndKillIt()
    {
        var flower = BuildFlower();
        // A hit on a child flower reaches the parent: health goes from 30 to 20 and the shader
        // switches to "flash" for under 0.6 s.
        Touch(flower.Flower2s.GetComponent<BossFlowerChild>(), Tagged("playerwepon"));
        Assert.Equal(20, flower.healthbossflow);
        Assert.Equal("flash", flower.material.shader.name);
        Run(0.6f);
        Assert.Equal("normal", flower.material.shader.name);

        s.Player.ID = 1;
        // At ID 1, a boomerang and a weapon hit must clear the remaining 20, which hides all three
        // flowers.
        Touch(flower.Flower3s.GetComponent<BossFlowerChild>(), Tagged("boomerangPlayer"));
        Touch(flower.Flower1s.GetComponent<BossFlowerChild>(), Tagged("playerwepon"));
        Assert.False(flower.Flower1s.activeSelf || flower.Flower2s.activeSelf || flower.Flower3s.activeSelf);
        Run(3.7f);
        Assert.Equal(1, PlayerPrefs.GetInt("NumKLThuong"));
        // The level goes from 8 to 9, and the Map scene follows one second later.
        Assert.Equal(9, PlayerPrefs.GetInt("level"));
        Run(1);
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FlowerBulletFallsAlongItsLegThenGoes()
    {
        s = Play(8);
        // With dem set to 4, the seed is expected at (-1.5, -2) after about a second.
        s.Player.dem = 4;
        var seed = Tagged("danboss", "Seed");
        seed.AddComponent<FlowerBullet>();
        EngineLoop.Frame(0.02f);
        Run(1.02f);
        Assert.Equal(new Vector3(-1.5f, -2), seed.transform.position);
        Run(2.1f);
        // As with Unity objects, comparing with null is expected to be true once the seed has been
        // destroyed.
        Assert.True(seed == null);
    }
}
