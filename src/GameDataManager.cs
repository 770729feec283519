/*
 * Reads the player's coin, diamond and win totals, upgrade levels, stage progress and achievement
 * progress from PlayerPrefs on Awake, and writes each one back under the same key when it changes.
 * The stage entries are counted from GameContentManager's stage list, and achievement progress is
 * stored straight into GameContentManager's achievement items, so that manager's Awake must run
 * first. The static Update methods save at once, and the gold and diamond ones also ask
 * EventManager to refresh the totals on screen. Stage and achievement data are written only when
 * SaveStageGameData or SaveAchievementProgress is called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved data, kept in PlayerPrefs. Awake needs GameContentManager to have loaded.
/// </summary>
public class GameDataManager : MonoBehaviour
{
    public static GameDataManager Instance;

    public static float TotalCoinCollect;
    public static float TotalDiamondCollect;
    public static int TotalWins;
    public static float TotalTipsBuff;

    // One level per item, each counted from 1.
    public List<int> _toolsUpgradeLevel;
    public List<int> _ingrediendtUpgradeLevel;
    public List<int> _drinkUpgradeLevel;

    // One entry per stage plus one, so the last stage's win can unlock the entry after it.
    public List<StageSaveDataClass> _stageSaveDataList;

    void Awake()
    {
        Instance = this;
        TotalCoinCollect = PlayerPrefs.GetFloat("TotalGold", 0);
        TotalDiamondCollect = PlayerPrefs.GetFloat("TotalDiamond", 0);
        TotalWins = PlayerPrefs.GetInt("TotalWins", 0);

        // LoadLevels overwrites entries in place, so each list's length, set in the inspector,
        // decides how many levels are read. The keys are the prefix plus the index, e.g.
        // ToolsLevel0 and ToolsLevel1.
        LoadLevels(_toolsUpgradeLevel, "ToolsLevel");
        LoadLevels(_ingrediendtUpgradeLevel, "IngredientLevel");
        LoadLevels(_drinkUpgradeLevel, "DrinkLevel");

        _stageSaveDataList = new List<StageSaveDataClass>();
        // With 5 stages in the content, i runs from 0 to 5, giving six entries.
        for (int i = 0; i <= GameContentManager.Instance._items.Count; i++)
        {
            StageSaveDataClass data = new StageSaveDataClass();
            // Stage 1 is open from the start.
            data._isUnlocked = PlayerPrefs.GetInt("StageUnlocked" + i, i == 0 ? 1 : 0) > 0;
            data._starCount = PlayerPrefs.GetInt("StageStars" + i, 0);
            data._highScore = PlayerPrefs.GetFloat("StageHighScore" + i, 0);
            _stageSaveDataList.Add(data);
        }

        for (int i = 0; i < GameContentManager.Instance._achievementDataItems.Count; i++)
        {
            GameContentManager.Instance._achievementDataItems[i]._progress = LoadAchievementProgress(i);
        }
    }

    void LoadLevels(List<int> levels, string key)
    {
        for (int i = 0; i < levels.Count; i++)
        {
            levels[i] = PlayerPrefs.GetInt(key + i, 1);
        }
    }

    public static float GetTotalGoldCollected()
    {
        return TotalCoinCollect;
    }

    public static float GetTotalDiamondCollected()
    {
        return TotalDiamondCollect;
    }

    /// <summary>
    /// Adds value (negative to take gold away), saves and refreshes the totals shown.
    /// </summary>
    public static void UpdateGold(float value)
    {
        TotalCoinCollect += value;
        PlayerPrefs.SetFloat("TotalGold", TotalCoinCollect);
        PlayerPrefs.Save();
        EventManager.UpdateTotalUICoinMethod();
    }

    public static void UpdateDiamond(float value)
    {
        TotalDiamondCollect += value;
        PlayerPrefs.SetFloat("TotalDiamond", TotalDiamondCollect);
        PlayerPrefs.Save();
        EventManager.UpdateTotalUICoinMethod();
    }

    public static void UpdateWinCount()
    {
        TotalWins++;
        PlayerPrefs.SetInt("TotalWins", TotalWins);
        PlayerPrefs.Save();
    }

    public void SaveStageGameData(int id)
    {
        // id indexes the list directly, so it must be below the stage count plus one. The three
        // keys match the ones Awake reads.
        PlayerPrefs.SetInt("StageUnlocked" + id, _stageSaveDataList[id]._isUnlocked ? 1 : 0);
        PlayerPrefs.SetInt("StageStars" + id, _stageSaveDataList[id]._starCount);
        PlayerPrefs.SetFloat("StageHighScore" + id, _stageSaveDataList[id]._highScore);
        PlayerPrefs.Save();
    }

    public float LoadAchievementProgress(int id)
    {
        return PlayerPrefs.GetFloat("Achievement" + id, 0);
    }

    public void SaveAchievementProgress(int id)
    {
        // This saves the progress held on GameContentManager's item, so callers must set _progress
        // before calling it.
        PlayerPrefs.SetFloat("Achievement" + id, GameContentManager.Instance._achievementDataItems[id]._progress);
        PlayerPrefs.Save();
    }
}
