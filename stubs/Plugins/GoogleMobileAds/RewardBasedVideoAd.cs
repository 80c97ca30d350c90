// Stand-in for the mobile ads plug-in's GoogleMobileAds.Api.RewardBasedVideoAd (ads service): one shared video that loads at once and, shown, is watched to the end.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;

        private bool _loaded;

        static RewardBasedVideoAd()
        {
            // A reset engine starts a fresh app: old subscribers are dropped with the old instance.
            Engine.Resetting += () => _instance = null;
        }

        private RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (_instance == null) _instance = new RewardBasedVideoAd();
                return _instance;
            }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _loaded = true;
            System.Console.Out.WriteLine("[ad] rewarded video loaded: " + adUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        // The viewer always watches to the end: rewarded, then closed.
        public void Show()
        {
            if (!_loaded) return;
            _loaded = false;
            System.Console.Out.WriteLine("[ad] rewarded video shown");
            var reward = new Reward { Type = "coins", Amount = 1 };
            System.Console.Out.WriteLine("[ad] reward: " + reward.Amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + reward.Type);
            OnAdRewarded?.Invoke(this, reward);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
