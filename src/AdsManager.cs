using UnityEngine;
using GoogleMobileAds.Api;
/// <summary>
/// Holds the interstitial and the rewarded video. ads is set in Awake, so the menu can offer the
/// video from its Update and a round's end can show the interstitial.
/// </summary>
public class AdsManager : MonoBehaviour {
    public static AdsManager ads;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    // Use this for initialization
    void Awake()
    {
        ads = this;
        string adUnitId = "YOUR_AD_UNIT_ID";
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial = new InterstitialAd(adUnitId);
        this.interstitial.LoadAd(request);
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.LoadAd(request);
    }
    public void ShowVideo() {
        if (rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
        }
    }
    public void ShowInterstitial() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
    }
}
