// Stand-in for the Google Mobile Ads SDK: a banner that prints what it would do; there is no ad network.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => Debug.Log("Banner loaded: " + adUnitId);
        public void Show() => Debug.Log("Banner shown: " + adUnitId);
        public void Hide() => Debug.Log("Banner hidden: " + adUnitId);
    }
}
