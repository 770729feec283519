/*
 * Runs one stage of play as a singleton. A play-stage event copies the stage's goal, three star
 * thresholds, time limit and rewards from GameContentManager into fields, resets the per-stage
 * flags, switches to the in-game scene and raises the game-start event. That event's handler
 * resets the counters and the UI and logs analytics. During play, coin events add to
 * _coinCollected and award stars, while Update counts the timer down and sets the closing flags.
 * CheckIfGameFinish banks the collected coins as gold and moves on to the result scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.Analytics;

public class StageManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if more than one StageManager wakes, the last one wins.
    /// </summary>
    public static StageManager Instance = null;

    public int _curStage;

    /// <summary>
    /// Coin thresholds for stars one to three, filled per stage. _activeGoals holds, at the same
    /// index, whether that star has already been awarded.
    /// </summary>
    public float[] _goals;
    public bool[] _activeGoals;

    public float _gold_reward;
    public float _diamond_reward;

    public int[] _toppingUnlock;
    public int[] _drinkUnlock;

    public Transform _coinCollector;

    public Sprite[] _buttonSelects;

    public float _coinCollected;
    public bool _isTimesUp;

    /// <summary>
    /// Static, so other code can read it without the instance. It is set when the timer runs out
    /// and cleared at each stage start.
    /// </summary>
    public static bool _storeClose = false;

    public bool _isLastCutomerServed;

    public bool _isLastCutomerComplete;

    public int _customerServed;

    public int _starCollect;

    public float _maxGoal = 100000;

    public float _max3StarGoal = 100000;

    public float _time = 1000;


    void Awake()
    {
        Instance = this;
    }

    //Event Manager
    void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
        EventManager.onAddCoinEvent += EventManager_OnAddCoinEvent;
        EventManager.onAddDiamondEvent += EventManager_onAddDiamondEvent;

        EventManager.onPlayStageEvent += EventManager_OnPlayStageEvent;
    }

    void OnDisable()
    {
        EventManager.onAddCoinEvent -= EventManager_OnAddCoinEvent;
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
        EventManager.onAddDiamondEvent -= EventManager_onAddDiamondEvent;

        EventManager.onPlayStageEvent -= EventManager_OnPlayStageEvent;
    }

    //EventManager
    void EventManager_OnPlayStageEvent(int stageId)
    {
        // Indexes with _curStage - 1, so _curStage is 1-based and must be set before this event is
        // raised.
        StageDataClass dataClass = GameContentManager.Instance._items[_curStage - 1];
        _isTimesUp = false;
        _storeClose = false;
        _isLastCutomerServed = false;
        _isLastCutomerComplete = false;

        _maxGoal = dataClass._goal;

        _starCollect = 0;
        _goals[0] = dataClass._star1;
        _goals[1] = dataClass._star2;
        _goals[2] = dataClass._star3;
        _max3StarGoal = dataClass._star3;

        // The upgrade level of tool slot 5 picks a time bonus from that tool's effect table. For
        // example, a stage time of 60 with a bonus of 15 starts the clock at 75.
        int toolsLevel = GameDataManager.Instance._toolsUpgradeLevel[5];

        float timeCashier = GameContentManager.Instance._toolsDataItems[5]._effectLevels[toolsLevel];

        _time = dataClass._time + timeCashier;

        _coinCollected = 0;

        CustomerManager.Instance._maxWave = 99;
        CustomerManager.Instance._wave = 0;

        _gold_reward = dataClass._gold_reward;
        _diamond_reward = dataClass._diamond_reward;

        // All fields are set before game start is raised, because its handler pushes _maxGoal and
        // _time to the UI.
        GameController.Instance.ChangeScene(GAME_SCENE.INGAME);

        EventManager.GameStartMethod();
    }


    void EventManager_OnGameStartEvent()
    {
        _customerServed = 0;
        AudioManager.PlayMusic("mskIngameLoop");
        // Star flags are cleared here rather than in the play-stage handler, so every game-start
        // raise also resets the stars.
        _activeGoals[0] = false;
        _activeGoals[1] = false;
        _activeGoals[2] = false;
        CheckToppingUnlock();
        EventManager.UpdateUICoinMethod(0);
        EventManager.UpdateUIGoalMethod(0, _maxGoal);
        EventManager.UpdateUITimeMethod(_time);

        string eventName = "GameStart";
        var tParams = new Dictionary<string, object> { { "stage", _curStage }, { "TotalGoldCollect", GameDataManager.TotalCoinCollect } };
        Analytics.CustomEvent(eventName, tParams);
    }

    void CheckToppingUnlock()
    {

    }

    void EventManager_onAddDiamondEvent(float value)
    {

    }

    void EventManager_OnAddCoinEvent(float value)
    {
        _coinCollected += value;

        EventManager.UpdateUICoinMethod(_coinCollected);

        // The goal bar is scaled against the three-star threshold here, while game start
        // initialises it against _maxGoal.
        EventManager.UpdateUIGoalMethod(_coinCollected, _max3StarGoal);

        //COLLECT STAR
        if (!_activeGoals[0] && _coinCollected >= _goals[0])
        {
            // The else-if chain awards at most one star per call. With thresholds 100/200/300, a
            // single event that takes the total to 250 gives star one, and star two follows on the
            // next coin event.
            _activeGoals[0] = true;
            _starCollect = 1;
            EventManager.ActivateStarGoalMethod(0);
        }
        else if (!_activeGoals[1] && _coinCollected >= _goals[1])
        {
            _activeGoals[1] = true;
            _starCollect = 2;
            EventManager.ActivateStarGoalMethod(1);
        }
        else if (!_activeGoals[2] && _coinCollected >= _goals[2])
        {
            _activeGoals[2] = true;
            _starCollect = 3;
            EventManager.ActivateStarGoalMethod(2);
        }
    }

    public void ExitIngame()
    {
        AudioManager.StopMusic();
        AudioManager.Stop("sfxEspresso");

        // Adds this stage's coins to the saved gold total each time it is called.
        GameDataManager.UpdateGold(_coinCollected);
        StopLoopingSound();
    }

    public void StopLoopingSound()
    {
        AudioManager.Stop("sfxIngameCookingLoop");
        AudioManager.Stop("sfxCookTimerLoop");
    }

    //For tutorial
    public int GetUnlockedToppingsCount()
    {
        int count = 0;

        for (int i = 0;i < _toppingUnlock.Length;i++) {
            // An entry counts as unlocked once the current stage is at or past its unlock stage.
            // For example, unlock stages {1, 3, 5} at stage 3 give 2.
            if (_curStage >= _toppingUnlock[i])
            {
                count++;
            }
        }

        return count;
    }

    public int GetUnlockedDrinksCount()
    {
        int count = 0;

        for (int i = 0; i < _drinkUnlock.Length; i++)
        {
            if (_curStage >= _drinkUnlock[i])
            {
                count++;
            }
        }

        return count;
    }

    public int GetUnlockedBeveragesCount()
    {
        int count = 0;

        // Starts at index 6, so the first six drink entries are left out of this count.
        for (int i = 6; i < _drinkUnlock.Length; i++)
        {
            if (_curStage >= _drinkUnlock[i])
            {
                count++;
            }
        }

        return count;
    }

    public void CheckIfGameFinish()
    {
        ExitIngame();

        GameController.Instance.ChangeScene(GAME_SCENE.RESULT);
    }

    void Update()
    {
        // The timer only runs in the in-game scene, so it is paused in every other scene.
        if (GameController.CurScene != GAME_SCENE.INGAME)
        {
            return;
        }

        if (_time > 0)
        {
            _time -= Time.deltaTime;

            // True only on the frame the timer crosses zero, because the outer check stops further
            // decrements. The close sound and flags are therefore set once.
            if (_time <= 0)
            {
                _storeClose = true;
                AudioManager.Play("sfxIngameStoreClose2");
                _isTimesUp = true;
            }

            // The final update can pass a slightly negative time.
            EventManager.UpdateUITimeMethod(_time);
        }
    }
}
