/*
 * Feeds remote config to FirebaseControl from a JSON file named by the REMOTE_CONFIG_FILE
 * environment variable. It then checks where the values land: package sales and prices, coin
 * product amounts and prices, and the shop's package views. shop() flattens the current shop into
 * one string, so the whole state can be compared before and after a fetch.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RemoteConfigTests : GameTest
{
    /// <summary>
    /// prices holds one price per package, nine in all; coins holds one coin-price pair per coin
    /// product.
    /// </summary>
    const string file = "REMOTE_CONFIG_FILE", prices = "1.5:2.5:3.5:4.5:5.5:6.5:7.5:8.5:9.5";
    const string coins = "1-0.1:2-0.2:3-0.3:4-0.4:5-0.5:6-0.6:7-0.7:8-0.8";

    static string values(string sale, string pack, string product) =>
        $"{{\"packsale\":\"{sale}\",\"inapppack\":\"{pack}\",\"inappproduct\":\"{product}\"}}";

    // Sale-price of each package, then coin-price of each coin product.
    static string shop() => string.Join(":", ShopPackageFunction.shopPackages.Select(p => p.sale.getValue() + "-" + p.price.getValue()))
        + "/" + string.Join(":", ShopCoinPref.Instance.items.Select(i => i.coin + "-" + i.price));

    // Starts the given FirebaseControls with the server's values in a file (none when null) and runs a frame.
    static FirebaseControl[] fetch(string json, int count = 1)
    {
        // A fresh temp name on each call keeps the files of different fetches apart.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"), old = Environment.GetEnvironmentVariable(file);
        if (json != null)
            File.WriteAllText(path, json);
        // The variable is set even when json is null, so the control then looks for a file that
        // does not exist.
        Environment.SetEnvironmentVariable(file, path);
        try
        {
            var controls = Enumerable.Range(0, count).Select(i => new GameObject("Firebase").AddComponent<FirebaseControl>()).ToArray();
            Host.frame();
            return controls;
        }
        finally
        {
            // The variable and the file are undone right after the single frame, so the control
            // has to read the file during that frame; File.Delete does not throw when no file was
            // written.
            Environment.SetEnvironmentVariable(file, old);
            File.Delete(path);
        }
    }

    [Fact]
    public void goodValuesReachTheShopAndItsViews()
    {
        var view = packageView(1);
        Assert.Equal("50%", text(view, "Content/Sale"));
        fetch(values("10,25,50", prices, coins));
        // Sales 10, 25 and 50 go to the first three packages, and the other six keep 50, the
        // default shown before the fetch; the coin products take the coins list as given.
        Assert.Equal("10-1.5:25-2.5:50-3.5:50-4.5:50-5.5:50-6.5:50-7.5:50-8.5:50-9.5/" + coins, shop());
        Assert.Equal("25%", text(view, "Content/Sale"));
        // Package 1's view now shows the fetched sale 25 and price 2.5.
        Assert.Equal("2.5 $", text(view, "Buy"));
        Assert.Contains("Analytics collection enabled: True", logs);
        Assert.Contains("Analytics user property runarcherfightandroid: Google", logs);
        Assert.Contains("Analytics user id: archer_user_android", logs);
    }

    [Fact]
    public void packPricesReadTheSameWhereTheDecimalSeparatorIsAComma()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE uses a comma as its decimal separator, so a culture-dependent parse of "2.5" would
        // not give 2.5.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            fetch(values("10", prices, coins));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal(2.5f, ShopPackageFunction.shopPackages[1].price.getValue());
    }

    [Fact]
    public void badValuesLeaveTheShopAsItWas()
    {
        string before = shop();
        // The values hold a non-number sale, eight prices for nine packages and seven coin pairs;
        // the fetch itself succeeds, yet the shop does not change.
        fetch(values("10,x,50", string.Join(":", prices.Split(':').Take(8)), string.Join(":", coins.Split(':').Take(7))));
        Assert.Contains("Fetch completed successfully!", logs);
        Assert.Equal(before, shop());
    }

    [Fact]
    public void withNoValuesFileTheFetchFails()
    {
        string before = shop();
        fetch(null);
        Assert.Contains("Fetch encountered an error.", logs);
        Assert.Contains("Fetch failed for unknown reason", logs);
        Assert.Equal(before, shop());
    }

    [Fact]
    public void aSecondFirebaseControlDestroysItself()
    {
        // Both controls exist before the frame, and only one fetch and one analytics set-up are
        // logged.
        var controls = fetch(values("10", prices, coins), 2);
        Assert.True(controls[0]);
        Assert.False(controls[1]);
        Assert.Single(logs, "Fetching data...");
        Assert.Single(logs, "Analytics collection enabled: True");
    }
}
