/*
 * Static entry points route game requests to ads, purchases and external links, and static slots
 * carry remote config results back to game code. requestShopCoinValue, requestShopPackageValue and
 * requestSale each store one callback, replacing any earlier one. FirebaseControl invokes those
 * callbacks after a fetch.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;

[Serializable]
public static class GlobalCoinFunction
{
    public static Action<ShopCoinInformation> returnshopcoinValue;

    [Serializable]
    public class ShopCoinInformation
    {
        public ShopCoinItem[] items;
    }
    [Serializable]
    public class ShopCoinItem
    {
        public int coin;
        public string price;
    }

    public static void requestShopCoinValue(Action<ShopCoinInformation> action)
    {
        returnshopcoinValue = action;
    }

    public static Action<float[]> returnfloatValue;
    public static void requestShopPackageValue(Action<float[]> action)
    {
        returnfloatValue = action;
    }
}

public static class GlobalFunction
{

    /// <summary>
    /// A non-generic subclass lets Unity serialize an int-carrying UnityEvent in the inspector.
    /// </summary>
    public class IntEvent : UnityEvent<int>{}

    public static void showInterstitialAds()
    {

    }

    public static void showAds(bool isshow){
        if(isshow){
           ShowAdmob.ShowAdChecker.showBanner();
        }else{
            ShowAdmob.ShowAdChecker.hideBanner();
        }
    }

    public static float GetBannerAdsPixelHeight()
    {
        // Converts the screen height to density-independent units at 160 per inch, then picks a
        // banner height: 32 up to 400, 50 up to 720, otherwise 90. For a 1920 pixel screen at 480
        // dpi, 1920 / 480 * 160 = 640, so 50 is chosen and 50 * 3 = 150 pixels is returned.
        float screenHeight = Screen.height / Screen.dpi * 160;
        float bannerDpi;
        if (screenHeight <= 400.0f)
        {
            bannerDpi = 32f;
        }
        else if (screenHeight <= 720.0f)
        {
            bannerDpi = 50f;
        }
        else
        {
            bannerDpi = 90f;
        }
        return bannerDpi * (Screen.dpi / 160f);
    }

    public static void purchase(int id, UnityEvent returnEvent)
    {
        PurchaseInappHandler.mInstance.Purchase(returnEvent, id);
    }

    public static void saveMeRequest(UnityEvent rewardEvent, UnityEvent adFailedEvent)
    {
        ShowAdmob.ShowAdChecker.ShowAd(rewardEvent, adFailedEvent);
    }

    public static void rateButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.belsanex.game.stickman");
    }
    
    public static void moreGameButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=");
    }
    public static void onePlayerShareScore()
    {
    }
    public static void twoPlayerShareScore()
    {
    }
    /// <summary>
    /// Uses AdManager's callback overload with the default placement, so only a finished ad calls
    /// action, and always with true.
    /// </summary>
    public static void itemVideoRewardAds(System.Action loadFunction, System.Action<bool> action)
    {
        AdManager.Instance.ShowAd(loadFunction, action);
    }
    public static Action<int[]> returnsaleValue;
    public static void requestSale(Action<int[]> action)
    {
        returnsaleValue = action;
    }

    public static void purchaseItemsPackage(float price, System.Action<bool> action)
    {
        PurchaseInappHandler.mInstance.Purchase(action, price);
        Debug.Log("Purchase " + price + "$");
    }

    public static bool checkreadyvideoads()
    {
        return true;
    }

}
