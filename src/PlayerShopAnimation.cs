using UnityEngine;

/// <summary>
/// The hero preview in the shop: one Animator state per mount, and one for the hero alone.
/// </summary>
public class PlayerShopAnimation : MonoBehaviour
{
    public static PlayerShopAnimation Ins;
    public Animator Ani;

    void Awake()
    {
        Ins = this;
    }

    public void PlayKLThuong()
    {
        Ani.Play("KLThuongShop");
    }

    public void PlayKLLua()
    {
        Ani.Play("KLLuaShop");
    }

    public void PlayKLCat()
    {
        Ani.Play("KLCatShop");
    }

    public void PlayDefault()
    {
        Ani.Play("PlayerShopNone");
    }
}
