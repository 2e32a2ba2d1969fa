/*
 * Drives enemy components through trigger messages and fixed 0.02 s frames to check how each enemy
 * kind starts moving, dies and breaks. Every test gets its enemies from Spawn, which loads level 1
 * into the shared field s on first use, clones the first monster prefab at (5, 0), sets its kind
 * and breakstone prefab, and runs one frame. Touch delivers OnTriggerEnter2D with a tagged trigger
 * object, so each test decides which collisions happen and in what order. Player fields such as ID
 * and IsProtect are set directly to reach the states that change the outcome.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Engine
{
    /// <summary>
    /// Filled on the first Spawn and reused by later Spawn calls in the same test, because xUnit
    /// creates a fresh instance for each test. Tests also read Player and Sound from it.
    /// </summary>
    SceneSetup s;

    enemy Spawn(enemy.Enemy kind)
    {
        // Only the first call loads level 1, so later enemies join the same scene instead of
        // replacing it.
        s = s ?? Play(1);
        var e = s.Data.MonstersPrefab[0].Spawn(new Vector3(5, 0)).GetComponent<enemy>();
        // Kind and breakstone are assigned before the frame below, so the enemy's first frame
        // already runs with them.
        e.monster = kind;
        // The prefab sits outside the scene, so Count("breakstone") in later tests sees only
        // pieces made when something breaks.
        e.breakstone = Prefab(s, "Break", "breakstone");
        EngineLoop.Frame(0.02f);
        return e;
    }

    [Fact]
    public void ActiveZoneStartsEachKind()
    {
        var snail = Spawn(enemy.Enemy.snail);
        EngineLoop.Frame(0.02f);
        // A snail stays still until it touches an Active trigger; one frame after contact it moves
        // left at 0.3.
        Assert.Equal(Vector2.zero, snail.Rigd.velocity);
        Touch(snail, Tagged("Active"));
        EngineLoop.Frame(0.02f);
        Assert.Equal(-0.3f, snail.Rigd.velocity.x, 4);

        var raven = Spawn(enemy.Enemy.raven);
        Touch(raven, Tagged("Active"));
        // Started at x 5, so after 5 s the raven is 9 to 13 units further left, partway along its
        // path.
        Run(5);
        Assert.InRange(raven.transform.position.x, -8, -4);
        Run(5.1f);
        // At 10.1 s it sits exactly 22.5 left of its start at y -1.15, which shows the path has
        // ended and holds there.
        Assert.Equal(new Vector3(5 - 22.5f, -1.15f), raven.transform.position);

        var kangaroo = Spawn(enemy.Enemy.kangaroo);
        Touch(kangaroo, Tagged("Active"));
        // The kangaroo waits about a second: still at 0.9 s, jumping with (-4, 10) by 1.1 s.
        Run(0.9f);
        Assert.Equal(Vector2.zero, kangaroo.Rigd.velocity);
        Run(0.2f);
        Assert.Equal(new Vector2(-4, 10), kangaroo.Rigd.velocity);

        var frog = Spawn(enemy.Enemy.ech);
        Touch(frog, Tagged("Active"));
        EngineLoop.Frame(0.02f);
        Assert.Equal(2, frog.Rigd.gravityScale);
        Assert.Equal(new Vector2(-1.4f, 4), frog.Rigd.velocity);
        Assert.True(frog.anim.GetCurrentAnimatorStateInfo(0).IsName("echjump"));

        var stone = Spawn(enemy.Enemy.bigstone);
        Touch(stone, Tagged("Active"));
        // A bigstone gets gravity 2 on contact itself, without waiting for a frame.
        Assert.Equal(2, stone.Rigd.gravityScale);
    }

    [Fact]
    public void WeaponOrBoomerangKillsUpsideDownAndStopsItsPath()
    {
        var raven = Spawn(enemy.Enemy.raven);
        Touch(raven, Tagged("Active"));
        Run(1);
        Touch(raven, Tagged("playerwepon"));
        Assert.False(raven.live);
        // A killed enemy flips upside down, drops its collider, and is thrown up and right with
        // gravity 4 while the hit sound plays.
        Assert.Equal(Quaternion.Euler(0, 0, 180), raven.transform.rotation);
        Assert.Equal(4, raven.Rigd.gravityScale);
        Assert.False(raven.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(new Vector2(4, 7), raven.Rigd.velocity);
        Assert.Contains(s.Sound.Sources, src => src.isPlaying && src.clip == s.Sound.hit);
        var at = raven.transform.position;
        Run(1);
        // The transform stays where it was hit for another second, so the path no longer moves it.
        Assert.Equal(at, raven.transform.position);

        var snail = Spawn(enemy.Enemy.snail);
        // A boomerang kills even an enemy that never touched an Active trigger.
        Touch(snail, Tagged("boomerangPlayer"));
        Assert.False(snail.live);
        Assert.Equal(4, snail.Rigd.gravityScale);

        var kangaroo = Spawn(enemy.Enemy.kangaroo);
        Touch(kangaroo, Tagged("Active"));
        Touch(kangaroo, Tagged("playerwepon"));
        var snake = Spawn(enemy.Enemy.snake);
        snake.OnTriggerExit2D(Tagged("Active").GetComponent<Collider2D>());
        Touch(snake, Tagged("boomerangPlayer"));
        Run(4.1f);
        // The kangaroo was killed right after activation; 4.1 s later its pending jump of (-4, 10)
        // has not replaced the death velocity.
        Assert.Equal(new Vector2(4, 7), kangaroo.Rigd.velocity);
        Assert.Equal(4, snake.Rigd.gravityScale);
    }

    [Fact]
    public void StonesBreakOnlyForAMountedHeroOrABoomerang()
    {
        var stone = Spawn(enemy.Enemy.stone);
        Touch(stone, Tagged("playerwepon"));
        EngineLoop.Frame(0.02f);
        // Unity's overloaded equality makes a destroyed object compare equal to null, so this
        // shows the stone still exists while Player.ID is 0.
        Assert.True(stone != null);
        // With ID 2 the same weapon hit destroys the stone and leaves one breakstone piece.
        s.Player.ID = 2;
        Touch(stone, Tagged("playerwepon"));
        EngineLoop.Frame(0.02f);
        Assert.True(stone == null);
        Assert.Equal(1, Count("breakstone"));

        s.Player.ID = 0;
        var big = Spawn(enemy.Enemy.bigstone);
        // A boomerang breaks a bigstone even with ID back at 0, adding the second piece.
        Touch(big, Tagged("boomerangPlayer"));
        EngineLoop.Frame(0.02f);
        Assert.True(big == null);
        Assert.Equal(2, Count("breakstone"));
    }

    [Fact]
    public void ProtectedHeroShattersWhatHisHitBoxTouches()
    {
        var snail = Spawn(enemy.Enemy.snail);
        Touch(snail, s.Player.BoxThuong);
        EngineLoop.Frame(0.02f);
        // Touching BoxThuong does nothing while the hero is unprotected.
        Assert.True(snail.live);
        s.Player.IsProtect = true;
        Touch(snail, s.Player.BoxThuong);
        EngineLoop.Frame(0.02f);
        Assert.True(snail == null);

        s.Player.ID = 1;
        // With ID 1 and SetBox(1), BoxRongThuong shatters a snail in the same way, and each
        // shatter adds a breakstone piece.
        s.Player.SetBox(1);
        var next = Spawn(enemy.Enemy.snail);
        Touch(next, s.Player.BoxRongThuong);
        EngineLoop.Frame(0.02f);
        Assert.True(next == null);
        Assert.Equal(2, Count("breakstone"));
    }

    [Fact]
    public void CatAttackKillsWhatItTouches()
    {
        var snail = Spawn(enemy.Enemy.snail);
        s.Player.ID = 3;
        s.Player.SetBox(3);
        s.Player.AttackDown();
        EngineLoop.Frame(0.02f);
        // With ID 3 the attack activates KL3bullet a frame later instead of throwing a weapon;
        // touching it gives the same dying fall as a weapon hit.
        Assert.True(s.Player.KL3bullet.activeSelf);
        Touch(snail, s.Player.KL3bullet);
        Assert.False(snail.live);
        Assert.Equal(4, snail.Rigd.gravityScale);
    }
}
