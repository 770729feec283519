/*
 * Drives the in-game HUD. It keeps a static instance and, while enabled, listens to game events to
 * update the coin, timer and goal displays and the star animations. On game start it resets the
 * HUD and shows only the toppings and drinks unlocked for the current stage. Pause, resume and
 * exit buttons switch the current scene, toggle the pause panel and register the matching
 * back-button action.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIInGame : MonoBehaviour
{
    public static UIInGame Instance;

    public Animator _animTransition;
    public TextMeshProUGUI _tStageTransition;
    public Image _goalProgress;
    public TextMeshProUGUI _tGold, _tTime;

    public Animator[] _goalStarAnims;

    public GameObject[] _topping, _drinks;

    private void Awake()
    {
        // Each Awake overwrites Instance, so the most recently awakened copy is the one other code
        // reaches.
        Instance = this;
    }

    void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
        EventManager.onUpdateUICoinEvent += EventManager_OnUpdateUICoinEvent;
        EventManager.onUpdateUITimeEvent += EventManager_OnUpdateUITimeEvent;
        EventManager.onUpdateUIGoalEvent += EventManager_OnUpdateUIGoalEvent;
        EventManager.onActivateStarGoalEvent += EventManager_OnActivateStarGoalEvent;
    }

    void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
        EventManager.onUpdateUICoinEvent -= EventManager_OnUpdateUICoinEvent;
        EventManager.onUpdateUITimeEvent -= EventManager_OnUpdateUITimeEvent;
        EventManager.onUpdateUIGoalEvent -= EventManager_OnUpdateUIGoalEvent;
        EventManager.onActivateStarGoalEvent -= EventManager_OnActivateStarGoalEvent;
    }

    private void EventManager_OnActivateStarGoalEvent(int starId)
    {
        // starId indexes _goalStarAnims directly, so it must fall within the array of goal star
        // animators.
        _goalStarAnims[starId].SetTrigger("isActivate");
        AudioManager.Play(_AUDIOID.sfxIngameStarAchieve.ToString());
    }

    public void ButtonPause()
    {
        AudioManager.Play(_AUDIOID.sfxButtonOK.ToString());
        // Both the static and instance scene fields are set to PAUSE, and the back button is then
        // bound to the action stored at the PAUSE enum's index.
        GameController.CurScene = GameController.Instance._curScene = GAME_SCENE.PAUSE;
        UIMenu.Instance._gamePause.SetActive(true);
        GameController.Instance._backButtonHandler.RegisterActionButton(GameController.Instance._backButtons[(int)GAME_SCENE.PAUSE]);
    }

    public void ButtonResume()
    {
        AudioManager.Play(_AUDIOID.sfxButtonOK.ToString());
        GameController.CurScene = GameController.Instance._curScene = GAME_SCENE.INGAME;
        UIMenu.Instance._gamePause.SetActive(false);
        GameController.Instance._backButtonHandler.RegisterActionButton(GameController.Instance._backButtons[(int)GAME_SCENE.INGAME]);
    }

    public void ButtonExit()
    {
        AudioManager.Play(_AUDIOID.sfxButtonBack.ToString());
        StageManager.Instance.ExitIngame();
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }

    private void EventManager_OnGameStartEvent()
    {
        // Requests an interstitial at game start; the result-screen buttons later call
        // ShowInterstitial.
        AdMobController.Instance.RequestInterstitial();
        _animTransition.SetTrigger("SetIntro");
        _goalStarAnims[0].SetTrigger("isIdle");
        _goalStarAnims[1].SetTrigger("isIdle");
        _goalStarAnims[2].SetTrigger("isIdle");

        _tStageTransition.text = "Stage " + StageManager.Instance._curStage;

        // Everything is hidden first, then item i is shown once the current stage reaches entry i
        // of its unlock list; with unlock stage 3, the item appears from stage 3 on. Unlock lists
        // must be no longer than the item arrays.
        int i = 0;
        for (i = 0; i < _topping.Length; i++)
        {
            _topping[i].SetActive(false);
        }

        for (i = 0; i < _drinks.Length; i++)
        {
            _drinks[i].SetActive(false);
        }

        for (i = 0; i < StageManager.Instance._toppingUnlock.Length; i++)
        {
            if (StageManager.Instance._curStage >= StageManager.Instance._toppingUnlock[i])
            {
                _topping[i].SetActive(true);
            }
        }

        for (i = 0; i < StageManager.Instance._drinkUnlock.Length; i++)
        {
            if (StageManager.Instance._curStage >= StageManager.Instance._drinkUnlock[i])
            {
                _drinks[i].SetActive(true);
            }
        }
    }

    private void EventManager_OnUpdateUITimeEvent(float value)
    {
        // Seconds are clamped to 0 to 100000 and shown as minutes:seconds, so 125 becomes 02:05.
        value = Mathf.Clamp(value, 0, 100000);
        string minute = Mathf.Floor(value / 60).ToString("00");
        string seconds = Mathf.Floor(value % 60).ToString("00");
        _tTime.text = minute + ":" + seconds;
    }

    private void EventManager_OnUpdateUIGoalEvent(double value, double maxValue)
    {
        // Progress fills as value over maxValue, so 250 of 1,000 gives 0.25.
        _goalProgress.fillAmount = (float)MathHelper.Clamp(value/maxValue, 0, maxValue);
    }

    private void EventManager_OnUpdateUICoinEvent(double value)
    {
        _tGold.text = value.ToString("N0");
    }
}
