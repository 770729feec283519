/*
 * On game start, sets the icon of each primary and secondary item slot to the sprite that matches
 * its saved upgrade level. Levels come from the game data manager's ingredient, tools and drink
 * level lists. They are bucketed into sprite tiers before indexing the item manager's sprite
 * arrays. Each level list must hold at least as many entries as there are slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIInGameUpgradebleItems : MonoBehaviour
{
    public Image[] _primaryItems;
    public Image[] _secondaryItems;

    /// <summary>
    /// Filled on game start from the game data manager; entry i belongs to slot i.
    /// </summary>
    public List<int> _primaryLevels;
    public List<int> _secondaryLevels;
    public List<int> _toolsLevels;

    void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_onGameStartEvent;
    }

    void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_onGameStartEvent;
    }

    private void EventManager_onGameStartEvent()
    {
        int i = 0;

        _primaryLevels = GameDataManager.Instance._ingrediendtUpgradeLevel;
        _toolsLevels = GameDataManager.Instance._toolsUpgradeLevel;

        for (i = 0; i < _primaryItems.Length; i++)
        {
            int upgradeId = _primaryLevels[i];

            // Levels map to tiers: up to 1 gives 0, 2–3 give 1, 4–5 give 2, 6–7 give 3 and 8–10
            // give 4, so level 4 selects _sprites[2].
            if (upgradeId <= 1)
            {
                upgradeId = 0;
            }
            else if (upgradeId <= 3)
            {
                upgradeId = 1;
            }
            else if (upgradeId <= 5)
            {
                upgradeId = 2;
            }
            else if (upgradeId <= 7)
            {
                upgradeId = 3;
            }
            else if (upgradeId <= 10)
            {
                upgradeId = 4;
            }

            // Primary slot 2 ignores its ingredient level and uses the first tools level, bucketed
            // the same way.
            if (i == 2)
            {
                upgradeId = _toolsLevels[0];

                if (upgradeId <= 1)
                {
                    upgradeId = 0;
                }
                else if (upgradeId <= 3)
                {
                    upgradeId = 1;
                }
                else if (upgradeId <= 5)
                {
                    upgradeId = 2;
                }
                else if (upgradeId <= 7)
                {
                    upgradeId = 3;
                }
                else if (upgradeId <= 10)
                {
                    upgradeId = 4;
                }

                _primaryItems[i].sprite = ItemManager.Instance._primaryItemSprites[i]._sprites[upgradeId];
            }
            else
            {
                _primaryItems[i].sprite = ItemManager.Instance._primaryItemSprites[i]._sprites[upgradeId];
            }
        }

        _secondaryLevels = GameDataManager.Instance._drinkUpgradeLevel;

        for (i = 0; i < _secondaryItems.Length; i++)
        {
            // Drink levels are bucketed into the same tiers as the primary slots.
            int upgradeId = _secondaryLevels[i];

            if (upgradeId <= 1)
            {
                upgradeId = 0;
            }
            else if (upgradeId <= 3)
            {
                upgradeId = 1;
            }
            else if (upgradeId <= 5)
            {
                upgradeId = 2;
            }
            else if (upgradeId <= 7)
            {
                upgradeId = 3;
            }
            else if (upgradeId <= 10)
            {
                upgradeId = 4;
            }

            _secondaryItems[i].sprite = ItemManager.Instance._secondaryItemSprites[i]._sprites[upgradeId];
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
