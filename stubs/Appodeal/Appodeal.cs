// Stand-in for the Appodeal ad service (AppodealAds.Unity.Api): no ads are fetched or shown. initialize
// marks the requested ad types loaded; setBannerCallbacks calls onBannerLoaded when a banner is loaded;
// show prints which ad would be shown.
namespace AppodealAds.Unity.Api {
    using System;
    using AppodealAds.Unity.Common;

    public class Appodeal {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int REWARDED_VIDEO = 4;

        private static int _loaded;

        public static void disableLocationPermissionCheck() {}

        public static void initialize(string appKey, int adTypes) {
            _loaded = adTypes;
            Console.WriteLine("ads: initialised");
        }

        public static void setBannerCallbacks(IBannerAdListener listener) {
            if (isLoaded(BANNER)) {
                listener.onBannerLoaded();
            }
        }

        public static bool isLoaded(int adTypes) {
            return (_loaded & adTypes) == adTypes;
        }

        public static bool show(int adTypes) {
            var name = adTypes == BANNER ? "banner" : adTypes == INTERSTITIAL ? "interstitial" : "rewarded video";
            Console.WriteLine("ad: " + name + " shown");
            return true;
        }
    }
}
