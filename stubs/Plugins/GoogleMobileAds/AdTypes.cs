// Stand-in for the mobile ads plug-in's GoogleMobileAds.Api value types (ads service): AdSize, AdPosition and the event arguments.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }

        public double Amount { get; set; }
    }

    // Named by GoogleMobileAds.Common.IAdLoaderClient (src/); no native ads are ever loaded here.
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
