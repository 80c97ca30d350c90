/*
 * Keeps one persistent interstitial ad preloaded so it can be shown on demand. Awake creates the
 * ad and a shared request, OnInit (run from BaseView's Start) starts the first load, and Show
 * either displays a loaded ad and queues a reload or, if nothing is loaded, starts a load without
 * showing anything.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using System;

public class AdmobInterstitialHelper : BaseView
{
    public static AdmobInterstitialHelper Instance;
    [SerializeField]
    private bool _isTesting;
    [SerializeField]
    private string _testDevice;
    [SerializeField]
    private string _id;

    private InterstitialAd _interstitialAdmob;

    private AdRequest _request;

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

            _interstitialAdmob = new InterstitialAd(_id);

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

    protected override void OnInit()
    {
        base.OnInit();

        // Loading begins at Start through BaseView.Init, so a Show right after the scene loads may
        // still find nothing ready.
        _interstitialAdmob.LoadAd(_request);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();
    }

    public void Show()
    {
        if (_interstitialAdmob.IsLoaded())
        {
            _interstitialAdmob.Show();

            // The next load starts one frame later through the coroutine, not in the same call as
            // Show.
            StartCoroutine(ThreadLoadAd());
        }
        else
        {
            // The caller gets no ad this time; a later Show can succeed once this load finishes.
            _interstitialAdmob.LoadAd(_request);
        }
    }

    IEnumerator ThreadLoadAd()
    {
        yield return null;
        _interstitialAdmob.LoadAd(_request);
    }
}
