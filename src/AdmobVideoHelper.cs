/*
 * Requests and plays a rewarded video on demand and reports one outcome to the caller. Show stores
 * the callback and loads an ad; the loaded event plays it at once, and the rewarded, closed and
 * failed events each pass a result and clear the callback, so only the first of them reaches it.
 * _showing blocks overlapping requests until one of those events resets it. Handlers attach in
 * BaseView's Start, so a Show made before then loads an ad whose events are not heard here.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdmobVideoHelper : BaseView
{
    public static AdmobVideoHelper Instance;
    [SerializeField]
    private bool _isTesting;
    [SerializeField]
    private string _testDevice;
    [SerializeField]
    private string _id;

    /// <summary>
    /// The SDK's shared rewarded-video object; the ad unit id goes with each LoadAd call.
    /// </summary>
    private RewardBasedVideoAd _rewardBasedVideoAd;
    private AdRequest _request;
    private Action<bool> _showCompleteHandler;
    private bool _showing;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);

            if (string.IsNullOrEmpty(_id))
            {
                throw new System.ApplicationException("Have not Interstitial Id");
            }

            _rewardBasedVideoAd = RewardBasedVideoAd.Instance;

            //init request
            if (_isTesting && !string.IsNullOrEmpty(_testDevice))
            {
                _request = new AdRequest.Builder().
                    AddTestDevice(AdRequest.TestDeviceSimulator).
                    AddTestDevice(_testDevice).Build();
            }
            else
            {
                _request = new AdRequest.Builder().
                    Build();
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void RequestRewardBaseVideo()
    {
        _rewardBasedVideoAd.LoadAd(_request, _id);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        _rewardBasedVideoAd.OnAdLoaded += _rewardBasedVideoAd_OnAdLoaded;
        _rewardBasedVideoAd.OnAdFailedToLoad += _rewardBasedVideoAd_OnAdFailedToLoad;
        _rewardBasedVideoAd.OnAdRewarded += _rewardBasedVideoAd_OnAdRewarded;
        _rewardBasedVideoAd.OnAdClosed += _rewardBasedVideoAd_OnAdClosed;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        _rewardBasedVideoAd.OnAdLoaded -= _rewardBasedVideoAd_OnAdLoaded;
        _rewardBasedVideoAd.OnAdFailedToLoad -= _rewardBasedVideoAd_OnAdFailedToLoad;
        _rewardBasedVideoAd.OnAdRewarded -= _rewardBasedVideoAd_OnAdRewarded;
        _rewardBasedVideoAd.OnAdClosed -= _rewardBasedVideoAd_OnAdClosed;
    }

    /// <summary>
    /// Closing without a reward reports false; if the reward event came first, the callback is
    /// already cleared and nothing more is reported.
    /// </summary>
    void _rewardBasedVideoAd_OnAdClosed(object sender, System.EventArgs e)
    {
        _showing = false;
        if (_showCompleteHandler != null)
        {
            _showCompleteHandler(false);
            _showCompleteHandler = null;
        }
    }

    void _rewardBasedVideoAd_OnAdRewarded(object sender, Reward e)
    {
        _showing = false;
        if (_showCompleteHandler != null)
        {
            _showCompleteHandler(true);
            _showCompleteHandler = null;
        }
    }

    void _rewardBasedVideoAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        _showing = false;
        if (_showCompleteHandler != null)
        {
            _showCompleteHandler(false);
            _showCompleteHandler = null;
        }
    }

    void _rewardBasedVideoAd_OnAdLoaded(object sender, System.EventArgs e)
    {
        // Loads start only from Show, so each completed load belongs to a pending Show and plays
        // immediately.
        _rewardBasedVideoAd.Show();
    }

    public void Show(Action<bool> callback)
    {
        // A second call while one is pending is dropped along with its callback, except for the
        // editor case below.
        if (!_showing)
        {
            _showing = true;
            _showCompleteHandler = callback;

            RequestRewardBaseVideo();
        }

        // In the editor the callback is also invoked at once with true, on top of any stored
        // outcome and whether or not a request was started.
        if (Application.isEditor && (callback != null))
        {
            callback(true);
        }
    }
}
