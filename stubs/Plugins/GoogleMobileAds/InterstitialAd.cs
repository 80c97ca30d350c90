// Stand-in for the mobile ads plug-in's GoogleMobileAds.Api.InterstitialAd (ads service): loads at once, a show prints and uses up the ad.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string _adUnitId;
        private bool _loaded;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
            System.Console.Out.WriteLine("[ad] interstitial loaded: " + _adUnitId);
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        // A shown ad is used up: the next one needs a new LoadAd, as on a device.
        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            System.Console.Out.WriteLine("[ad] interstitial shown");
        }
    }
}
