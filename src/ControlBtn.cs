/*
 * Wires the play and back buttons at start: play routes through the loading scene toward the game
 * scene, back opens the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ControlBtn : MonoBehaviour
{
    public Button BtnPlay, BtnBack;

    void Start()
    {

        BtnPlay.onClick.AddListener(BtnPlayOnClick);
        BtnBack.onClick.AddListener(BtnBackOnClick);
    }
    public void BtnPlayOnClick()
    {

        Loading.NameScene = "GameScene";
        SceneManager.LoadScene("LoadScene");

    }

    public void BtnBackOnClick()
    {

        SceneManager.LoadScene("MainMenu");

    }


}
