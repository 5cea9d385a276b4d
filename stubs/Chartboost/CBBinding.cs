// Stand-in for the Chartboost ad plug-in: each call writes what was asked, and no ad is shown.
using System;

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature)
        {
            Console.WriteLine("Chartboost: init");
        }

        public static void cacheInterstitial(string location)
        {
            Console.WriteLine("Chartboost: interstitial cached at " + location);
        }

        public static void showInterstitial(string location)
        {
            Console.WriteLine("Chartboost: interstitial shown at " + location);
        }

        public static void showMoreApps()
        {
            Console.WriteLine("Chartboost: more apps shown");
        }
    }
}
