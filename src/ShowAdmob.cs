/*
 * Keeps one bottom banner, which is created and loaded on the first showBanner and only shown or
 * hidden after that. ShowAd hands both of its events to AdManager.Instance.
 */
using UnityEngine.Events;
using GoogleMobileAds.Api;

public class ShowAdmob
{
    public static ShowAdmob ShowAdChecker = new ShowAdmob();
    BannerView bannerView;

    public void showBanner()
    {
        // Later calls reuse this banner without loading it again.
        if (bannerView == null)
        {
            bannerView = new BannerView(GlobalVariable.AD_IMAGE_BACKEND, AdSize.SmartBanner, AdPosition.Bottom);
            bannerView.LoadAd(new AdRequest.Builder().Build());
        }
        bannerView.Show();
    }

    public void hideBanner()
    {
        // Before any showBanner there is no banner, and hiding does nothing.
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public void ShowAd(UnityEvent returnEvent, UnityEvent errorEvent)
    {
        AdManager.Instance.ShowAd(returnEvent, errorEvent);
    }
}
