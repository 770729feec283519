using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's configuration, read from Resources/GameContent.json in Awake.
/// </summary>
public class GameContentManager : MonoBehaviour
{
    public static GameContentManager Instance;

    public List<StageDataClass> _items;
    public List<ToolsDataClass> _toolsDataItems;
    public List<float> _toolPrice;
    public List<AchievementDataClass> _achievementDataItems;
    public List<MicroAchievementDataClass> _microAchievementDataItems;

    void Awake()
    {
        Instance = this;
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("GameContent").text, this);

        // _effectLevels is built from the loaded _effectLevel_N fields.
        for (int i = 0; i < _toolsDataItems.Count; i++)
        {
            _toolsDataItems[i].SetUp();
        }
    }
}
