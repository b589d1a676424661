// Stand-in for the advert network: no advert is ready here, unless a test says so.
using System;

namespace Dordevel {

    public static class DordevelAds {

        public static bool isAdReady = false;

        // shows the ready advert, which uses it up
        public static void ShowAd() {
            Console.WriteLine("advert shown");
            isAdReady = false;
        }

        public static void RunButtonAction() {
            Console.WriteLine("advert button");
        }
    }
}
