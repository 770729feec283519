/*
 * For each achievement whose _achieved counter is positive, reports 100 percent progress through
 * Unity's Social API, with the achievement's _name as its id. It needs GameContentManager to be
 * loaded.
 */
using UnityEngine;

public class GooglePlayServiceController : MonoBehaviour
{
    public static GooglePlayServiceController Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Reports every achieved savings goal as complete.
    /// </summary>
    public void CheckAchievement()
    {
        foreach (AchievementDataClass achievement in GameContentManager.Instance._achievementDataItems)
        {
            if (achievement._achieved > 0)
            {
                Social.ReportProgress(achievement._name, 100.0, null);
            }
        }
    }
}
