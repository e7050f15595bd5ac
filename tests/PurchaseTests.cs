/*
 * Drives the in-app purchase handler through OpenIAB's event manager. The test records failures
 * and consumed SKUs from its public events, and pay raises the private purchaseSucceededEvent
 * delegate by reflection, as a store payment would. A purchase that is requested but not paid
 * reaches the test as a failure whose reason names the SKU. A later pay of that SKU completes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using OnePF;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// IDisposable is listed again so that the interface maps to the Dispose declared here, not to the
/// base one.
/// </summary>
public class PurchaseTests : GameTest, IDisposable
{
    readonly List<(int code, string reason)> failed = new List<(int, string)>();
    readonly List<string> consumed = new List<string>();

    public PurchaseTests()
    {
        OpenIABEventManager.purchaseFailedEvent += onFailed;
        OpenIABEventManager.consumePurchaseSucceededEvent += onConsumed;
    }

    /// <summary>
    /// Unsubscribes this instance's handlers, then lets the base drop its log handler; otherwise
    /// events in later tests would still reach these lists.
    /// </summary>
    public new void Dispose()
    {
        OpenIABEventManager.purchaseFailedEvent -= onFailed;
        OpenIABEventManager.consumePurchaseSucceededEvent -= onConsumed;
        base.Dispose();
    }

    void onFailed(int code, string reason) => failed.Add((code, reason));
    void onConsumed(Purchase purchase) => consumed.Add(purchase.Sku);

    /// <summary>
    /// One frame lets the new handler run its start-up, including the single-instance check.
    /// </summary>
    static PurchaseInappHandler start()
    {
        var handler = new GameObject("PurchaseInappHandler").AddComponent<PurchaseInappHandler>();
        Host.frame();
        return handler;
    }

    // Stands in for the store: the purchase of sku is paid.
    static void pay(string sku) =>
        ((Action<Purchase>)typeof(OpenIABEventManager).GetField("purchaseSucceededEvent", BindingFlags.NonPublic | BindingFlags.Static)
            .GetValue(null))(new Purchase { Sku = sku });

    [Fact]
    public void theHandlerStartsOnceAndIsKeptAcrossScenes()
    {
        var first = start();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        var second = start();
        // A destroyed object compares as false: the second handler removed itself, the first
        // survives the scene load as the kept instance, and billing support is logged once.
        Assert.True(first);
        Assert.False(second);
        Assert.Same(first, PurchaseInappHandler.mInstance);
        Assert.Single(logs, "billingSupportedEvent");
        // Requesting coin product 0 with no payment ends in a failure with the generic error code.
        GlobalFunction.purchase(0, new UnityEvent());
        Assert.Equal(OpenIAB.BILLING_RESPONSE_RESULT_ERROR, failed.Single().code);
        Assert.Single(logs, l => l.StartsWith("purchaseFailedEvent"));
    }

    [Fact]
    public void aCoinProductRaisesTheEventOnlyWhenPaid()
    {
        start();
        int raised = 0;
        var paid = new UnityEvent();
        paid.AddListener(() => raised++);
        // Coin product 2 requests archerfight_product_jdi_499; the event fires only once that SKU
        // is paid, and the purchase is then consumed.
        GlobalFunction.purchase(2, paid);
        Assert.Contains("archerfight_product_jdi_499", failed.Single().reason);
        Assert.Equal(0, raised);
        pay("archerfight_product_jdi_499");
        Assert.Equal(1, raised);
        Assert.Equal(new[] { "archerfight_product_jdi_499" }, consumed);
    }

    [Fact]
    public void aPackageCallsBackTrueOnlyWhenPaid()
    {
        start();
        int raised = 0;
        var coinEvent = new UnityEvent();
        coinEvent.AddListener(() => raised++);
        // A coin purchase is left pending so the test can show that paying the package SKU does
        // not raise the coin event.
        GlobalFunction.purchase(0, coinEvent);
        var results = new List<bool>();
        // Package 8 is bought by its price, which maps to the SKU ending in 699.
        GlobalFunction.purchaseItemsPackage(ShopPackageFunction.shopPackages[8].price.getValue(), results.Add);
        Assert.Contains("archerfight_pack_jdi_699", failed.Last().reason);
        Assert.Empty(results);
        pay("archerfight_pack_jdi_699");
        Assert.Equal(new[] { true }, results);
        Assert.Equal(0, raised);
    }

    [Fact]
    public void everyDefaultPriceBuildsAMappedProduct()
    {
        start();
        for (int i = 0; i < ShopCoinPref.Instance.items.Length; i++)
            GlobalFunction.purchase(i, new UnityEvent());
        foreach (var package in ShopPackageFunction.shopPackages)
            GlobalFunction.purchaseItemsPackage(package.price.getValue(), r => { });
        // Each coin product and each package fails once with the generic error, rather than as
        // unavailable.
        Assert.Equal(17, failed.Count);
        Assert.All(failed, f => Assert.Equal(OpenIAB.BILLING_RESPONSE_RESULT_ERROR, f.code));
        // A price with no product still builds a SKU from its digits, 1.49 giving
        // archerfight_pack_jdi_149, but that purchase fails as unavailable.
        GlobalFunction.purchaseItemsPackage(1.49f, r => { });
        Assert.Equal(OpenIAB.BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE, failed.Last().code);
        Assert.Contains("archerfight_pack_jdi_149", failed.Last().reason);
    }
}
