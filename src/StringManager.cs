/*
 * Holds static readonly strings used as shared names: a player tag, keys for settings, the no-ads
 * purchase and tutorial steps, and a store page address.
 */
using UnityEngine;

/// <summary>
/// Constant strings
/// </summary>
public static class StringManager
{
    /// <summary>
    /// These are static readonly rather than const, so their values are read at run time and are
    /// not copied into the code that uses them.
    /// </summary>
    public static readonly string PlayerTag = "Player";

    public static readonly string RatePrefs = "Rate";

    public static readonly string AudioPrefs = "Audio";
    public static readonly string MusicPrefs = "Music";

    public static readonly string NotificationPrefs = "Notification";

    public static readonly string NoAdsPurchased = "NoAds";

    public static readonly string TutorialPrefs = "TutorialTap";
    public static readonly string AdsTutorialPrefs = "AdsTut";
    public static readonly string AchievementTutPrefs = "AchievementTut";
    public static readonly string UnlockCarTutPrefs = "UnlockTut";
    public static readonly string UpgradeCarTutPrefs = "UpgradeTut";
    public static readonly string AchievementMenuTutPrefs = "AchieveMenuTut";
    public static readonly string OptMenuTutPrefs = "OptMenuTut";

    public static readonly string PlayStoreLink = "https://play.google.com/store/apps/details?id=com.VeltaRo.ZiggyZag&hl=en";
}
