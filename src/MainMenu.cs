/*
 * Wires the start button to reveal the choice panel. There, Continue loads the Map scene with
 * whatever PlayerPrefs already hold, while Newgame first overwrites them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Random = UnityEngine.Random;
using DG.Tweening;
using DG.Tweening.Core.Easing;
using UnityEngine.Events;

public class MainMenu : MonoBehaviour
{
    public Button btnstart, btnnewgame, btncontinue;
    public GameObject choose, Btnstart;
    private void Start()
    {
        Btnstart.SetActive(true);
        btnstart.onClick.AddListener(Choose);
        btncontinue.onClick.AddListener(Continue);
        btnnewgame.onClick.AddListener(Newgame);
        AdMobAndroid.hideBanner(false);
    }
    public void Choose()
    {
        Btnstart.SetActive(false);
        choose.SetActive(true);
    }
    public void Home()
    {
        choose.SetActive(false);
    }
    public void Continue()
    {
        SceneManager.LoadScene("Map");

    }
    public void Newgame()
    {
        // Writes the starting heart, score and level, and the item stocks under the same keys
        // ItemVK and ItemKL read, before Map loads.
        PlayerPrefs.SetInt("heart", 8888);
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("level", 1);

        //VuKhi

        PlayerPrefs.SetInt("NumRiu", 8888);
        PlayerPrefs.SetInt("NumBoomerang", 8888);

        //KyLuc

        PlayerPrefs.SetInt("NumKLThuong",8888);
        PlayerPrefs.SetInt("NumKlLua",8888);
        PlayerPrefs.SetInt("NumKLCat",8888);

        SceneManager.LoadScene("Map");
    }
}
