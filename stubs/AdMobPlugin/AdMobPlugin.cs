// Stand-in for the AdMob plug-in: each call writes what was asked, and no ad is shown.
using System;

public static class AdMobPlugin
{
    public static void ShowBannerView()
    {
        Console.WriteLine("AdMob: banner shown");
    }

    public static void HideBannerView()
    {
        Console.WriteLine("AdMob: banner hidden");
    }

    public static void RequestBannerAd(bool isTesting, string extras)
    {
        Console.WriteLine("AdMob: banner requested");
    }
}
