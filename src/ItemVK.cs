/*
 * Uses the same slot scheme as ItemKL for two weapons, Riu as ID 1 and Boomerang as ID 2, in slot
 * 2 of ManagerItemBonus.Ins.LsBonus. Counts are kept in PlayerPrefs and shown on each button's
 * first child Text. A click with stock spends one, plays that weapon's Animator state and calls
 * SetValueBonus. A zero-stock click calls SetValueBonus2, and only if the flag from an earlier
 * spend is still set. Clearing the slot returns the Animator to WeponShopNone, the state Start
 * also plays.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemVK : MonoBehaviour
{
    int NumRiu;
    int NumBoomerang;
    public Button Riu, Boomerang;
    public Animator Ani;
    public GameObject wepon;

    /// <summary>
    /// Set true on a spend and reset only when a zero-stock click releases the slot.
    /// </summary>
    public bool isRiuClick;
    public bool isBoomerClick;

    void Start()
    {
        SetText();
        Riu.onClick.AddListener(RiuOnClick);
        Boomerang.onClick.AddListener(BoomerangOnClick);
        Ani.Play("WeponShopNone");
    }
    void SetText()
    {

        // Counts are re-read here, so every change is saved with SetInt before SetText runs.
        NumRiu = PlayerPrefs.GetInt("NumRiu", 0);
        NumBoomerang = PlayerPrefs.GetInt("NumBoomerang", 0);
        Riu.gameObject.transform.GetChild(0).GetComponent<Text>().text = "X" + NumRiu.ToString();
        Boomerang.gameObject.transform.GetChild(0).GetComponent<Text>().text = "X" + NumBoomerang.ToString() ;

    }
    public void RiuOnClick()
    {
        // Without the bonus manager there is no slot to fill or clear, so the click spends nothing.
        if (ManagerItemBonus.Ins == null) return;
        if (NumRiu > 0)
        {
            isRiuClick = true;
            NumRiu--;
            PlayerPrefs.SetInt("NumRiu", NumRiu);
            if (Ani != null)
            {
                Ani.Play("RiuShop");
            }
            SetText();
            // With Riu at 3 and slot 2 empty: Riu drops to 2 and the slot holds 1; a second Riu
            // click drops it to 1, then refunds two back to 3 and empties the slot.
            SetValueBonus(1);
        }
        else
        {
            // Reached at zero stock; without the flag the click does nothing.
            if (isRiuClick)
            {

                isRiuClick = false;
                SetValueBonus2(1);

            }

        }
    }
    public void BoomerangOnClick()
    {
        if (ManagerItemBonus.Ins == null) return;
        if (NumBoomerang > 0)
        {
            isBoomerClick = true;
            NumBoomerang--;
            PlayerPrefs.SetInt("NumBoomerang", NumBoomerang);
            if (Ani != null)
            {
                Ani.Play("BoomerangShop");
            }
            SetText();
            SetValueBonus(2);

        }
        else
        {

            if (isBoomerClick)
            {
                isBoomerClick = false;
                SetValueBonus2(2);

            }

        }
    }
    /// <summary>
    /// A different slotted weapon is refunded one and replaced by _ID; the same weapon is refunded
    /// two, covering both its clicks, and the slot goes back to 0; an empty slot takes _ID.
    /// </summary>
    void SetValueBonus(int _ID)
    {
        if (ManagerItemBonus.Ins != null)
        {
            if (ManagerItemBonus.Ins.LsBonus[2] != 0)
            {
                int dataTmp = ManagerItemBonus.Ins.LsBonus[2];
                if (_ID != dataTmp)
                {

                    switch (dataTmp)
                    {
                        case 1:
                            NumRiu += 1;
                            PlayerPrefs.SetInt("NumRiu", NumRiu);
                            SetText();
                            break;
                        case 2:
                            NumBoomerang += 1;
                            PlayerPrefs.SetInt("NumBoomerang", NumBoomerang);
                            SetText();
                            break;
                        default:
                            break;
                    }
                    ManagerItemBonus.Ins.LsBonus[2] = _ID;
                }
                else
                {
                    switch (dataTmp)
                    {
                        case 1:
                            NumRiu += 2;
                            PlayerPrefs.SetInt("NumRiu", NumRiu);
                            SetText();
                            break;
                        case 2:
                            NumBoomerang += 2;
                            PlayerPrefs.SetInt("NumBoomerang", NumBoomerang);
                            SetText();
                            break;
                        default:
                            break;
                    }
                    // Slot cleared, so the shop animation returns to the no-weapon state.
                    Ani.Play("WeponShopNone");
                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                }

            }
            else
            {
                ManagerItemBonus.Ins.LsBonus[2] = _ID;
            }

        }
        else
        {
            ManagerItemBonus.Ins.LsBonus[2] = _ID;
        }
    }
    /// <summary>
    /// Zero-stock variant: a repeat of the slotted ID refunds one, the unit spent when it was
    /// slotted, rather than two.
    /// </summary>
    void SetValueBonus2(int _ID)
    {
        if (ManagerItemBonus.Ins != null)
        {
            if (ManagerItemBonus.Ins.LsBonus[2] != 0)
            {
                int dataTmp = ManagerItemBonus.Ins.LsBonus[2];
                if (_ID != dataTmp)
                {

                    switch (dataTmp)
                    {
                        case 1:
                            NumRiu += 1;
                            PlayerPrefs.SetInt("NumRiu", NumRiu);
                            SetText();
                            break;
                        case 2:
                            NumBoomerang += 1;
                            PlayerPrefs.SetInt("NumBoomerang", NumBoomerang);
                            SetText();
                            break;
                        default:
                            break;
                    }
                    ManagerItemBonus.Ins.LsBonus[2] = _ID;
                }
                else
                {
                    switch (dataTmp)
                    {
                        case 1:
                            NumRiu += 1;
                            PlayerPrefs.SetInt("NumRiu", NumRiu);
                            SetText();
                            break;
                        case 2:
                            NumBoomerang += 1;
                            PlayerPrefs.SetInt("NumBoomerang", NumBoomerang);
                            SetText();
                            break;
                        default:
                            break;
                    }
                    Ani.Play("WeponShopNone");
                    ManagerItemBonus.Ins.LsBonus[2] = 0;
                }

            }
            else
            {
                ManagerItemBonus.Ins.LsBonus[2] = _ID;
            }

        }
        else
        {
            ManagerItemBonus.Ins.LsBonus[2] = _ID;
        }
    }
}
