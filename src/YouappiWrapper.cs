/*
 * Sets up the ad SDK once in Start and exposes show calls for three ad units: a display
 * interstitial, an interstitial video and a rewarded video. The SDK object, the ad units and the
 * readiness flags are static, so they are shared across the class, while Instance points at the
 * component that woke most recently. Start initializes the SDK, creates the units, attaches
 * handlers that log to _tDebug and keep the ready flags in step, and then loads the two video
 * units. The video units reload after playback, and the display interstitial is shown as soon as
 * it loads.
 */
using UnityEngine;
using UnityEngine.UI;
using YouAPPiSDK.Api;
public class YouappiWrapper : MonoBehaviour
{
    /// <summary>
    /// Passed to initialize in Start before any ad unit is created.
    /// </summary>
    const string accessToken = "YOUR_YOUAPPI_ACCESS_TOKEN";

    /// <summary>
    /// Awake and every event handler append to this text, so it must be assigned before Awake runs
    /// or the first write throws.
    /// </summary>
    public Text _tDebug;

    public static YouAppi youAppi;
    public static YAInterstitialAd interstitialAd;
    public static YAInterstitialVideoAd interstitialVideoAd;
    public static YARewardedVideoAd rewardedVideoAd;

    /// <summary>
    /// Each flag turns true only on its unit's LoadSuccess and false on load failure, show failure
    /// or end of playback. Only the rewarded flag is read in this class, by
    /// showYouAppiRewardedVideoAd.
    /// </summary>
    public static bool _youappiRewardedAdsReady = false;
    public static bool _youappiInterstitialAdsReady = false;
    public static bool _youappiInterstitialVideoAdsReady = false;

    string adsID = string.Empty;
    public static YouappiWrapper Instance = null;

    /// <summary>
    /// Each Awake overwrites the static Instance with this component.
    /// </summary>
    void Awake()
    {
        Instance = this;
        _tDebug.text += "Test";
    }

    /// <summary>
    /// Empties the log, and handlers keep appending afterwards.
    /// </summary>
    public void ClearText()
    {
        _tDebug.text = string.Empty;
    }

    void Start()
    {
        Debug.Log("You Appi wrapper Init");
        youAppi = new YouAppi();
        // The SDK is initialized first because the consent settings and the ad unit factories
        // below are all used on this same youAppi object.
        youAppi.initialize(accessToken, true);

        Debug.Log(" Init");
        
        adsID = "Gambir Kolak Express";

        // Optional: Set user consent
        youAppi.userConsent = true; /* true if user gave the consent, false otherwise */

        // Optional: Set to true if your app is designated for children under 13
        youAppi.ageRestrictedUser = true; /* true if ageRestrictedUser, false otherwise */

        // Check if initialized
        _tDebug.text += "## isInitialized: " + youAppi.isInitialized + "\n";
        _tDebug.text += "## User Consent: " + youAppi.userConsent + "\n";
        _tDebug.text += "## Age Restricted User: " + youAppi.ageRestrictedUser + "\n";

        // Create an ad unit object
        interstitialAd = youAppi.interstitialAd("Interstitial Coffee Shop Express 2");
        // All three units must exist before the subscriptions below, which dereference them.
        interstitialVideoAd = youAppi.interstitialVideo("Interstitial_video_Coffee Shop Express 2");
        rewardedVideoAd = youAppi.rewardedVideo("RewardedAds_Coffee Shop Express 2");

        Debug.Log("You Appi Init");

        #region Interstitial Ads Events

        // A successful load marks the interstitial ready and calls show on it at once, so every
        // completed load of this unit ends in display.
        interstitialAd.LoadSuccess +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## Interstitial ad loaded successfully \n";

                _youappiInterstitialAdsReady = true;
                interstitialAd.show();
            };

        interstitialAd.LoadFailure +=
            delegate (object sender, ErrorEventArgs error)
            {
                _youappiInterstitialAdsReady = false;
                _tDebug.text += "## Failed loading interstitial ad for reason: " + error._errorCode
                + " with error message: " + error._errorMessage;
            };

        interstitialAd.AdStarted +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## Started playing interstitial ad \n";
            };

        // Ending playback or failing to show clears the flag without starting a reload, unlike the
        // two video units.
        interstitialAd.AdEnded +=
            delegate (object sender, AdUnitEventArg args)
            {
                _youappiInterstitialAdsReady = false;
                _tDebug.text += "## Finished playing interstitial ad \n";
            };

        interstitialAd.CardShow +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## CardShow interstitial ad \n";
            };

        interstitialAd.CardClose +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## CardClose interstitial ad \n";
            };

        interstitialAd.ShowFailure +=
            delegate (object sender, ErrorEventArgs error)
            {
                _youappiInterstitialAdsReady = false;
                _tDebug.text += "## ShowFailure interstitial ad \n";
            };

        interstitialAd.AdClick +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## AdClick interstitial ad \n";
            };
        #endregion Interstitial Ads Events

        #region Interstitial Video Ads Events
        interstitialVideoAd.LoadSuccess +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## Interstitial video loaded successfully \n";
                _youappiInterstitialVideoAdsReady = true;
            };

        interstitialVideoAd.LoadFailure +=
            delegate (object sender, ErrorEventArgs error)
            {
                _youappiInterstitialVideoAdsReady = false;

                _tDebug.text += "## Failed loading interstitial video for reason: " + error._errorCode
                + " with error message: " + error._errorMessage;
            };

        interstitialVideoAd.AdStarted +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## Started playing interstitial video \n";
            };

        // After an interstitial video ends, the flag is cleared and a new load starts, so the next
        // LoadSuccess marks the unit ready again.
        interstitialVideoAd.AdEnded +=
            delegate (object sender, AdUnitEventArg args)
            {
                _youappiInterstitialVideoAdsReady = false;
                interstitialVideoAd.load();
                _tDebug.text += "## Finished playing interstitial video \n";
            };

        interstitialVideoAd.VideoStart +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## VideoStart playing interstitial video \n";
            };

        // VideoEnd also clears the flag, but it starts no load.
        interstitialVideoAd.VideoEnd +=
            delegate (object sender, AdUnitEventArg args)
            {
                _youappiInterstitialVideoAdsReady = false;

                _tDebug.text += "## VideoEnd playing interstitial video \n";
            };

        interstitialVideoAd.CardShow +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "##CardShow interstitial video \n";
            };

        interstitialVideoAd.CardClose +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## CardClose interstitial video \n";
            };

        interstitialVideoAd.ShowFailure +=
            delegate (object sender, ErrorEventArgs error)
            {
                _youappiInterstitialVideoAdsReady = false;

                _tDebug.text += "## ShowFailure interstitial video \n";
            };

        interstitialVideoAd.AdClick +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## AdClick interstitial video \n";
            };
        #endregion Interstitial Video Ads Events

        #region Rewarded Video Ads Events
        rewardedVideoAd.LoadSuccess +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## Rewarded video loaded successfully \n";
                _youappiRewardedAdsReady = true;
            };

        rewardedVideoAd.LoadFailure +=
            delegate (object sender, ErrorEventArgs error)
            {
                _youappiRewardedAdsReady = false;

                _tDebug.text += "## Failed loading rewarded video for reason: " + error._errorCode
                + " with error message: " + error._errorMessage;
            };

        rewardedVideoAd.AdStarted +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## Started playing rewarded video \n";
            };

        rewardedVideoAd.AdEnded +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## Finished playing rewarded video \n";
            };

        // Forwards AdMobController.Instance._rewardedAds to the rewarded-finish event. The ready
        // flag is left alone here and reset in VideoEnd.
        rewardedVideoAd.Rewarded +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## Reward event was called \n";
                
                EventManager.YouAppiRewardedAdsFinishMethod(AdMobController.Instance._rewardedAds);
            };


        rewardedVideoAd.VideoStart +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## VideoStart playing rewarded video \n";
            };

        // The rewarded unit reloads when its video ends rather than on AdEnded, which only logs.
        rewardedVideoAd.VideoEnd +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## VideoEnd playing rewarded video \n";
                _youappiRewardedAdsReady = false;
                rewardedVideoAd.load();
            };

        rewardedVideoAd.CardShow +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## CardShow rewarded video \n";
            };

        rewardedVideoAd.CardClose +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## CardClose rewarded video \n";
            };

        // A show failure clears the flag without reloading, so the next showYouAppiRewardedVideoAd
        // call starts the load.
        rewardedVideoAd.ShowFailure +=
            delegate (object sender, ErrorEventArgs error)
            {
                _tDebug.text += "## ShowFailure rewarded video \n";
                _youappiRewardedAdsReady = false;

            };

        rewardedVideoAd.AdClick +=
            delegate (object sender, AdUnitEventArg args)
            {
                _tDebug.text += "## AdClick rewarded video \n";
            };
        #endregion Rewarded Video Ads Events

        // Only the two video units are loaded at start, since loading the display interstitial
        // would show it at once through its LoadSuccess handler.
        interstitialVideoAd.load();
        rewardedVideoAd.load();
    }

    /// <summary>
    /// Calls show with no ready check on _youappiInterstitialAdsReady.
    /// </summary>
    public void showYouAppiInterstitialAd()
    {
        _tDebug.text += "## Loading interstitial ad \n";
        interstitialAd.show();
    }

    /// <summary>
    /// Calls show with no ready check on _youappiInterstitialVideoAdsReady.
    /// </summary>
    public void showYouAppiInterstitialVideoAd()
    {
        _tDebug.text += "## Loading interstitial video \n";
        interstitialVideoAd.show();
    }

    /// <summary>
    /// Shows only when the flag is set. Otherwise it starts a load and shows nothing, so the caller
    /// must call again after LoadSuccess sets the flag.
    /// </summary>
    public void showYouAppiRewardedVideoAd()
    {
        if (_youappiRewardedAdsReady)
        {
            rewardedVideoAd.show();
        }
        else
        {
            rewardedVideoAd.load();
        }
    }
}
