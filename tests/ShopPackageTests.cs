/*
 * Covers the shop's package views: titles, images, sale badges and prices, hiding a package whose
 * weapons are owned, buying by clicking Buy, and refreshing after sale or price changes. view(id)
 * puts each Buy button at x = 100 * id + 50, y = 100, so a click picks out one package: (550, 100)
 * hits package 5 and (250, 100) hits package 2.
 */
using System;
using System.Linq;
using System.Reflection;
using OnePF;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopPackageTests : GameTest
{
    static ShopItemPackageController view(int id) => packageView(id, 100 * id + 50);

    static bool badge(ShopItemPackageController view) => view.transform.Find("Content/Sale").gameObject.activeSelf;

    static Text count<T>() where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.AddComponent<T>();
        return go.AddComponent<Text>();
    }

    /// <summary>
    /// Raises the private success event by reflection, as a paid store purchase would.
    /// </summary>
    static void succeed(string sku) => ((Action<Purchase>)typeof(OpenIABEventManager)
        .GetField("purchaseSucceededEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))(new Purchase { Sku = sku });

    [Fact]
    public void aPackageViewShowsItsPackage()
    {
        // These are the default prices of packages 0 to 8, in order.
        var prices = "2.99 2.99 2.99 3.99 3.99 4.99 4.99 4.99 6.99".Split();
        for (int i = 0; i < 9; i++)
        {
            var v = view(i);
            Assert.Equal(i < 5 ? "Weapon Package " + (i + 1) : "Coin And Item Package " + (i - 4), text(v, "Title"));
            Assert.Equal("img_" + ShopItemPackagesPref.itemPackages[i].name, v.transform.Find("Content/Image").GetComponent<Image>().sprite.name);
            Assert.True(badge(v));
            Assert.Equal("50%", text(v, "Content/Sale"));
            Assert.Equal(prices[i] + " $", text(v, "Buy"));
        }
        // Owning weapons 1, 2 and 3 hides package 0's view.
        foreach (int w in new[] { 1, 2, 3 })
            WeaponPref.weaponInfo[w].isOwned.setValue(true);
        Assert.False(view(0).gameObject.activeSelf);
    }

    [Fact]
    public void theSaleBadgeHidesAtNoAndFullSale()
    {
        ShopPackageFunction.shopPackages[0].sale.setValue(0);
        ShopPackageFunction.shopPackages[5].sale.setValue(100);
        Assert.False(badge(view(0)));
        Assert.False(badge(view(5)));
    }

    [Fact]
    public void buyingAPackageGrantsItOnceItIsPaid()
    {
        // The billing handler has to exist for the click to start a purchase.
        new GameObject("Billing").AddComponent<PurchaseInappHandler>();
        // Each counter is a Text on the same object as its controller, so the test reads what that
        // controller shows.
        Text coin = count<CoinController>(), shopCoin = count<ShopCoinController>(), health = count<ItemNumberCountController>();
        var views = Enumerable.Range(0, 9).Select(view).ToArray();
        int bought = 0;
        views[5].onBought.AddListener(() => bought++);
        // The click starts package 5's purchase, whose 4.99 price gives the SKU ending in 499; it
        // stays unpaid, so it fails and grants nothing.
        Host.click(550, 100);
        Assert.Contains("purchaseFailedEvent: Unpaid: archerfight_pack_jdi_499", logs);
        Assert.Equal(0, GamePref.getCoin() + ItemPref.getItem(ItemPref.Item.Health));
        ShopPackageFunction.shopPackages[3].sale.setValue(20);
        // Paying grants the package: 15 super damage, 4000 coins on both coin counters and 10
        // health, and onBought is raised once.
        succeed("archerfight_pack_jdi_499");
        Host.run(1);
        Assert.Equal(1, bought);
        Assert.Equal(15, ItemPref.getItem(ItemPref.Item.SuperDamage));
        Assert.Equal(new[] { "4000", "4000", "10" }, new[] { coin.text, shopCoin.text, health.text });
        // Package 3's view shows the sale that was set before the payment.
        Assert.Equal("20%", text(views[3], "Content/Sale"));
        // Package 2, priced 2.99, grants weapons 7 to 9, and its view then hides.
        Host.click(250, 100);
        succeed("archerfight_pack_jdi_299");
        Assert.All(new[] { 7, 8, 9 }, w => Assert.True(WeaponPref.weaponInfo[w].isOwned.getValue()));
        Assert.False(views[2].gameObject.activeSelf);
    }

    [Fact]
    public void aSaleOrPriceChangeRefreshesTheViews()
    {
        var v = view(5);
        // The array is indexed by package, so 30 is package 5's sale; the prices below follow the
        // same indexing.
        GlobalFunction.returnsaleValue(new[] { 0, 0, 0, 0, 0, 30 });
        Assert.Equal("30%", text(v, "Content/Sale"));
        GlobalCoinFunction.returnfloatValue(new[] { 1, 1, 1, 1, 1, 3.99f, 1, 1, 1 });
        Assert.Equal("3.99 $", text(v, "Buy"));
        Assert.Equal("9.99 $", ShopItemPackagesPref.itemPackages[5].shopInterface.oldPrice());
    }
}
