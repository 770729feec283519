// Plain stand-ins for the ad services: Unity Ads (always ready; Show reports Finished), Google Mobile
// Ads (LoadAd makes an ad loaded; Show raises OnAdRewarded or OnAdClosed) and YouAppi (load succeeds;
// show plays the ad's events in order). No ad is fetched or shown; each show is printed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Unity Ads: " + placementId + " shown");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace GoogleMobileAds.Api
{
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

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    /// <summary>
    /// This Reward is empty, unlike the Google Mobile Ads Reward, which carries the reward's Type
    /// and Amount.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    public class BannerView
    {
        readonly string adUnitId;

        /// <summary>
        /// This stub drops the size and position, unlike the Google Mobile Ads BannerView, which
        /// places a banner of that size at that position.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("AdMob: banner " + adUnitId + " shown");
        }
    }

    // What an interstitial and a rewarded video share here: a loaded ad is shown once.
    public class LoadedAd
    {
        protected string adUnitId;
        bool loaded;

        protected void Load(string adUnitId)
        {
            this.adUnitId = adUnitId;
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected bool ShowLoaded(string kind)
        {
            if (!loaded)
                return false;
            loaded = false;
            Console.WriteLine("AdMob: " + kind + " " + adUnitId + " shown");
            return true;
        }
    }

    public class InterstitialAd : LoadedAd
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId);
        }

        public void Show()
        {
            if (ShowLoaded("interstitial"))
                OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd : LoadedAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        /// <summary>
        /// This is the only event of this stub's rewarded video. The Google Mobile Ads class also
        /// has load, open and close events, which this stub lacks.
        /// </summary>
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load(adUnitId);
        }

        public void Show()
        {
            if (ShowLoaded("rewarded video"))
                OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}

namespace YouAPPiSDK.Api
{
    public class AdUnitEventArg : EventArgs
    {
    }

    public class ErrorEventArgs : EventArgs
    {
        public string _errorCode;
        public string _errorMessage;
    }

    public class YAAdUnit
    {
        readonly string adUnitId;

        public event EventHandler<AdUnitEventArg> LoadSuccess, AdStarted, AdEnded, CardShow, CardClose, AdClick;
        public event EventHandler<ErrorEventArgs> LoadFailure, ShowFailure;

        internal YAAdUnit(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void load()
        {
            LoadSuccess?.Invoke(this, new AdUnitEventArg());
        }

        public void show()
        {
            Console.WriteLine("YouAppi: " + adUnitId + " shown");
            AdStarted?.Invoke(this, new AdUnitEventArg());
            Play();
            AdEnded?.Invoke(this, new AdUnitEventArg());
        }

        protected virtual void Play()
        {
        }
    }

    public class YAInterstitialAd : YAAdUnit
    {
        internal YAInterstitialAd(string adUnitId) : base(adUnitId)
        {
        }
    }

    public class YAInterstitialVideoAd : YAAdUnit
    {
        public event EventHandler<AdUnitEventArg> VideoStart, VideoEnd;

        internal YAInterstitialVideoAd(string adUnitId) : base(adUnitId)
        {
        }

        protected override void Play()
        {
            VideoStart?.Invoke(this, new AdUnitEventArg());
            VideoEnd?.Invoke(this, new AdUnitEventArg());
        }
    }

    public class YARewardedVideoAd : YAInterstitialVideoAd
    {
        public event EventHandler<AdUnitEventArg> Rewarded;

        internal YARewardedVideoAd(string adUnitId) : base(adUnitId)
        {
        }

        protected override void Play()
        {
            base.Play();
            Rewarded?.Invoke(this, new AdUnitEventArg());
        }
    }

    public class YouAppi
    {
        public bool isInitialized { get; private set; }
        public bool userConsent { get; set; }
        public bool ageRestrictedUser { get; set; }

        public void initialize(string accessToken, bool enableLogs)
        {
            isInitialized = true;
        }

        public YAInterstitialAd interstitialAd(string adUnitId)
        {
            return new YAInterstitialAd(adUnitId);
        }

        public YAInterstitialVideoAd interstitialVideo(string adUnitId)
        {
            return new YAInterstitialVideoAd(adUnitId);
        }

        public YARewardedVideoAd rewardedVideo(string adUnitId)
        {
            return new YARewardedVideoAd(adUnitId);
        }
    }
}
