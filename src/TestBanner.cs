/*
 * Shows a Google Mobile Ads banner at the bottom of the screen. Awake publishes the instance so
 * BGLoading's Start can call RequestBanner. That call builds a BannerView, hooks its five events
 * to handlers that only log, and loads a default request. HideBanner works on the view the last
 * request created.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class TestBanner : MonoBehaviour {
    /// <summary>
    /// Created only by RequestBanner, so HideBanner needs that call first.
    /// </summary>
    private BannerView bannerView;
    public static TestBanner instance;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
	void Start () {
	}
    public void RequestBanner() {
        // Every call builds a new BannerView and replaces the reference to the previous one.
        string adUnitId = "YOUR_AD_UNIT_ID";
        // create banner on bottom of screen
        this.bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeftApplication;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        this.bannerView.LoadAd(request);
    }
    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // The SDK's failure message is logged and no retry is made.
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }
    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");
    }
    public void HandleOnAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
    public void HideBanner() {
        bannerView.Hide();
    }
}
