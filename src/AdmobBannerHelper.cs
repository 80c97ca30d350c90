/*
 * Owns a single persistent AdMob banner and tracks whether the game wants it visible. Awake builds
 * the banner view and one reusable request, adding test devices only in testing mode with a device
 * id set; BaseView's Start then subscribes to the banner's load events. ShowBannerAdmob loads on
 * the first call and afterwards just shows, while HideBannerAdmob hides. Both go through
 * IsShowBanner, which raises UpdateBannerAdsHandler only when the flag actually changes, so
 * listeners such as layout adjusters can make room for the banner.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdmobBannerHelper : BaseView
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy their own GameObject in Awake.
    /// </summary>
    public static AdmobBannerHelper Instance;

    [SerializeField]
    private bool _isTesting;

    [SerializeField]
    private string _testDevice;

    [SerializeField]
    private string _bannerViewId;

    [SerializeField]
    private AdSize _adSize;

    [SerializeField]
    private AdPosition _adPosition;

    private BannerView _bannerView;
    private AdRequest _requestBannerViewAdmob;
    private bool _isShowBanner;

    /// <summary>
    /// True from the moment a load is requested, not when it finishes, so a second ShowBannerAdmob
    /// during a pending load calls Show instead of requesting again; only a failed load clears it.
    /// </summary>
    private bool _loaded;

    public event Action<bool> UpdateBannerAdsHandler;

    public AdPosition GetAdPosition()
    {
        return _adPosition;
    }

    public bool IsShowBanner
    {
        get
        {
            return _isShowBanner;
        }
        private set
        {
            // Comparing first means repeated Show or Hide calls that change nothing raise no
            // event.
            if(_isShowBanner != value)
            {
                _isShowBanner = value;
                OnUpdateBanner(_isShowBanner);
            }
        }
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);

            // An empty id stops setup with an exception before any banner or request is created.
            if (string.IsNullOrEmpty(_bannerViewId))
            {
                throw new System.ApplicationException("Have not Banner Id");
            }

            //init AdsBanner
            _bannerView = new BannerView(_bannerViewId, AdSize.SmartBanner, _adPosition);

            //init request Banner
            if (_isTesting && !string.IsNullOrEmpty(_testDevice))
            {
                _requestBannerViewAdmob = new AdRequest.Builder().
                    AddTestDevice(AdRequest.TestDeviceSimulator).
                    AddTestDevice(_testDevice).Build();
            }
            else
            {
                _requestBannerViewAdmob = new AdRequest.Builder().
                    Build();
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        _bannerView.OnAdOpening += _bannerView_OnAdOpening;
        _bannerView.OnAdLoaded += _bannerView_OnAdLoaded;
        _bannerView.OnAdClosed += _bannerView_OnAdClosed;
        _bannerView.OnAdFailedToLoad += _bannerView_OnAdFailedToLoad;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        _bannerView.OnAdOpening -= _bannerView_OnAdOpening;
        _bannerView.OnAdLoaded -= _bannerView_OnAdLoaded;
        _bannerView.OnAdClosed -= _bannerView_OnAdClosed;
        _bannerView.OnAdFailedToLoad -= _bannerView_OnAdFailedToLoad;
    }

    /// <summary>
    /// Clearing the flag lets the next ShowBannerAdmob issue a fresh request instead of just
    /// calling Show.
    /// </summary>
    void _bannerView_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        _loaded = false;
    }

    void _bannerView_OnAdClosed(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Shows as soon as a load completes, unless HideBannerAdmob was called while the request was
    /// pending.
    /// </summary>
    void _bannerView_OnAdLoaded(object sender, System.EventArgs e)
    {
        if (_isShowBanner)
            _bannerView.Show();
        else
            _bannerView.Hide();
    }

    void _bannerView_OnAdOpening(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Estimates height in pixels from the dp scale, rounded to a whole factor; e.g. dpi 320 gives
    /// scale 2, and a 1280 px screen is within 720*2=1440, so 50*2=100 px.
    /// </summary>
    public int CalculateBannerHeight()
    {
        // Each branch recomputes the scale as dpi/160 rounded to an integer; a dpi under 80 rounds
        // the scale to 0, and the result is then 0.
        if (Screen.height <= (400 * Mathf.RoundToInt(Screen.dpi / 160f)))
        {
            return 32 * Mathf.RoundToInt(Screen.dpi / 160f);
        }
        else if (Screen.height <= (720 * Mathf.RoundToInt(Screen.dpi / 160f)))
        {
            return 50 * Mathf.RoundToInt(Screen.dpi / 160f);
        }
        else
        {
            return 100 * Mathf.RoundToInt(Screen.dpi / 160f);
        }
    }

    void RequestBanner()
    {
        _bannerView.LoadAd(_requestBannerViewAdmob);
    }

    public void ShowBannerAdmob()
    {
        // Set before loading so the load-complete handler sees the wanted state and shows the
        // banner when it arrives.
        IsShowBanner = true;

        if (!_loaded)
        {
            _loaded = true;

            RequestBanner();
        }
        else
        {
            _bannerView.Show();
        }
    }

    public void HideBannerAdmob()
    {
        // Clearing the flag afterwards notifies listeners so they can reclaim the space the banner
        // used.
        _bannerView.Hide();
        IsShowBanner = false;
    }

    /// <summary>
    /// Passes the new visibility to UpdateBannerAdsHandler; nothing happens when no listener is
    /// attached.
    /// </summary>
    protected virtual void OnUpdateBanner(bool isShow)
    {
        if(UpdateBannerAdsHandler != null)
        {
            UpdateBannerAdsHandler(isShow);
        }
    }
}
