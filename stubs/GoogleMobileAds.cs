// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api). No ad network is reached: a
// load is filled at once with a blank ad, Show prints one line naming the ad and uses it up.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => OnAdLoaded?.Invoke(this, EventArgs.Empty);

        public void Hide() => Console.WriteLine("Ad: banner hidden");
    }

    public abstract class FullScreenAd
    {
        bool loaded;
        protected abstract string Kind { get; }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded) Console.WriteLine("Ad: " + Kind + " shown");
            loaded = false;
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        public InterstitialAd(string adUnitId) { }
        protected override string Kind => "interstitial";
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        protected override string Kind => "rewarded video";
    }
}
