/*
 * Shows the saved gold and diamond totals. It reads them in Start and again whenever the
 * total-coin UI event is raised while this component is enabled.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UICoin : MonoBehaviour
{
    public TextMeshProUGUI _tCoin;
    public TextMeshProUGUI _tDiamond;

    //Event Manager
    void OnEnable()
    {
        EventManager.onUpdateTotalUICoinEvent += EventManager_OnUpdateTotalUICoinEvent;
    }

    void OnDisable()
    {
        EventManager.onUpdateTotalUICoinEvent -= EventManager_OnUpdateTotalUICoinEvent;
    }

    //EventManager
    void EventManager_OnUpdateTotalUICoinEvent()
    {
        // N0 formats with group separators and no decimals; for example, 12345.6 becomes 12,346 in
        // an English culture.
        _tCoin.text = GameDataManager.GetTotalGoldCollected().ToString("N0");
        _tDiamond.text = GameDataManager.GetTotalDiamondCollected().ToString("N0");
    }

    void Start()
    {
        _tCoin.text = GameDataManager.GetTotalGoldCollected().ToString("N0");
        _tDiamond.text = GameDataManager.GetTotalDiamondCollected().ToString("N0");
    }
}
