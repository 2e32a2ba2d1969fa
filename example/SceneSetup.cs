/*
 * Build makes the Prefabs holder first, then each scene root with Make, fills the script fields
 * from outside, and switches the roots on in one last pass. Children made with Child, Box or
 * Prefab are switched on right away. They stay inactive in hierarchy while their root is off, so
 * no Awake or OnEnable fires during wiring. The Prefabs holder is never switched on, so prefab
 * scripts never run; only copies made from them do, since those are made without a parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for GameScene: builds the objects that the scene holds, wired as the scene
/// wires them. Each object is built inactive and switched on once its fields are set, so Awake
/// sees them as it would in Unity. Prefabs live under an inactive holder, as assets outside the
/// scene.
/// </summary>
public class SceneSetup
{
    /// <summary>
    /// Entry i tags prefab Item i, so the 33 entries give 33 item prefabs in this order, and a
    /// repeated tag gives separate prefabs that share it.
    /// </summary>
    public static readonly string[] ItemTags =
    {
        "apple", "banana", "grape", "orange", "pineapple", "Rongthuong", "Ronglua", "Rongcat", "wepon", "win",
        "vantruot", "Untagged", "Untagged", "boss", "Lava", "Lava", "Untagged", "boomerang", "boss", "boss",
        "win", "win", "win", "win", "cloudmove", "cloudmove", "cloudmove", "win", "Untagged", "Rongcat",
        "Ronglua", "Rongthuong", "Untagged",
    };
    public const int MonsterCount = 25;

    public GameObject Prefabs, Weapon;
    public Camera Camera;
    public DataController Data;
    public GameController Game;
    public Player Player;
    public MenuController Menu;
    public ManagerSound Sound;
    public ManagerItemBonus Bonus;

    /// <summary>
    /// Starts switched off, so components added to it get no Awake or OnEnable until it and every
    /// parent are on.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// The Button is added last, once the button object is on. With no parent, as for Skip, it
    /// awakens at once; under the menu root, which is still off, it waits for Build's final pass.
    /// </summary>
    public static Button MakeButton(string name, Transform parent)
    {
        var go = Make(name, parent);
        go.AddComponent<Image>();
        Make("Label", go.transform).AddComponent<Text>().gameObject.SetActive(true);
        go.SetActive(true);
        return go.AddComponent<Button>();
    }

    /// <summary>
    /// Every prefab gets a sprite and a trigger box, so each spawned copy has a Collider2D to hand
    /// to OnTriggerEnter2D. Switching it on here does not make it active in hierarchy, because the
    /// Prefabs parent stays off.
    /// </summary>
    GameObject Prefab(string name, string tag)
    {
        var go = Make(name, Prefabs.transform, tag);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.SetActive(true);
        return go;
    }

    public static SceneSetup Build()
    {
        var s = new SceneSetup();
        s.Prefabs = Make("Prefabs");

        var camera = Make("Main Camera", null, "MainCamera");
        s.Camera = camera.AddComponent<Camera>();
        var cameraMove = camera.AddComponent<CameraMove>();
        cameraMove.speed = 5;
        cameraMove.sang = new Color(0.5f, 0.8f, 1f);
        cameraMove.toi = new Color(0.1f, 0.1f, 0.2f);

        var data = Make("DataController");
        s.Data = data.AddComponent<DataController>();
        s.Data.TilePrefab = s.Prefab("Tile", "Untagged");
        s.Data.ScoreUp = s.Prefab("ScoreUp", "Untagged");
        // ScoreController.Init finds its Text with GetComponentInChildren, which reaches this
        // Score child on an active copy; on the inactive prefab itself that lookup gives null.
        s.Data.ScoreUp.AddComponent<ScoreController>();
        Make("Score", s.Data.ScoreUp.transform).AddComponent<Text>().gameObject.SetActive(true);
        s.Data.ItemsPrefab = new List<GameObject>();
        for (int i = 0; i < ItemTags.Length; i++) s.Data.ItemsPrefab.Add(s.Prefab("Item" + i, ItemTags[i]));
        s.Data.MonstersPrefab = new List<GameObject>();
        for (int i = 0; i < MonsterCount; i++)
        {
            var monster = s.Prefab("Monster" + i, "Monster");
            monster.AddComponent<Rigidbody2D>();
            monster.AddComponent<Animator>();
            // anim points at this prefab's own Animator; when the prefab is cloned, references to
            // the original's own components are mapped onto the copy's.
            monster.AddComponent<enemy>().anim = monster.GetComponent<Animator>();
            s.Data.MonstersPrefab.Add(monster);
        }

        var game = Make("GameController");
        s.Game = game.AddComponent<GameController>();
        s.Game.btnSkip = MakeButton("Skip", null);
        s.Game.victory = Make("Victory");

        var hero = Make("Player", null, "Player");
        s.Player = hero.AddComponent<Player>();
        s.Game.Player = s.Player;
        cameraMove.player = hero;
        s.Player.Rigd = hero.AddComponent<Rigidbody2D>();
        s.Player.Ani = hero.AddComponent<Animator>();
        // A mask with only the Ground layer's bit: the layer table gives Ground as 8, so 1 << 8 =
        // 256.
        s.Player.LayerCheck = 1 << LayerMask.NameToLayer("Ground");
        s.Player.jumpForce = 500;
        s.Player.health = 10;
        s.Player.GroundCheck = Child(hero, "GroundCheck").transform;
        s.Player.GroundCheckThu = Child(hero, "GroundCheckThu").transform;
        s.Player.GroundCheckCat = Child(hero, "GroundCheckCat").transform;
        s.Player.GroundCheckThuong = Child(hero, "GroundCheckThuong").transform;
        s.Player.GroundCheckVantruot = Child(hero, "GroundCheckVantruot").transform;
        // Non-trigger boxes tagged Player; of these, only BoxThuong gets a Head child with a
        // circle collider.
        s.Player.BoxThuong = Box(hero, "BoxThuong", "Player", false);
        Child(s.Player.BoxThuong, "Head").AddComponent<CircleCollider2D>();
        s.Player.BoxRongThuong = Box(hero, "BoxRongThuong", "Player", false);
        s.Player.BoxRongLua = Box(hero, "BoxRongLua", "Player", false);
        s.Player.BoxRongCat = Box(hero, "BoxRongCat", "Player", false);
        s.Player.BoxVantruot = Box(hero, "BoxVantruot", "Player", false);
        s.Player.BoxNone = Child(hero, "BoxNone");
        s.Player.animator = Child(hero, "Sprite");
        s.Player.animator.AddComponent<SpriteRenderer>();
        // The attack box is switched off straight after Child switched it on. The hero root is
        // still off, so neither step calls OnEnable or OnDisable.
        s.Player.KL3bullet = Box(hero, "CatAttack", "playerwepon", true);
        s.Player.KL3bullet.SetActive(false);
        s.Player.helthbar = Child(hero, "HealthBar");
        s.Player.HealthyBar = new List<GameObject>();
        // Fifteen bars, Bar0 to Bar14, are kept in this order in HealthyBar.
        for (int i = 0; i < 15; i++) s.Player.HealthyBar.Add(Child(s.Player.helthbar, "Bar" + i));
        s.Player.GameOver = Make("GameOver");
        // Weapon and bullet prefabs sit under the Prefabs holder like the items, so their scripts
        // run only in spawned copies; Weapon is a second handle to the same prefab.
        s.Weapon = s.Player.weapon = s.Prefab("Riu", "playerwepon");
        s.Player.bommer = s.Prefab("Boomerang", "boomerangPlayer");
        s.Player.KL1bullet = s.Prefab("KL1bullet", "playerwepon");
        s.Player.KL2bullet = s.Prefab("KL2bullet", "playerwepon");

        var menu = Make("MenuController");
        s.Menu = menu.AddComponent<MenuController>();
        s.Menu.Home = Make("Home", menu.transform);
        Make("Setting", s.Menu.Home.transform);
        s.Menu.Level = Make("Level", menu.transform);
        s.Menu.Game = Make("Game", menu.transform);
        s.Menu.Control = Make("Control", menu.transform);
        s.Menu.Pause = Make("Pause", menu.transform);
        s.Menu.Heart = Child(menu, "Heart").AddComponent<Text>();
        s.Menu.Score = Child(menu, "Score").AddComponent<Text>();
        s.Menu.btnPause = MakeButton("Pause", menu.transform);
        s.Menu.btnHome = MakeButton("Home", menu.transform);
        s.Menu.btnContinue = MakeButton("Continue", menu.transform);

        var sound = Make("ManagerSound");
        s.Sound = sound.AddComponent<ManagerSound>();
        s.Sound.Backgound = sound.AddComponent<AudioSource>();
        s.Sound.Sources = new List<AudioSource> { sound.AddComponent<AudioSource>(), sound.AddComponent<AudioSource>() };
        s.Sound.eat = new AudioClip { name = "eat" };
        s.Sound.eatKL = new AudioClip { name = "eatKL" };
        s.Sound.fire = new AudioClip { name = "fire" };
        s.Sound.hit = new AudioClip { name = "hit" };
        s.Sound.jump = new AudioClip { name = "jump" };

        var bonus = Make("ManagerItemBonus");
        s.Bonus = bonus.AddComponent<ManagerItemBonus>();
        s.Bonus.LsBonus = new List<int> { 0, 0, 0 };
        s.Bonus.Background = Child(bonus, "Background").AddComponent<Image>();

        // Of the menu panels, only Game and Control are switched on, and they still count as
        // inactive until the menu root joins the final pass; Home, Level and Pause start hidden.
        s.Menu.Game.SetActive(true);
        s.Menu.Control.SetActive(true);
        // The roots switch on in this order, so their Awake and OnEnable calls run camera first
        // and bonus last. A lookup by name in one Awake finds only roots already switched on.
        // Victory and GameOver are not in the list and stay off.
        foreach (var root in new[] { camera, data, game, hero, menu, sound, bonus }) root.SetActive(true);
        return s;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = Make(name, parent.transform);
        go.SetActive(true);
        return go;
    }

    /// <summary>A switched-on child with a box collider and that tag, as the hero's hit boxes are.</summary>
    static GameObject Box(GameObject parent, string name, string tag, bool trigger)
    {
        var go = Child(parent, name);
        go.tag = tag;
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }
}
