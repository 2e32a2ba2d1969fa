/*
 * Drives the game's scene parts through an engine test harness. Each test builds objects with
 * SceneSetup, advances time with EngineLoop.Frame or Run, and asserts on sprites, positions, flags
 * and object lifetime. The eggs, shield, camera, sort-layer helper, hint trigger, coin effect and
 * raven are each checked from a fresh Play call, which supplies the player and camera. Destroyed
 * objects are detected with Unity's overloaded == null, which is true once an object has been
 * destroyed.
 */
using UnityEngine;
using Xunit;

public class PartsTests : Engine
{
    /// <summary>
    /// Builds an egg at (2,1) whose item prefab is Dinosaur tagged Rongthuong. It then runs one
    /// frame so the egg's start-up code has run before any touch is simulated.
    /// </summary>
    EggScript BuildEgg(SceneSetup s)
    {
        var go = SceneSetup.Make("Egg");
        go.transform.position = new Vector3(2, 1);
        go.AddComponent<SpriteRenderer>();
        // Zero gravity keeps the egg at (2,1) across frames, so the spawn positions asserted below
        // are exact.
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        var egg = go.AddComponent<EggScript>();
        egg.Egg = new Sprite { name = "egg" };
        egg.BreakEgg = new Sprite { name = "broken" };
        egg.item = Prefab(s, "Dinosaur", "Rongthuong");
        go.GetComponent<SpriteRenderer>().sprite = egg.Egg;
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return egg;
    }

    [Fact]
    public void WeaponCracksThenBreaksTheEggIntoItsItem()
    {
        var s = Play(1);
        var egg = BuildEgg(s);
        var axe = Tagged("playerwepon");
        // The first weapon hit only cracks the egg: its sprite swaps to the broken one, the weapon
        // is destroyed and the player's NumWepon drops to -1.
        Touch(egg, axe);
        EngineLoop.Frame(0.02f);
        Assert.Equal("broken", egg.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(axe == null);
        Assert.Equal(-1, s.Player.NumWepon);

        // A second weapon hit on the cracked egg destroys it and spawns its Dinosaur item at the
        // egg's own position.
        Touch(egg, Tagged("playerwepon"));
        EngineLoop.Frame(0.02f);
        Assert.True(egg == null);
        Assert.Equal(new Vector3(2, 1), GameObject.Find("Dinosaur(Clone)").transform.position);
    }

    [Fact]
    public void BoomerangOrLandingBreaksTheEggAtOnce()
    {
        var s = Play(1);
        var egg = BuildEgg(s);
        var boomerang = Tagged("boomerangPlayer");
        // Unlike a weapon, a boomerang breaks the egg in one hit and is left alive itself.
        Touch(egg, boomerang);
        EngineLoop.Frame(0.02f);
        Assert.True(egg == null);
        Assert.True(boomerang != null);
        Assert.Equal(1, Count("Rongthuong"));

        egg = BuildEgg(s);
        // Landing on Ground also breaks the egg at once, and the item appears 0.15 above it, at
        // (2, 1.15). Contains is used because two Rongthuong objects exist by now.
        Touch(egg, Tagged("Ground"));
        EngineLoop.Frame(0.02f);
        Assert.True(egg == null);
        Assert.Equal(2, Count("Rongthuong"));
        Assert.Contains(GameObject.FindGameObjectsWithTag("Rongthuong"), d => d.transform.position == new Vector3(2, 1.15f));
    }

    [Fact]
    public void HiddenEggShowsWhenTheHeroLeavesItGoingUp()
    {
        var s = Play(1);
        var egg = BuildEgg(s);
        var sprite = egg.GetComponent<SpriteRenderer>();
        // With the sprite cleared, leaving the trigger reveals the egg only when the hero is
        // moving up. The first exit happens before any upward velocity is set, so the egg stays
        // hidden. OnTriggerExit2D is called directly, so no frame is needed.
        sprite.sprite = null;
        egg.OnTriggerExit2D(s.Player.BoxThuong.GetComponent<Collider2D>());
        Assert.Null(sprite.sprite);
        // An upward velocity of y = 2 makes the next exit restore the Egg sprite.
        s.Player.Rigd.velocity = new Vector2(0, 2);
        egg.OnTriggerExit2D(s.Player.BoxThuong.GetComponent<Collider2D>());
        Assert.Equal("egg", sprite.sprite.name);
    }

    [Fact]
    public void ShieldProtectsForTenSecondsWhileFollowingThenDriftsAway()
    {
        var s = Play(1);
        var shield = SceneSetup.Make("Shield");
        shield.AddComponent<ItemsScript>();
        shield.SetActive(true);
        EngineLoop.Frame(0.02f);
        // The shield protects the player as soon as its first frame has run.
        Assert.True(s.Player.IsProtect);
        Run(1);
        // While following, the shield sits one unit left of and one unit above the hero. Moving
        // the hero to (3,1) therefore puts the shield at (2,2).
        Assert.Equal(new Vector3(-1, 2), shield.transform.position);
        s.Player.transform.position = new Vector3(3, 1);
        Run(1);
        Assert.Equal(new Vector3(2, 2), shield.transform.position);
        // Eight more seconds make ten in total, after which IsProtect and Tien are both cleared.
        Run(8);
        Assert.False(s.Player.IsProtect);
        Assert.False(s.Player.Tien);
        Run(1);
        // Once released, the shield drifts upward about five units from y = 2 in the next second.
        // The check is to one decimal place.
        Assert.Equal(2 + 5, shield.transform.position.y, 1);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(4)]
    public void CameraBackgroundDependsOnTheLevel(int level)
    {
        var s = Play(level);
        var move = s.Camera.GetComponent<CameraMove>();
        // Level 1 expects the sang color, and level 4 expects the toi color.
        Assert.Equal(level == 1 ? move.sang : move.toi, s.Camera.backgroundColor);
    }

    [Fact]
    public void CameraFollowsOnlyToTheRightAndStopsAtMax()
    {
        var s = Play(1);
        var camera = s.Camera.transform;
        camera.GetComponent<CameraMove>().Max = 8;
        s.Player.transform.position = new Vector3(4, 1);
        Run(0.2f);
        float x = camera.position.x;
        Assert.InRange(x, 3.1f, 6);
        // Moving the hero left of the camera leaves the camera's x unchanged, because it only
        // follows to the right.
        s.Player.transform.position = new Vector3(0, 1);
        Run(0.5f);
        Assert.Equal(x, camera.position.x);
        // A hero far right at x = 30 drives the camera to Max = 8 without passing it, while z
        // stays at -10.
        s.Player.transform.position = new Vector3(30, 1);
        Run(3);
        Assert.Equal(8, camera.position.x, 2);
        Assert.True(camera.position.x <= 8);
        Assert.Equal(-10, camera.position.z, 2);
    }

    [Fact]
    public void SmallParts()
    {
        var s = Play(1);
        var root = SceneSetup.Make("Root");
        var rootRender = root.AddComponent<MeshRenderer>();
        var child = SceneSetup.Make("Child", root.transform);
        var grandchild = SceneSetup.Make("Grandchild", child.transform);
        grandchild.AddComponent<MeshRenderer>();
        root.AddComponent<ChangeSortLayer>().SortLayerName = "Front";
        // Root is activated last, so the whole tree becomes active together with its
        // ChangeSortLayer component.
        foreach (var go in new[] { grandchild, child, root }) go.SetActive(true);

        var hint = SceneSetup.Make("Hint");
        var hidden = SceneSetup.Make("Secret");
        hint.AddComponent<hoanguoc>().quainguoc = hidden;
        hint.SetActive(true);
        // A Monster touching the hint leaves the hidden object inactive; only the player's
        // BoxThuong reveals it.
        Touch(hint.GetComponent<hoanguoc>(), Tagged("Monster"));
        Assert.False(hidden.activeSelf);
        Touch(hint.GetComponent<hoanguoc>(), s.Player.BoxThuong);
        Assert.True(hidden.activeSelf);

        var effect = Prefab(s, "CoinEffect");
        effect.AddComponent<CoinEffect>();
        var coin = effect.Spawn(Vector3.zero);
        // Hide deactivates the spawned coin, and the next Spawn hands back that same instance
        // instead of creating another.
        coin.GetComponent<CoinEffect>().Hide();
        Assert.False(coin.activeSelf);
        Assert.Same(coin, effect.Spawn(Vector3.one));

        // After a frame, the descendant MeshRenderer is on "Front", while the renderer on the root
        // itself keeps "Default".
        EngineLoop.Frame(0.02f);
        Assert.Equal("Front", grandchild.GetComponent<MeshRenderer>().sortingLayerName);
        Assert.Equal("Default", rootRender.sortingLayerName);
    }

    [Fact]
    public void RavenFliesItsSixPointsAndTurnsAtWaypointsTwoAndThree()
    {
        Play(1);
        var go = SceneSetup.Make("Raven");
        go.AddComponent<raven>();
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        // The times add up after the first frame. At 2.7 s the raven has not turned; by 3.9 s it
        // faces (0,90,0), by 5.7 s it faces (0,0,90), and by 8.2 s it has reached its end point
        // (-5,1).
        Run(2.7f);
        Assert.Equal(Vector3.zero, go.transform.rotation.eulerAngles);
        Run(1.2f);
        Assert.Equal(new Vector3(0, 90, 0), go.transform.rotation.eulerAngles);
        Run(1.8f);
        Assert.Equal(new Vector3(0, 0, 90), go.transform.rotation.eulerAngles);
        Run(2.5f);
        Assert.Equal(new Vector3(-5, 1), go.transform.position);
    }
}
