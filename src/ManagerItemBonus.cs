/*
 * Keeps one persistent holder for the slot list LsBonus, which ItemKL fills at index 1 and ItemVK
 * at index 2, with 0 meaning empty. Awake first picks the background from the stored level, then
 * keeps the first instance across scene loads and destroys any later one. SetValueBonus refunds
 * one unit of the item held in slot 1 and writes _ID there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerItemBonus : MonoBehaviour
{
    public static ManagerItemBonus Ins;
    /// <summary>
    /// Needs at least three entries, since index 2 is read directly.
    /// </summary>
    public List<int> LsBonus; //1:KyLuc - 2:VuKhi - 3:Skill - 4:Potion
    public Image Background;
    public Color bg;
    public Sprite land, fire, sand, ice1, ice2, forest, cloud, afterglow, fire2;
    private void Awake()
    {
        // Level defaults to 1 when unset; levels 4, 8, 12 and 16 hide the image, and a level
        // outside 1 to 16 leaves the sprite as assigned in the scene.
        if (PlayerPrefs.GetInt("level", 1) == 1 || PlayerPrefs.GetInt("level", 1) == 2 || PlayerPrefs.GetInt("level", 1) == 10)
        {
            Background.sprite = land;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 3)
        {
            Background.sprite = sand;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 4)
        {
            Background.enabled = false;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 6)
        {
            Background.sprite = afterglow;
        }

        else if (PlayerPrefs.GetInt("level", 1) == 7)
        {
            Background.sprite = forest;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 8)
        {
            Background.enabled = false;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 9 || PlayerPrefs.GetInt("level", 1) == 13)
        {
            Background.sprite = cloud;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 11)
        {
            Background.sprite = fire2;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 12)
        {
            Background.enabled = false;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 5)
        {
            Background.sprite = fire;
        }
        else if (PlayerPrefs.GetInt("level", 1) == 14)
        {
            Background.sprite = ice1;

        }
        else if (PlayerPrefs.GetInt("level", 1) == 15)
        {
            Background.sprite = ice2;

        }
        else if (PlayerPrefs.GetInt("level", 1) == 16)
        {
            Background.enabled = false;
        }


        // The background is set before this check, so a duplicate also changes its own image
        // before it is destroyed.
        if (Ins)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Ins = this;
        }
    }
    int NumKLCat;
    int NumKlLua;
    int NumKLThuong;
    /// <summary>
    /// Counts are re-read from PlayerPrefs first. Only a non-empty slot 1 changes anything: its ID
    /// is refunded once and _ID is stored with no decrement. With slot 1 holding 2 and Lua at 0, a
    /// call with 3 leaves Lua at 1 and the slot at 3.
    /// </summary>
    public void SetValueBonus(int _ID)
    {

        NumKLCat = PlayerPrefs.GetInt("NumKLCat", 0);
        NumKlLua = PlayerPrefs.GetInt("NumKlLua", 0);
        NumKLThuong = PlayerPrefs.GetInt("NumKLThuong", 0);
        if (ManagerItemBonus.Ins != null)
        {
            if (ManagerItemBonus.Ins.LsBonus[1] != 0)
            {
                int dataTmp = ManagerItemBonus.Ins.LsBonus[1];
                switch (dataTmp)
                {
                    case 1:
                        NumKLThuong += 1;
                        PlayerPrefs.SetInt("NumKLThuong", NumKLThuong);
                        break;
                    case 2:
                        NumKlLua += 1;
                        PlayerPrefs.SetInt("NumKlLua", NumKlLua);
                        break;
                    case 3:
                        NumKLCat += 1;
                        PlayerPrefs.SetInt("NumKLCat", NumKLCat);
                        break;
                    default:
                        break;
                }
                ManagerItemBonus.Ins.LsBonus[1] = _ID;

            }
        }

    }
}
