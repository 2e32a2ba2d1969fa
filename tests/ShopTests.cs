/*
 * Exercises the mount and weapon shops and the bonus manager they report to. Stock counts live in
 * PlayerPrefs, the equipped choice lives in ManagerItemBonus.LsBonus (slot 1 for mounts, slot 2
 * for weapons, 0 meaning none), and the preview lives in Animator states. A click spends one unit
 * and equips that item. Clicking another item refunds the held one, and clicking the held item
 * again refunds it and unequips. The shops depend on the static Ins of ManagerItemBonus and
 * PlayerShopAnimation, which BuildBonus creates and some tests clear.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Engine
{
    /// <summary>
    /// These fields hold the manager and hero preview from the latest BuildBonus, so assertions can
    /// read LsBonus and animator states after clicks.
    /// </summary>
    ManagerItemBonus bonus;
    Animator preview;

    void BuildBonus()
    {
        var go = SceneSetup.Make("ManagerItemBonus");
        bonus = go.AddComponent<ManagerItemBonus>();
        // Three zero slots; indexes 1 and 2 are the mount and weapon choices the shops write.
        bonus.LsBonus = new List<int> { 0, 0, 0 };
        bonus.Background = go.AddComponent<Image>();
        go.SetActive(true);
        var hero = SceneSetup.Make("PlayerShop");
        preview = hero.AddComponent<Animator>();
        hero.AddComponent<PlayerShopAnimation>().Ani = preview;
        hero.SetActive(true);
    }

    /// <summary>
    /// Reads a shop button's first child Text, which shows the stock as "X" followed by the count.
    /// </summary>
    static string Label(Button button) => button.transform.GetChild(0).GetComponent<Text>().text;

    /// <summary>
    /// Sets the three mount counts, then builds the bonus manager and preview before the shop, so
    /// both exist when the shop starts. The frame lets the shop draw its labels from those counts.
    /// PlayerPrefs keys are case-sensitive, so these exact spellings are the ones read back below.
    /// </summary>
    ItemKL BuildMounts(int thuong, int lua, int cat)
    {
        PlayerPrefs.SetInt("NumKLThuong", thuong);
        PlayerPrefs.SetInt("NumKlLua", lua);
        PlayerPrefs.SetInt("NumKLCat", cat);
        BuildBonus();
        var go = SceneSetup.Make("ItemKL");
        var shop = go.AddComponent<ItemKL>();
        shop.KLTHuong = SceneSetup.MakeButton("KLThuong", go.transform);
        shop.KLLua = SceneSetup.MakeButton("KLLua", go.transform);
        shop.KLCat = SceneSetup.MakeButton("KLCat", go.transform);
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return shop;
    }

    [Fact]
    public void MountClicksSpendSwapAndUnequip()
    {
        var shop = BuildMounts(5, 5, 5);
        Assert.Equal("X5", Label(shop.KLCat));

        // Cat goes from 5 to 4 and equips code 3 with the KLCatShop preview.
        Click(shop.KLCat);
        Assert.Equal(4, PlayerPrefs.GetInt("NumKLCat"));
        Assert.Equal("X4", Label(shop.KLCat));
        Assert.Equal(3, bonus.LsBonus[1]);
        Assert.True(preview.GetCurrentAnimatorStateInfo(0).IsName("KLCatShop"));

        // Choosing Lua refunds Cat back to 5, spends one Lua (label X4) and equips code 2.
        Click(shop.KLLua);
        Assert.Equal(5, PlayerPrefs.GetInt("NumKLCat"));
        Assert.Equal("X4", Label(shop.KLLua));
        Assert.Equal(2, bonus.LsBonus[1]);

        // Clicking the held Lua again refunds it to 5, clears slot 1 and shows PlayerShopNone.
        Click(shop.KLLua);
        Assert.Equal(5, PlayerPrefs.GetInt("NumKlLua"));
        Assert.Equal("X5", Label(shop.KLLua));
        Assert.Equal(0, bonus.LsBonus[1]);
        Assert.True(preview.GetCurrentAnimatorStateInfo(0).IsName("PlayerShopNone"));
    }

    [Fact]
    public void AtZeroStockOnlyAMountSpentHereUnequips()
    {
        var shop = BuildMounts(1, 0, 0);
        // Lua has no stock, so the click equips nothing.
        Click(shop.KLLua);
        Assert.Equal(0, bonus.LsBonus[1]);

        // Thuong spends its last unit and equips code 1. The second click still unequips and
        // refunds back to 1, because that unit was spent here.
        Click(shop.KLTHuong);
        Assert.Equal(0, PlayerPrefs.GetInt("NumKLThuong"));
        Assert.Equal(1, bonus.LsBonus[1]);
        Click(shop.KLTHuong);
        Assert.Equal(1, PlayerPrefs.GetInt("NumKLThuong"));
        Assert.Equal("X1", Label(shop.KLTHuong));
        Assert.Equal(0, bonus.LsBonus[1]);
    }

    [Fact]
    public void MountClicksWithoutPreviewOrBonusManagerKeepTheStock()
    {
        var shop = BuildMounts(5, 0, 0);
        // With no preview instance, the two clicks leave the stock at 5 and nothing equipped. With
        // the bonus manager cleared as well, the stock and label stay at 5.
        PlayerShopAnimation.Ins = null;
        Click(shop.KLTHuong);
        Click(shop.KLTHuong);
        Assert.Equal(5, PlayerPrefs.GetInt("NumKLThuong"));
        Assert.Equal(0, bonus.LsBonus[1]);

        ManagerItemBonus.Ins = null;
        Click(shop.KLTHuong);
        Assert.Equal(5, PlayerPrefs.GetInt("NumKLThuong"));
        Assert.Equal("X5", Label(shop.KLTHuong));
    }

    ItemVK BuildWeapons(int riu, int boomerang)
    {
        PlayerPrefs.SetInt("NumRiu", riu);
        PlayerPrefs.SetInt("NumBoomerang", boomerang);
        BuildBonus();
        var go = SceneSetup.Make("ItemVK");
        var shop = go.AddComponent<ItemVK>();
        shop.Riu = SceneSetup.MakeButton("Riu", go.transform);
        shop.Boomerang = SceneSetup.MakeButton("Boomerang", go.transform);
        shop.Ani = go.AddComponent<Animator>();
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return shop;
    }

    [Fact]
    public void WeaponClicksFollowTheSameRulesOnSlotTwo()
    {
        var shop = BuildWeapons(3, 3);
        // Before any click, the weapon preview is in WeponShopNone.
        Assert.True(shop.Ani.GetCurrentAnimatorStateInfo(0).IsName("WeponShopNone"));

        // Riu goes from 3 to 2 and equips code 1 in slot 2 with the RiuShop state.
        Click(shop.Riu);
        Assert.Equal("X2", Label(shop.Riu));
        Assert.Equal(1, bonus.LsBonus[2]);
        Assert.True(shop.Ani.GetCurrentAnimatorStateInfo(0).IsName("RiuShop"));

        // Boomerang refunds Riu to 3, spends itself to 2 and equips code 2; the next click refunds
        // it and clears the slot.
        Click(shop.Boomerang);
        Assert.Equal(3, PlayerPrefs.GetInt("NumRiu"));
        Assert.Equal(2, PlayerPrefs.GetInt("NumBoomerang"));
        Assert.Equal(2, bonus.LsBonus[2]);

        Click(shop.Boomerang);
        Assert.Equal(3, PlayerPrefs.GetInt("NumBoomerang"));
        Assert.Equal(0, bonus.LsBonus[2]);
        Assert.True(shop.Ani.GetCurrentAnimatorStateInfo(0).IsName("WeponShopNone"));
    }

    [Fact]
    public void WeaponAtZeroStockUnequipsOnlyWhenSpentHere()
    {
        var shop = BuildWeapons(1, 0);
        // Boomerang at zero stock equips nothing. Riu's last unit is spent and then unequipped,
        // which returns the count to 1.
        Click(shop.Boomerang);
        Assert.Equal(0, bonus.LsBonus[2]);
        Click(shop.Riu);
        Click(shop.Riu);
        Assert.Equal(1, PlayerPrefs.GetInt("NumRiu"));
        Assert.Equal(0, bonus.LsBonus[2]);
    }

    [Theory]
    [InlineData(3, "sand", true)]
    [InlineData(8, "land", false)]
    public void BonusBackgroundFollowsTheLevel(int level, string sprite, bool shown)
    {
        // Level 3 expects the sand sprite shown, while level 8 keeps land but disables the Image.
        PlayerPrefs.SetInt("level", level);
        var go = SceneSetup.Make("ManagerItemBonus");
        var manager = go.AddComponent<ManagerItemBonus>();
        manager.Background = go.AddComponent<Image>();
        manager.land = new Sprite { name = "land" };
        manager.sand = new Sprite { name = "sand" };
        manager.ice1 = new Sprite { name = "ice1" };
        manager.Background.sprite = manager.land;
        go.SetActive(true);
        Assert.Equal(sprite, manager.Background.sprite.name);
        Assert.Equal(shown, manager.Background.enabled);
    }

    [Fact]
    public void FirstBonusManagerSurvivesAndRefundsTheHeldMount()
    {
        // A second manager is destroyed on activation, and Ins keeps the first one.
        BuildBonus();
        var second = SceneSetup.Make("Second");
        second.AddComponent<ManagerItemBonus>().Background = second.AddComponent<Image>();
        second.SetActive(true);
        Assert.True(second == null);
        Assert.Same(bonus, ManagerItemBonus.Ins);

        // With Lua (code 2) held, SetValueBonus(3) refunds NumKlLua from 2 to 3 and stores 3 in
        // slot 1. With slot 1 empty, SetValueBonus(1) leaves it at 0.
        PlayerPrefs.SetInt("NumKlLua", 2);
        bonus.LsBonus[1] = 2;
        bonus.SetValueBonus(3);
        Assert.Equal(3, PlayerPrefs.GetInt("NumKlLua"));
        Assert.Equal(3, bonus.LsBonus[1]);
        bonus.LsBonus[1] = 0;
        bonus.SetValueBonus(1);
        Assert.Equal(0, bonus.LsBonus[1]);
    }
}
