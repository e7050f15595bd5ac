// Stand-in for the OpenIAB billing library: there is no store and nobody pays. It keeps the mapped SKUs and
// answers every purchase unpaid through purchaseFailedEvent; a SKU that was never mapped is refused as
// unavailable. Nothing in it raises purchaseSucceededEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public static class OpenIAB_Android
    {
        public const string APP_BILLING_STORE = "com.google.play";
    }

    public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }

    public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public int discoveryTimeoutMs;
        public int checkInventoryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public Dictionary<string, string> storeKeys;
        public string[] prefferedStoreNames;
        public string[] availableStoreNames;
        public SearchStrategy searchStrategy;
    }

    public class Inventory { }

    public class Purchase
    {
        public string Sku;
        public override string ToString() => "purchase of " + Sku;
    }

    public static class OpenIAB
    {
        public const int BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE = 4;
        public const int BILLING_RESPONSE_RESULT_ERROR = 6;
        static readonly HashSet<string> skus = new HashSet<string>();

        /// <summary>
        /// storeName and storeSku are ignored and only sku is kept, unlike the library, which maps
        /// sku to that store's SKU.
        /// </summary>
        public static void mapSku(string sku, string storeName, string storeSku) => skus.Add(sku);

        /// <summary>
        /// options is ignored and billing is always reported supported, with no store search and no
        /// billingNotSupportedEvent.
        /// </summary>
        public static void init(Options options) => OpenIABEventManager.billingSupported();

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (skus.Contains(sku))
                OpenIABEventManager.purchaseFailed(BILLING_RESPONSE_RESULT_ERROR, "Unpaid: " + sku);
            else
                OpenIABEventManager.purchaseFailed(BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE, "Item unavailable, not mapped: " + sku);
        }

        /// <summary>
        /// Any mapped SKU is consumed successfully here, whether it was bought or not.
        /// </summary>
        public static void consumeProduct(Purchase purchase)
        {
            if (skus.Contains(purchase.Sku))
                OpenIABEventManager.consumePurchaseSucceeded(purchase);
            else
                OpenIABEventManager.consumePurchaseFailed("Item unavailable, not mapped: " + purchase.Sku);
        }
    }
}

public class OpenIABEventManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<OnePF.Inventory> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<OnePF.Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<OnePF.Purchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    internal static void billingSupported() => billingSupportedEvent?.Invoke();
    internal static void purchaseFailed(int errorCode, string error) => purchaseFailedEvent?.Invoke(errorCode, error);
    internal static void consumePurchaseSucceeded(OnePF.Purchase purchase) => consumePurchaseSucceededEvent?.Invoke(purchase);
    internal static void consumePurchaseFailed(string error) => consumePurchaseFailedEvent?.Invoke(error);
}
