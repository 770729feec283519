/*
 * Shows rewarded and interstitial videos through Unity Ads or Google Mobile Ads, and loads Google
 * banners and interstitials. isAdsReady checks Unity Ads first, then the loaded Google ad, and
 * records the network that can serve it in the shared static currentActiveProvider. ShowAds then
 * reads that field to pick the network, so a readiness check should come before each show. Ad unit
 * ids are copied from inspector fields into statics in Awake, and the Google ad is requested again
 * after each reward or close.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

// UnityEx
using UnityEngine.Advertisements;

public class AdMobController : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it refers to the last instance whose Awake ran.
    /// </summary>
    public static AdMobController Instance;

    /// <summary>
    /// What the rewarded ad being shown pays for.
    /// </summary>
    public REWARDEDADS_TYPE _rewardedAds;

    /// <summary>
    /// Null until RequestGoogleRewardedAds runs; every readiness check guards on null before
    /// calling IsLoaded.
    /// </summary>
    private static RewardBasedVideoAd googleRewaredVideoAds;
    private static InterstitialAd googleInterstitialAds;

    /// <summary>
    /// Static and shared by all calls: isAdsReady and ShowAds write it, ShowAds reads it, and Start
    /// resets it.
    /// </summary>
    private static AdsProvider currentActiveProvider = AdsProvider.GoogleMobileAds;

    /// <summary>
    /// Static copies of the inspector ids below, so the static request methods can reach them.
    /// </summary>
    public static string sBannerId;
    public static string sInterstitilaId;
    public static string sRewardedVideAdsId;

    public string _sBannerId;
    public string _sInterstitilaId;
    public string _sRewardedVideAdsId;
    

    void Awake()
    {
        Instance = this;
        // The requests read the static ids.
        sBannerId = _sBannerId;
        sInterstitilaId = _sInterstitilaId;
        sRewardedVideAdsId = _sRewardedVideAdsId;
    }

	/// <summary>
	/// Runs after Awake and resets the static provider, discarding a choice left by an earlier
	/// check or instance.
	/// </summary>
	public void Start () {
        currentActiveProvider = AdsProvider.GoogleMobileAds;
    }

    /// <summary>
    /// Returns true if either network can serve the type, and as a side effect stores which one.
    /// For example, Unity not ready but the Google rewarded ad loaded sets GoogleMobileAds and
    /// returns true. If neither is ready, or the type is neither case, it returns false and leaves
    /// the provider unchanged.
    /// </summary>
    public static bool isAdsReady(AdsType adsType)
    {
        bool result = false;

        //we give primary UnityAds provider
        if (adsType == AdsType.rewardedVideo)
        {
            // The placement checked is the enum member's name, for example "rewardedVideo".
            if (Advertisement.IsReady(adsType.ToString()))
            {
                currentActiveProvider = AdsProvider.UnityAds;
                result = true;
            }
            else if (googleRewaredVideoAds != null && googleRewaredVideoAds.IsLoaded())
            {
                currentActiveProvider = AdsProvider.GoogleMobileAds;
                result = true;
            }
        }
        else if (adsType == AdsType.interstitialVideo)
        {
            if (Advertisement.IsReady(adsType.ToString()))
            {
                currentActiveProvider = AdsProvider.UnityAds;
                result = true;
            }
            else if (googleInterstitialAds != null && googleInterstitialAds.IsLoaded())
            {
                currentActiveProvider = AdsProvider.GoogleMobileAds;
                result = true;
            }
        }

        return result;
    }

    public static bool isRewardedAdsReady()
    {
        return isAdsReady(AdsType.rewardedVideo);
    }

    public static bool isVideoAdsReady()
    {
        return isAdsReady(AdsType.interstitialVideo);
    }

    public void ShowRewardedAds(Action<ShowResult> callback)
    {
        ShowAds(AdsType.rewardedVideo, callback);
    }

    public void ShowVideoAds(Action<ShowResult> callback)
    {
        ShowAds(AdsType.interstitialVideo, callback);
    }

    public void RequestInterstitial()
    {
        RequestGoogleInterstitialAds();
    }

    /// <summary>
    /// Shows the Google interstitial if RequestInterstitial has loaded one.
    /// </summary>
    public void ShowInterstitial()
    {
        if (googleInterstitialAds != null && googleInterstitialAds.IsLoaded())
        {
            googleInterstitialAds.Show();
        }
    }

    /// <summary>
    /// Uses whatever network currentActiveProvider names, so its result depends on the last
    /// isAdsReady call.
    /// </summary>
    public static void ShowAds(AdsType adsType, Action<ShowResult> callback)
    {
        if (Debug.isDebugBuild)
            Debug.Log("Try show " + adsType.ToString() + " from " + currentActiveProvider.ToString());

        if(currentActiveProvider == AdsProvider.UnityAds)
        {
            switch (adsType)
            {
                case AdsType.rewardedVideo:
                    Advertisement.Show(adsType.ToString(), new ShowOptions
                    {
                        resultCallback = callback
                    });
                    break;
                // Interstitials are shown from the "video" placement, not the enum-named placement
                // that isAdsReady checked.
                case AdsType.interstitialVideo:
                    //switch to use default instead video interstitial Advertisement
                    Advertisement.Show("video", new ShowOptions
                    {
                        resultCallback = callback
                    });
                    break;
            }

            // Returning here keeps the Unity path from also running the Google code below.
            return;
        }

        //or check if it was loaded, if not we load it again
        if (adsType == AdsType.interstitialVideo)
        {
            // Here the provider is not Unity, because that case returned above. An unloaded ad is
            // requested again before the show below.
            if (googleInterstitialAds != null && googleInterstitialAds.IsLoaded())
            {
                currentActiveProvider = AdsProvider.GoogleMobileAds;
            }
            else
            {
                RequestGoogleInterstitialAds();
            }
        }
        else if (adsType == AdsType.rewardedVideo)
        {
            if (googleRewaredVideoAds != null && googleRewaredVideoAds.IsLoaded())
            {
                currentActiveProvider = AdsProvider.GoogleMobileAds;
            }
            else
            {
                RequestGoogleRewardedAds();
            }
        }

        if(currentActiveProvider == AdsProvider.GoogleMobileAds)
        {
            if (adsType == AdsType.rewardedVideo)
            {
                // Declared null first so the lambda can refer to itself and unsubscribe, which
                // makes the handler run once per show.
                EventHandler<Reward> onRewarded = null;
                onRewarded = (sender, reward) =>
                {
                    googleRewaredVideoAds.OnAdRewarded -= onRewarded;

                    if (callback != null)
                    {
                        // The callback runs only from this reward event, so a rewarded show that
                        // pays no reward never reports back.
                        callback(ShowResult.Finished);
                    }
                    if (Debug.isDebugBuild)
                        Debug.Log("Close Rewarded from Google");

                    
                    // Loads the next rewarded ad so a later isAdsReady can find one.
                    RequestGoogleRewardedAds();
                };
                googleRewaredVideoAds.OnAdRewarded += onRewarded;

                googleRewaredVideoAds.Show();

            }
            else
            {
                // Runs when the interstitial closes, reports Finished, then requests a new
                // interstitial object.
                googleInterstitialAds.OnAdClosed += (sender, args) =>
                {
                    if (callback != null)
                    {
                        callback(ShowResult.Finished);

                    }
                    if (Debug.isDebugBuild)
                        Debug.Log("Close Interstitial from Google");

                   
                    RequestGoogleInterstitialAds();
                };

                googleInterstitialAds.Show();
            }
        }
        else if (currentActiveProvider == AdsProvider.UnityAds)
        {
            Advertisement.Show(adsType.ToString(), new ShowOptions
            {
                resultCallback = callback
            });
        }


    }

    public static void RequestBanner()
    {
        // Each call creates a new bottom banner with the static id; the view is not stored in a
        // field.
        BannerView bannerView = new BannerView(sBannerId, AdSize.Banner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);

    }

    static void RequestGoogleInterstitialAds()
    {
        // Replaces the static field on every call, so readiness checks look at the new object and
        // its load.
        googleInterstitialAds = new InterstitialAd(sInterstitilaId);


        AdRequest request = new AdRequest.Builder().Build();
        googleInterstitialAds.LoadAd(request);
    }

    static void RequestGoogleRewardedAds()
    {
        // Rewarded video uses the library's shared instance, and the unit id is passed with each
        // load.
        googleRewaredVideoAds = RewardBasedVideoAd.Instance;

        AdRequest request = new AdRequest.Builder().Build();
        googleRewaredVideoAds.LoadAd(request, sRewardedVideAdsId);
    }
}
