// Stand-in for the Google Mobile Ads plug-in: each call writes what was asked, and no ad is shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("AdMob: banner loaded at " + position);
        }

        public void Hide()
        {
            Console.WriteLine("AdMob: banner hidden");
        }

        public void Destroy()
        {
            Console.WriteLine("AdMob: banner destroyed");
        }
    }
}
