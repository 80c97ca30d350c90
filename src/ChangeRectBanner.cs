/*
 * Resizes its RectTransform to keep clear of the AdMob banner. It applies the banner's current
 * state when initialized or enabled and then follows UpdateBannerAdsHandler; each step returns
 * early if no banner helper exists.
 */
using UnityEngine;

public class ChangeRectBanner : BaseView
{
    [SerializeField]
    private Canvas _canvas;

    private RectTransform _rectTransform
    {
        get
        {
            return transform as RectTransform;
        }
    }

    protected override void OnInit()
    {
        base.OnInit();

        if (AdmobBannerHelper.Instance == null) return;

        UpdateRect(AdmobBannerHelper.Instance.IsShowBanner);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (AdmobBannerHelper.Instance == null) return;

        UpdateRect(AdmobBannerHelper.Instance.IsShowBanner);
    }

    protected override void OnAddEvent()
    {
        base.OnAddEvent();

        if (AdmobBannerHelper.Instance == null) return;

        AdmobBannerHelper.Instance.UpdateBannerAdsHandler += Instance_ShowBannerHandler;
    }

    protected override void OnRemoveEvent()
    {
        base.OnRemoveEvent();

        if (AdmobBannerHelper.Instance == null) return;

        AdmobBannerHelper.Instance.UpdateBannerAdsHandler -= Instance_ShowBannerHandler;
    }

    private void Instance_ShowBannerHandler(bool isShow)
    {
        UpdateRect(isShow);
    }

    void UpdateRect(bool isShow)
    {
        if (isShow)
        {
            // The point lies one banner height below the screen's vertical middle, so with the
            // canvas origin at its center its local y is negative by about that height in canvas
            // units; a 1280 px screen at dpi 320 gives y = 640 - 100 = 540.
            Vector2 screenPos = new Vector2(0f, (Screen.height / 2) - AdmobBannerHelper.Instance.CalculateBannerHeight());
            Vector2 uiLocalPos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvas.transform as RectTransform, screenPos, _canvas.worldCamera, out uiLocalPos);

            // Top moves the top edge down by the banner height plus 10 units, Bottom raises the
            // bottom edge by the same amount, and other positions leave the rect as it is.
            if (AdmobBannerHelper.Instance.GetAdPosition() == GoogleMobileAds.Api.AdPosition.Top)
            {
                _rectTransform.offsetMax = new Vector2(0, uiLocalPos.y - 10);
            }
            else if (AdmobBannerHelper.Instance.GetAdPosition() == GoogleMobileAds.Api.AdPosition.Bottom)
            {
                _rectTransform.offsetMin = new Vector2(0, -uiLocalPos.y + 10);
            }

        }
        else
        {
            // Zero offsets stretch the rect back to its anchors.
            _rectTransform.offsetMax = new Vector2(0, 0);
            _rectTransform.offsetMin = new Vector2(0, 0);
        }
    }
}
