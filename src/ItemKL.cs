/*
 * Tracks three consumable items whose counts live in PlayerPrefs, shows each count on its button,
 * and lets one of them at a time occupy slot 1 of ManagerItemBonus.Ins.LsBonus, using ID 1 for
 * Thuong, 2 for Lua and 3 for Cat. A click with stock spends one and goes through SetValueBonus.
 * That call refunds whatever item held the slot before, then either takes the slot or, on a second
 * click of the same item, clears it. A click at zero stock goes through SetValueBonus2, and only
 * if that item was spent earlier. SetText re-reads all counts from PlayerPrefs, so each change is
 * saved before it is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemKL : MonoBehaviour
{
    /// <summary>
    /// Working copies of the stored counts; SetText overwrites them from PlayerPrefs, so a change
    /// not saved first is lost.
    /// </summary>
    int NumKLCat;
    int NumKlLua;
    int NumKLThuong;
    public Button KLCat, KLLua, KLTHuong;

    public GameObject player;

    /// <summary>
    /// Set when the matching item is spent and cleared only by a later zero-stock click, which lets
    /// that click still hand the slot back.
    /// </summary>
    bool isCatClick;
    bool isLuaClick;
    bool isThuongClick;

    void Start()
    {
        SetText();
        KLCat.onClick.AddListener(KLCatOnClick);
        KLTHuong.onClick.AddListener(KLThuongOnClick);
        KLLua.onClick.AddListener(KLLuaOnClick);
    }
    void SetText()
    {

        // Key names here must match the ones MainMenu.Newgame and ManagerItemBonus write, or the
        // counts read as 0.
        NumKLCat = PlayerPrefs.GetInt("NumKLCat", 0);
        NumKlLua = PlayerPrefs.GetInt("NumKlLua", 0);
        NumKLThuong = PlayerPrefs.GetInt("NumKLThuong", 0);
        // Each button's first child must hold a Text component; a count of 4 shows as X4.
        KLCat.gameObject.transform.GetChild(0).GetComponent<Text>().text = "X" + NumKLCat.ToString() ;
        KLTHuong.gameObject.transform.GetChild(0).GetComponent<Text>().text = "X" + NumKLThuong.ToString();
        KLLua.gameObject.transform.GetChild(0).GetComponent<Text>().text = "X" +  NumKlLua.ToString();
    }
    public void KLCatOnClick()
    {
        // Without the bonus manager there is no slot to fill or clear, so the click spends nothing.
        if (ManagerItemBonus.Ins == null) return;
        if (NumKLCat > 0)
        {
            isCatClick = true;
            NumKLCat--;
            PlayerPrefs.SetInt("NumKLCat", NumKLCat);
            if (PlayerShopAnimation.Ins != null)
            {
                PlayerShopAnimation.Ins.PlayKLCat();
            }
            SetText();
            // Trace with Cat at 5 and an empty slot: this click leaves 4 and puts 3 in the slot;
            // clicking Lua next refunds Cat to 5 and moves 2 into the slot.
            SetValueBonus(3);

        }
        else
        {
            // Zero stock: with Cat at 1, a first click leaves 0 and slots 3; a second lands here,
            // refunds Cat to 1 and empties the slot through SetValueBonus2.
            if (isCatClick)
            {
                isCatClick = false;
                SetValueBonus2(3);
            }
        }
    }
    public void KLLuaOnClick()
    {
        if (ManagerItemBonus.Ins == null) return;
        if (NumKlLua > 0)
        {
            isLuaClick = true;
            NumKlLua--;
            PlayerPrefs.SetInt("NumKlLua", NumKlLua);
            SetText();
            if (PlayerShopAnimation.Ins != null)
            {
                PlayerShopAnimation.Ins.PlayKLLua();
            }
            SetValueBonus(2);


        }
        else
        {
            if (isLuaClick)
            {
                isLuaClick = false;
                SetValueBonus2(2);
            }
        }
    }
    public void KLThuongOnClick()
    {
        if (ManagerItemBonus.Ins == null) return;
        if (NumKLThuong > 0)
        {
            isThuongClick = true;
            NumKLThuong--;
            PlayerPrefs.SetInt("NumKLThuong", NumKLThuong);
            if (PlayerShopAnimation.Ins != null)
            {
                PlayerShopAnimation.Ins.PlayKLThuong();
            }
            SetText();
            SetValueBonus(1);


        }
        else
        {
            if (isThuongClick)
            {
                isThuongClick = false;
                SetValueBonus2(1);

            }
        }
    }

    /// <summary>
    /// Handles a zero-stock click. It works like SetValueBonus, but a repeat of the slotted ID
    /// refunds only one, since no unit was spent on this click; a different or empty slot takes _ID
    /// here with no decrement.
    /// </summary>
    void SetValueBonus2(int _ID)
    {
        print(_ID);
        if (ManagerItemBonus.Ins != null)
        {
            // Zero means the slot is empty; any other value is the ID slotted by an earlier click.
            if (ManagerItemBonus.Ins.LsBonus[1] != 0)
            {
                int dataTmp = ManagerItemBonus.Ins.LsBonus[1];
                print("Chay vao dau " + dataTmp);
                if (_ID != dataTmp)
                {

                    switch (dataTmp)
                    {
                        case 1:
                            NumKLThuong += 1;
                            PlayerPrefs.SetInt("NumKLThuong", NumKLThuong);
                            SetText();
                            break;
                        case 2:
                            NumKlLua += 1;
                            PlayerPrefs.SetInt("NumKlLua", NumKlLua);
                            SetText();
                            break;
                        case 3:
                            NumKLCat += 1;
                            PlayerPrefs.SetInt("NumKLCat", NumKLCat);
                            SetText();
                            break;
                        default:
                            break;
                    }
                    // The previous item has had its unit back, so the slot can now hold the newly
                    // clicked one.
                    ManagerItemBonus.Ins.LsBonus[1] = _ID;
                }
                else
                {
                    print("Chay vao day " + dataTmp);
                    switch (dataTmp)
                    {
                        case 1:
                            NumKLThuong += 1;
                            PlayerPrefs.SetInt("NumKLThuong", NumKLThuong);
                            SetText();
                            break;
                        case 2:
                            NumKlLua += 1;
                            PlayerPrefs.SetInt("NumKlLua", NumKlLua);
                            SetText();
                            break;
                        case 3:
                            NumKLCat += 1;
                            PlayerPrefs.SetInt("NumKLCat", NumKLCat);
                            SetText();
                            break;
                        default:
                            break;
                    }
                    if (PlayerShopAnimation.Ins != null)
                    {
                        PlayerShopAnimation.Ins.PlayDefault();
                    }
                    // The slot is emptied and the pose reset, so the item no longer counts as
                    // chosen.
                    ManagerItemBonus.Ins.LsBonus[1] = 0;
                }

            }
            else
            {
                ManagerItemBonus.Ins.LsBonus[1] = _ID;
            }

        }
        else
        {
            ManagerItemBonus.Ins.LsBonus = CreateList(0, 0, 0);
            ManagerItemBonus.Ins.LsBonus[1] = _ID;
        }
    }
    /// <summary>
    /// Runs after a click has already spent one unit of _ID. If a different item holds the slot,
    /// that item gets one back and _ID takes its place; if _ID itself holds it, the refund is two
    /// and the slot is cleared; an empty slot simply takes _ID.
    /// </summary>
    void SetValueBonus(int _ID)
    {

        print(_ID);
        if (ManagerItemBonus.Ins != null)
        {
            if (ManagerItemBonus.Ins.LsBonus[1] != 0)
            {
                int dataTmp = ManagerItemBonus.Ins.LsBonus[1];
                print("Chay vao dau " + dataTmp);
                if (_ID != dataTmp)
                {

                    switch (dataTmp)
                    {
                        case 1:
                            NumKLThuong += 1;
                            PlayerPrefs.SetInt("NumKLThuong", NumKLThuong);
                            SetText();
                            break;
                        case 2:
                            NumKlLua += 1;
                            PlayerPrefs.SetInt("NumKlLua", NumKlLua);
                            SetText();
                            break;
                        case 3:
                            NumKLCat += 1;
                            PlayerPrefs.SetInt("NumKLCat", NumKLCat);
                            SetText();
                            break;
                        default:
                            break;
                    }
                    ManagerItemBonus.Ins.LsBonus[1] = _ID;
                }
                else
                {
                    print("Chay vao day " + dataTmp);
                    switch (dataTmp)
                    {
                        case 1:
                            // Two units: one for the earlier click that slotted this item and one
                            // for the click just made, so Cat goes 5, 4, then back to 5 over two
                            // clicks.
                            NumKLThuong += 2;
                            PlayerPrefs.SetInt("NumKLThuong", NumKLThuong);
                            SetText();
                            break;
                        case 2:
                            NumKlLua += 2;
                            PlayerPrefs.SetInt("NumKlLua", NumKlLua);
                            SetText();
                            break;
                        case 3:
                            NumKLCat += 2;
                            PlayerPrefs.SetInt("NumKLCat", NumKLCat);
                            SetText();
                            break;
                        default:
                            break;
                    }
                    if (PlayerShopAnimation.Ins != null)
                    {
                        PlayerShopAnimation.Ins.PlayDefault();
                    }
                    ManagerItemBonus.Ins.LsBonus[1] = 0;
                }

            }
            else
            {
                ManagerItemBonus.Ins.LsBonus[1] = _ID;
            }

        }
        else
        {
            // CreateList(0, 0, 0) yields three entries, enough for index 1 to exist.
            ManagerItemBonus.Ins.LsBonus = CreateList(0, 0, 0);
            ManagerItemBonus.Ins.LsBonus[1] = _ID;
        }


    }
    /// <summary>
    /// Wraps the params array in a new List so a literal list can be built in one call.
    /// </summary>
    List<T> CreateList<T>(params T[] values)
    {
        return new List<T>(values);
    }
}
