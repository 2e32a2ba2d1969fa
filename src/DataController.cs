/*
 * Singleton that, on Awake, reads the saved level and loads that level's tile sprites, and spawns
 * floating score popups while updating the menu score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DataController : MonoBehaviour
{

    public static DataController Instance;
    public Sprite[] Tiles;
    public int level ;
    public GameObject TilePrefab, CoinPrefab,Stone1,SecretBox,CoinEffect,StoneBreak,CoinUp,ScoreUp,win1;

    public List<GameObject> MonstersPrefab;
    public List<GameObject> ItemsPrefab;
    public List<GameObject> SandPrefab;



    void Awake()
    {

       Instance = this; level = PlayerPrefs.GetInt("level", 1);
       LoadData(level);
    }

    public void LoadData(int map)
    {
        // Loads all sprites under a Resources folder named from the map number, e.g. map 3 loads
        // "Maps/tiled3"; level defaults to 1 when nothing is saved.
        Tiles = Resources.LoadAll<Sprite>("Maps/tiled" + map);
    }

    public void CreateScoreUp(Vector2 pos, int score)
    {
        GameObject scoreup = ScoreUp.Spawn(pos);
        scoreup.GetComponent<ScoreController>().Init(score);
        MenuController.Instance.SetScore(score);
       
    }


}
