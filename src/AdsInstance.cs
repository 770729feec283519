/*
 * Defines the contract for an ad provider. A subclass is built with its provider token, loads each
 * kind of ad and shows it with an optional callback that receives the Unity Advertisements
 * ShowResult. Observers can subscribe to three reactive flags, which all start false, for
 * interstitial, interstitial video and rewarded readiness.
 */
using System;
using UnityEngine;
using UniRx;
using UnityEngine.Advertisements;

public abstract class AdsInstance
{
    protected string AdsToken;

    public BoolReactiveProperty IsInterstitialAdsReady = new BoolReactiveProperty(false);
    public BoolReactiveProperty IsInterstitialVideoAdsReady = new BoolReactiveProperty(false);
    public BoolReactiveProperty IsRewardedVideoAdsReady = new BoolReactiveProperty(false);

    public AdsInstance(string token)
    {
        AdsToken = token;
    }

    /// <summary>
    /// LoadAds has no declared tie to the four specific load methods, so each subclass decides what
    /// it covers.
    /// </summary>
    public abstract void LoadAds();

    public abstract void LoadBanner();
    public abstract void LoadInterstitialAds();
    public abstract void LoadInterstitialVideoAds();
    public abstract void LoadRewardedAds();

    public abstract void ShowBanner(Action<ShowResult> callback = null);
    public abstract void ShowInterstitialAds(Action<ShowResult> callback = null);
    public abstract void ShowInterstitialVideoAds(Action<ShowResult> callback = null);
    public abstract void ShowRewardedAds(Action<ShowResult> callback = null);
}
