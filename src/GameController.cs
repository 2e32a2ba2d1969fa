/*
 * Builds one playable level at runtime from a JSON map stored under Resources. The map gives a
 * grid width and height plus a list of layers: the first three hold one id string per cell for
 * ground tiles, items and monsters, and the fourth holds polygon objects that become colliders.
 * Start reads the saved level number and calls LoadMap. LoadMap clears the old children, sets the
 * camera scroll limits, walks every cell, builds the colliders and then resets the player.
 * InitMap, InitItem and CreateMonster share the _pos field as a scratch position and read lv to
 * pick level-specific prefabs, and they parent every spawned object under this transform.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DG.Tweening;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Singleton-style scene controller: other scripts reach it through Instance, and Start drives the
/// first map load.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if two controllers exist it points at whichever woke last.
    /// </summary>
    public static GameController Instance;
    /// <summary>
    /// Grid size in cells, read from the map's "width" and "height" in LoadMap and used for the
    /// camera limits, for cell indexing and for the XML collider offset.
    /// </summary>
    public int Width;
    public int Height;
    public MeshRenderer Background, Background2;
    public MeshRenderer RiverMesh1;
    public MeshRenderer RiverMesh2;
    public Player Player;
    /// <summary>
    /// Level number used by the spawn methods to choose level-specific prefabs. Only Start sets it,
    /// so calling LoadMap with another level keeps the level-specific branches following lv and not
    /// the argument.
    /// </summary>
    public int lv;

    public Button btnSkip;

    public GameObject victory;
    private Vector2 center;
    private void Awake()
    {
        Instance = this;

    }

    void Start()
    {
        AdMobAndroid.hideBanner(false);
        btnSkip.onClick.AddListener(Skip);
        // Falls back to level 1 when no "level" key has been saved yet.
        lv = PlayerPrefs.GetInt("level",1);
        LoadMap(lv);
        AdMobAndroid.hideBanner(true);
    }

    public void Skip()
    {
        // Loads by scene name, so a scene called "MainMenu" must be in the build's scene list.
        SceneManager.LoadScene("MainMenu");
    }
    public void LoadMap(int level)
    {
        // Children from a previous map are recycled first so a reload does not stack new tiles on
        // old ones.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).Recycle();
        }
        
        // The path is built from the level number, so level 3 reads Resources/Maps/level3. If that
        // asset is absent, Load returns null and reading .text throws.
        string json = Resources.Load<TextAsset>("Maps/level" + level).text;
        
        JSONNode data = JSONNode.Parse(json);
        // Convert.ToInt32 throws a FormatException on non-numeric text, so the map must hold plain
        // integers here.
        Width = Convert.ToInt32(data["width"].Value);
        Height = Convert.ToInt32(data["height"].Value);
        // Cells are 0.56 units apart with centres at c * 0.56, so the map's right edge is Width *
        // 0.56 - 0.28. Max is the camera x at which the right edge of the view, half a view width
        // (orthographicSize * aspect) from its centre, meets that edge. Example: Width 40, size 5,
        // aspect 1.6 gives 22.4 - 8 - 0.28 = 14.12.
        GameObject.Find("Main Camera").GetComponent<CameraMove>().Max = Width * 0.56f - Camera.main.orthographicSize*Camera.main.aspect - 0.28f;
        // Same idea vertically: rows go downward, so the bottom edge is -(Height * 0.56 - 0.28).
        // Adding the half height orthographicSize gives the lowest camera y. Example: Height 20,
        // size 5 gives -(11.2 - 5 - 0.28) = -5.92. This value is static, while Max is set on the
        // camera found by name.
        CameraMove.MinValue = -(Height * 0.56f - Camera.main.orthographicSize - 0.28f);
        // Layers are used by position, not by name: indices 0 to 2 are cell grids and index 3 is
        // the object layer.
        JSONNode layers = data["layers"];
        for (int r = 0; r < Height; r++)
        {
            for (int c = 0; c < Width; c++)
            {
                // Each grid is one flat row-major array, so the cell at row r, column c sits at r
                // * Width + c. With Width 30, row 2, column 5 reads entry 65. All three layers are
                // read for a cell before moving on.
                InitMap(r, c, layers[0]["data"][r * Width + c].Value);
                InitItem(r, c, layers[1]["data"][r * Width + c].Value);
                CreateMonster(r, c, layers[2]["data"][r * Width + c].Value);
            }
        }

        // Colliders come from a separate object list rather than the cell grid, so they are built
        // once after every cell.
        CreateCollider(layers[3]["objects"]);
        // Runs last, after the tiles, items, monsters and colliders of the new map exist.
        Player.Instance.ResetPos();
    }

    /// <summary>
    /// Shared scratch position: each spawn method overwrites both components before spawning, so
    /// after LoadMap it holds the last non-empty cell's position.
    /// </summary>
    public Vector2 _pos;

    /// <summary>
    /// Maps a monster-layer id to an index in MonstersPrefab. "0" means empty, and ids with no
    /// branch spawn nothing. Ids "1" and "3" spawn only on levels 8 and 4, "25" picks index 10 on
    /// level 12 and 14 on every other level, and some branches add a fixed offset to the cell
    /// position.
    /// </summary>
    private void CreateMonster(int r, int c, string id)
    {
        if (id != "0")
        {
            // Column maps to x and row to negative y, so row 0 is the top. Example: r = 3, c = 5
            // gives (2.8, -1.68).
            _pos.y = -r * 0.56f;
            _pos.x = c * 0.56f;
            if (id == "8")
            {
                var p = DataController.Instance.MonstersPrefab[0].Spawn(_pos);
                p.transform.SetParent(transform);
            }
            else if (id == "9")
            {
                var p = DataController.Instance.MonstersPrefab[1].Spawn(_pos);
                p.transform.SetParent(transform);
            }
            else if(id=="1")
            {
                if (lv == 8)
                {
                    // The offset is added to the cell position, so this monster sits 0.4 units
                    // above its cell.
                    var p = DataController.Instance.MonstersPrefab[12].Spawn(_pos + new Vector2(0f,0.4f));
                    p.transform.SetParent(transform);
                }
            }else if (id == "3")
            {
                if (lv ==4)
                {
                    var p = DataController.Instance.MonstersPrefab[9].Spawn(_pos+new Vector2(0,-0.4f));
                    p.transform.SetParent(transform);
                }
            }
            else if (id == "24")
            {
                var p = DataController.Instance.MonstersPrefab[22].Spawn(_pos + new Vector2(0f, -0.05f));
                p.transform.SetParent(transform);
            }else if (id == "12")
            {
                var p = DataController.Instance.MonstersPrefab[2].Spawn(_pos);
                p.transform.SetParent(transform);
                
            }else if (id == "25")
            {
                // Both branches use the same offset, so only the prefab changes with the level.
                if (lv != 12)
                {
                    var p = DataController.Instance.MonstersPrefab[14].Spawn(_pos + new Vector2(0.3f, 0.5f));
                    p.transform.SetParent(transform);
                }
                else
                {
                    var p = DataController.Instance.MonstersPrefab[10].Spawn(_pos + new Vector2(0.3f, 0.5f));
                    p.transform.SetParent(transform);
                }
            }else if (id == "10")
            {
                var p = DataController.Instance.MonstersPrefab[3].Spawn(_pos);
                p.transform.SetParent(transform);
                
            }
            else if (id == "14")
            {
                var p = DataController.Instance.MonstersPrefab[20].Spawn(_pos);
                p.transform.SetParent(transform);
            }
            else if (id == "17")
            {
                var p = DataController.Instance.MonstersPrefab[5].Spawn(_pos);
                p.transform.SetParent(transform);
            }
            else if (id == "16")
            {
                var p = DataController.Instance.MonstersPrefab[4].Spawn(_pos);
                p.transform.SetParent(transform);
            }
            else if (id == "18")
            {
                var p = DataController.Instance.MonstersPrefab[21].Spawn(_pos);
                p.transform.SetParent(transform);
            }else if (id == "19")
            {
                var p = DataController.Instance.MonstersPrefab[8].Spawn(_pos);
                p.transform.SetParent(transform);
            }else if (id == "32")
            {
                var p = DataController.Instance.MonstersPrefab[11].Spawn(_pos);
                p.transform.SetParent(transform);
            }else if (id == "5")
            {
                var p = DataController.Instance.MonstersPrefab[13].Spawn(_pos);
                p.transform.SetParent(transform);
            }
            else if (id == "21")
            {
                var p = DataController.Instance.MonstersPrefab[15].Spawn(_pos+new Vector2(0f,0.2f));
                p.transform.SetParent(transform);
            }
            else if (id == "22")
            {
                var p = DataController.Instance.MonstersPrefab[16].Spawn(_pos);
                p.transform.SetParent(transform);
            }else if (id == "26")
            {
                var p = DataController.Instance.MonstersPrefab[24].Spawn(_pos);
                p.transform.SetParent(transform);
            }else if (id == "11")
            {
                var p = DataController.Instance.MonstersPrefab[17].Spawn(_pos);
                p.transform.SetParent(transform);
            }
            else if (id == "30")
            {
                var p = DataController.Instance.MonstersPrefab[18].Spawn(_pos);
                p.transform.SetParent(transform);
            }else if (id == "31")
            {
                var p = DataController.Instance.MonstersPrefab[23].Spawn(_pos+new Vector2(0f,0.1f));
                p.transform.SetParent(transform);
            }else if (id == "33")
            {
                var p = DataController.Instance.MonstersPrefab[19].Spawn(_pos);
                p.transform.SetParent(transform);
            }else if (id == "35")
            {
                var p = DataController.Instance.MonstersPrefab[7].Spawn(_pos);
                p.transform.SetParent(transform);
            }
        }
    }

    /// <summary>
    /// The tile id is 1-based into DataController.Tiles, so id "5" shows Tiles[4], and "0" leaves
    /// the cell empty. An id larger than the Tiles count throws an out-of-range exception.
    /// </summary>
    private void InitMap(int r, int c, string id)
    {
        if (id != "0")
        {
            _pos.y = -r * 0.56f;
            _pos.x = c * 0.56f;
            var tile = DataController.Instance.TilePrefab.Spawn(_pos);
            tile.transform.SetParent(transform);
            tile.GetComponent<SpriteRenderer>().sprite = DataController.Instance.Tiles[Convert.ToInt32(id) - 1];
            // The id is kept in the object name so a tile's source id can be read back from the
            // scene.
            tile.name = "Ground_" + id;
        }
    }

    /// <summary>
    /// Switches on the item-layer id string; ids with no case spawn nothing. One prefab can receive
    /// different names: ItemsPrefab[8] is named "riu" for ids 4, 7 and 23 on their levels but
    /// "Eggwepon" for id 43. Some cases spawn only on one level.
    /// </summary>
    private void InitItem(int r, int c, string id)
    {
        if (id != "0")
        {
            
            _pos.y = -r * 0.56f;
            _pos.x = c * 0.56f;
            switch (id)
            {
                case "1":
                    var apple=DataController.Instance.ItemsPrefab[0].Spawn(_pos);
                    apple.name = "apple";
                    apple.transform.SetParent(transform);
                    break;
                case "3":
                    // On level 8 id "3" becomes a different prefab with a raised offset; on every
                    // other level it spawns the "banana" prefab.
                    if (lv == 8)
                    {
                        var flower=DataController.Instance.ItemsPrefab[18].Spawn(_pos+new Vector2(0f,0.25f));
                        flower.name = "GroundbossFlower";
                        flower.transform.SetParent(transform);
                    }
                    else
                    {
                        var banana1=DataController.Instance.ItemsPrefab[1].Spawn(_pos);
                        banana1.name = "banana";
                        banana1.transform.SetParent(transform);
                    }

                    break;
                case "4":
                    if (lv == 8)
                    {
                        var riu8 = DataController.Instance.ItemsPrefab[8].Spawn(_pos);
                        riu8.name = "riu";
                        riu8.transform.SetParent(transform);
                    }
                    break;
                case "23":
                    if (lv == 16)
                    {
                        var riu16 = DataController.Instance.ItemsPrefab[8].Spawn(_pos);
                        riu16.name = "riu";
                        riu16.transform.SetParent(transform);
                    }
                    break;
                case "13":
                    if (lv == 12)
                    {
                        var lava12 = DataController.Instance.ItemsPrefab[14].Spawn(_pos);
                        lava12.name = "LavaTop";
                        lava12.transform.SetParent(transform);
                    }

                    break;
                // Spawns the same prefab and name as id "13" but on every level, while "13" spawns
                // only on level 12; "79" pairs with "14" the same way.
                case "78":
                    var lava14 = DataController.Instance.ItemsPrefab[14].Spawn(_pos);
                    lava14.name = "LavaTop";
                    lava14.transform.SetParent(transform);
                    break;
                // Level 4 swaps the meaning of this id: it gives "riu" there and "Boomer"
                // elsewhere, while id "8" gives "Boomer" only on level 4.
                case "7":
                    if (lv == 4)
                    {
                        var riu4 = DataController.Instance.ItemsPrefab[8].Spawn(_pos);
                        riu4.name = "riu";
                        riu4.transform.SetParent(transform);
                    }
                    else
                    {
                        var boom = DataController.Instance.ItemsPrefab[17].Spawn(_pos);
                        boom.name = "Boomer";
                        boom.transform.SetParent(transform);
                    }
                    break;
                case "8":
                    if (lv == 4)
                    {
                        var boom = DataController.Instance.ItemsPrefab[17].Spawn(_pos);
                        boom.name = "Boomer";
                        boom.transform.SetParent(transform);
                    }
                    break;
                case "27":
                    if (lv == 12)
                    {
                        var boom = DataController.Instance.ItemsPrefab[17].Spawn(_pos);
                        boom.name = "Boomer";
                        boom.transform.SetParent(transform);
                    }
                    break;
                case "14":
                    if (lv == 12)
                    {
                        var lava12 = DataController.Instance.ItemsPrefab[15].Spawn(_pos);
                        lava12.name = "LavaBot";
                        lava12.transform.SetParent(transform);
                    }
                    break;
                case "79":
                    var lava14b = DataController.Instance.ItemsPrefab[15].Spawn(_pos);
                    lava14b.name = "LavaBot";
                    lava14b.transform.SetParent(transform);
                    break;

                case "6":
                    var grape=DataController.Instance.ItemsPrefab[2].Spawn(_pos);
                    grape.name = "grape";
                    grape.transform.SetParent(transform);
                    break;
                case "5":
                    var orange=  DataController.Instance.ItemsPrefab[3].Spawn(_pos);
                    orange.name = "orange";
                    orange.transform.SetParent(transform);
                    break;
                // Three outcomes: index 13 raised 0.2 on level 4, index 19 on level 8, and the
                // "pineapple" prefab on all other levels.
                case "2":
                    if (lv == 4)
                    {
                        var boss = DataController.Instance.ItemsPrefab[13].Spawn(_pos+new Vector2(0f,0.2f));
                        boss.name = "Groundboss1";
                        boss.transform.SetParent(transform);
                    }else if (lv == 8)
                    {
                        var boss=  DataController.Instance.ItemsPrefab[19].Spawn(_pos);
                        boss.name = "plant2";
                        boss.transform.SetParent(transform);
                    }
                    else
                    {
                        var pineapple= DataController.Instance.ItemsPrefab[4].Spawn(_pos);
                        pineapple.name = "pineapple";
                        pineapple.transform.SetParent(transform);
                    }
                    break;
                case "52":
                    var ronglua= DataController.Instance.ItemsPrefab[6].Spawn(_pos);
                    ronglua.name = "Trungronglua";
                    ronglua.transform.SetParent(transform);
                    break;
                case "53":
                    var rongthuong= DataController.Instance.ItemsPrefab[5].Spawn(_pos);
                    rongthuong.name = "Trungrongthuong";
                    rongthuong.transform.SetParent(transform);
                    break;
                case "40":
                    var clouupdown= DataController.Instance.ItemsPrefab[25].Spawn(_pos);
                    clouupdown.name = "cloudupdown";
                    clouupdown.transform.SetParent(transform);
                    break;
                case "41":
                    var cloudup= DataController.Instance.ItemsPrefab[24].Spawn(_pos);
                    cloudup.name = "cloudy";
                    cloudup.transform.SetParent(transform);
                    break;
                case "42":
                    var cloudown= DataController.Instance.ItemsPrefab[26].Spawn(_pos);
                    cloudown.name = "cloudown";
                    cloudown.transform.SetParent(transform);
                    break;
                case "51":
                    var trungrongcat= DataController.Instance.ItemsPrefab[7].Spawn(_pos);
                    trungrongcat.name = "TrungRongCat";
                    trungrongcat.transform.SetParent(transform);
                    break;
                case "43":
                    var Eggwepon= DataController.Instance.ItemsPrefab[8].Spawn(_pos);
                    Eggwepon.name = "Eggwepon";
                    Eggwepon.transform.SetParent(transform);
                    break;
                case "44":
                    var hideKLC= DataController.Instance.ItemsPrefab[29].Spawn(_pos);
                    hideKLC.name = "hideKLC";
                    hideKLC.transform.SetParent(transform);
                    break;
                case "45":
                    var hideKLL= DataController.Instance.ItemsPrefab[30].Spawn(_pos);
                    hideKLL.name = "hideKLL";
                    hideKLL.transform.SetParent(transform);
                    break;
                case "46":
                    var hideKLT= DataController.Instance.ItemsPrefab[31].Spawn(_pos);
                    hideKLT.name = "hideKLT";
                    hideKLT.transform.SetParent(transform);
                    break;
                // Picks one of six prefabs by level, each with its own offset from the cell.
                // Levels not listed here, such as 4, 8, 12 and 16, spawn nothing for this id.
                case "38":
                    if (lv == 1||lv==2||lv==10)
                    {
                        var win=DataController.Instance.ItemsPrefab[9].Spawn(_pos+new Vector2(-1.25f,1.35f)) ;
                        win.name = "win";
                        win.transform.SetParent(transform);
                        
                    }
                    else if (lv == 3)
                    {
                        var win=DataController.Instance.ItemsPrefab[20].Spawn(_pos+new Vector2(-0.25f,0.15f));
                        win.name = "wincat";
                        win.transform.SetParent(transform);
                        
                    }else if(lv==5||lv==11)
                    {
                        var win=DataController.Instance.ItemsPrefab[23].Spawn(_pos+new Vector2(0.3f,-0.2f));
                        win.name = "winvolcano";
                        win.transform.SetParent(transform);
                    }else if (lv == 9 || lv == 13)
                    {
                        var win=DataController.Instance.ItemsPrefab[27].Spawn(_pos+new Vector2(-0.8f,0.25f));
                        win.name = "wincloud";
                        win.transform.SetParent(transform);
                    }else if (lv == 6 ||lv==7)
                    {
                        var win=DataController.Instance.ItemsPrefab[21].Spawn(_pos+new Vector2(0.3f,1.4f));
                        win.name = "winforest";
                        win.transform.SetParent(transform);
                    }else if (lv == 14 || lv == 15)
                    {
                        var win=DataController.Instance.ItemsPrefab[22].Spawn(_pos+new Vector2(0.3f,0.1f));
                        win.name = "winice";
                        win.transform.SetParent(transform);
                    }
                    break;
                case "49":
                    var protect= DataController.Instance.ItemsPrefab[16].Spawn(_pos);
                    protect.name = "TrungProtect";
                    protect.transform.SetParent(transform);
                    break;
                case "56":
                    var hide= DataController.Instance.ItemsPrefab[32].Spawn(_pos);
                    hide.name = "HideTrungProtect";
                    hide.transform.SetParent(transform);
                    break;
                case "48":
                    var vantruot= DataController.Instance.ItemsPrefab[10].Spawn(_pos);
                    vantruot.name = "vantruot";
                    vantruot.transform.SetParent(transform);
                    break;
                case "71":
                    var tree1= DataController.Instance.ItemsPrefab[11].Spawn(_pos+new Vector2(0,-0.25f));
                    tree1.name = "sandtop";
                    tree1.transform.SetParent(transform);
                    break;
                case "88":
                    var tree2= DataController.Instance.ItemsPrefab[12].Spawn(_pos+new Vector2(0,-0.25f));
                    tree2.name = "sandbot";
                    tree2.transform.SetParent(transform);
                    break;
            }
        }
    }

    /// <summary>
    /// Turns each entry of the object layer into a child GameObject. Entries with a "polygon" array
    /// get a PolygonCollider2D built from their points. The "cat" property decides whether that
    /// collider is a trigger or solid ground.
    /// </summary>
    private void CreateCollider(JSONNode objects)
    {
        foreach (JSONNode item in objects.Childs)
        {
            GameObject collider = new GameObject();
            collider.transform.SetParent(transform);
            List<Vector2> points = new List<Vector2>();
            // Parsed with the invariant culture so a decimal point reads the same on devices whose
            // locale uses a comma.
            float x = (float) Convert.ToDouble(item["x"].Value, CultureInfo.InvariantCulture);
            float y = (float) Convert.ToDouble(item["y"].Value, CultureInfo.InvariantCulture);
            if (item["polygon"] != null)
            {
                collider.name = "polygon";
                PolygonCollider2D polygonCollider2D=collider.AddComponent<PolygonCollider2D>();
                string cat = item["properties"]["cat"].Value;
                // A non-empty "cat" value makes a trigger tagged "cat"; an empty one makes solid
                // ground handled by a PlatformEffector2D.
                if (cat.Length > 0)
                {
                    polygonCollider2D.isTrigger = true;
                    polygonCollider2D.tag = "cat";
                }
                else
                {
                    // The effector acts only on colliders flagged usedByEffector, so this flag is
                    // set along with adding the component.
                    polygonCollider2D.usedByEffector = true;
                    collider.AddComponent<PlatformEffector2D>();
                    collider.tag = "Ground";
                }
                foreach (JSONNode item1 in item["polygon"].Childs)
                {
                    // Points are relative to the object's x and y, scaled down by 100, with y
                    // negated to match the downward row mapping. Example: (150, 50) becomes (1.5,
                    // -0.5).
                    points.Add(new Vector2((float) Convert.ToDouble(item1["x"].Value, CultureInfo.InvariantCulture) / 100f,-(float) Convert.ToDouble(item1["y"].Value, CultureInfo.InvariantCulture) / 100f));
                }

                polygonCollider2D.points = points.ToArray();
                // Same scale and y flip for the origin, shifted by half a cell (0.28) because
                // tiles are centred on their grid points. Example: x = 112, y = 56 gives (0.84,
                // -0.28).
                collider.transform.localPosition = new Vector3(x / 100 -0.28f, -y / 100 + 0.28f);
                collider.layer = LayerMask.NameToLayer("Ground");
            }
        }
    }
    /// <summary>
    /// Alternative source for the same colliders: reads every "object" in every "objectgroup" under
    /// "map" and builds a PolygonCollider2D for each one that has a "polygon" child.
    /// </summary>
    private void CreateCollider(XmlDocument xDoc)
    {
        XmlNodeList nodeObject = xDoc.SelectSingleNode("map").SelectNodes("objectgroup");
        foreach (XmlNode objectGroup in nodeObject)
        {
            foreach (XmlNode item in objectGroup.SelectNodes("object"))
            {
                float x = (float) Convert.ToDouble(item.Attributes["x"].Value, CultureInfo.InvariantCulture);
                float y = (float) Convert.ToDouble(item.Attributes["y"].Value, CultureInfo.InvariantCulture);
                if (item.SelectSingleNode("polygon") != null)
                {
                    GameObject collider = new GameObject();

                    var polyCollider = collider.AddComponent<PolygonCollider2D>();
                    List<Vector2> points = new List<Vector2>();
                    // The points attribute is space-separated "x,y" pairs, with empty entries
                    // dropped. Example: "10,20 5,-3" gives (0.1, -0.2) and (0.05, 0.03).
                    foreach (string point in item.SelectSingleNode("polygon").Attributes["points"].Value.Split(" "
                        .ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] _point = point.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        points.Add(new Vector2(Convert.ToSingle(_point[0], CultureInfo.InvariantCulture) / 100,
                            -1f * Convert.ToSingle(_point[1], CultureInfo.InvariantCulture) / 100));
                    }

                    polyCollider.points = points.ToArray();
                    // Unlike the JSON overload, x and y are shifted by half the map size (0.5 *
                    // Width * 0.56 and 0.5 * Height * 0.56) before scaling, then moved by fixed
                    // constants.
                    collider.transform.localPosition =
                        new Vector3((x - 0.5f * Width * 0.56f) / 100,
                            -1 * (y - 0.5f * Height * 0.56f) / 100) + new Vector3(0.54f, 0.27f)-new Vector3(0.052f,0.052f);
                    collider.layer = LayerMask.NameToLayer("Ground");
                }
            }
        }
    }

    /// <summary>
    /// Only writes "Press" to the Unity console.
    /// </summary>
    public void OnPress()
    {
        print("Press");
    }
}
