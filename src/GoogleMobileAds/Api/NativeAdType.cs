using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom template is the only native ad type listed.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom template native ad.
        /// </summary>
        CustomTemplate
    }
}
