// Stand-in for the mobile ads plug-in's GoogleMobileAds.Api.BannerView (ads service): loads at once, shows and hides by printing.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string _adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        // Stand-in state for hosts and tests: whether the banner is on screen.
        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request)
        {
            System.Console.Out.WriteLine("[ad] banner loaded: " + _adUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            IsShown = true;
            System.Console.Out.WriteLine("[ad] banner shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        public void Hide()
        {
            IsShown = false;
            System.Console.Out.WriteLine("[ad] banner hidden");
        }
    }
}
