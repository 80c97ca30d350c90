// Stand-in for the mobile ads plug-in's GoogleMobileAds.Api.AdRequest (ads service): a request with its test devices.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        private readonly List<string> _testDevices;

        private AdRequest(List<string> testDevices)
        {
            _testDevices = testDevices;
        }

        public class Builder
        {
            private readonly List<string> _testDevices = new List<string>();

            public Builder AddTestDevice(string deviceId)
            {
                _testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(_testDevices));
            }
        }
    }
}
