/*
 * Runs the end-of-stage result screen. On enable it reads the stage number, goal and collected
 * coins from the stage manager, looks up that stage's gold and diamond bonus, and decides win or
 * lose. The public methods ShowStar, CheckBonusReward and ShowAnimationFinish reveal stars, check
 * the three-star bonus and start the coin count-up in Update. When the count finishes, the outcome
 * is applied, and a win saves stage progress and may offer a rewarded ad for extra gold. That ad
 * pays out through either the ad result callback or the rewarded-ads event, and the buttons lead
 * on to the next stage, review, shop or stage selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

/// <summary>
/// UI Game Result
/// </summary>
public class UIGameResult : MonoBehaviour
{
    public Animator _anim;
    public TextMeshProUGUI _tStage;
    public TextMeshProUGUI _tPenghasilan, _tBonusReward, _tBonusDiamondReward;
    /// <summary>
    /// _goal is the first entry of the stage's goal list; reaching it with _coinCollected is the
    /// win test used in OnEnable, Update and ButtonNext.
    /// </summary>
    public float _goal, _coinCollected;
    /// <summary>
    /// _t is the count-up progress from 0 to 1, and any value of 1 or more leaves Update idle;
    /// _count is the coin figure shown at that progress.
    /// </summary>
    public float _count, _t;
    public TextMeshProUGUI _tLanjut;
    public GameObject[] _stars;
    public GAME_STATS _stats = GAME_STATS.LOSE;

    /// <summary>
    /// _ac counts ShowVideoAds calls since a rewarded ad was last shown there, and decides which ad
    /// type is tried.
    /// </summary>
    public int _ac;
    public GameObject _bonusReward;

    public TextMeshProUGUI _tCoinBefore, _tCoinAfter;

    public Button _doubleRewardButton;

    public int _goldReward, _diamondReward;

    void OnEnable()
    {
        _tStage.text = "STAGE " + StageManager.Instance._curStage;
        _goal = StageManager.Instance._goals[0];
        _coinCollected = StageManager.Instance._coinCollected;
        _tPenghasilan.text = "0";

        // Starting above 1 keeps the count-up in Update idle until ShowAnimationFinish resets _t
        // to 0.
        _t = 10;
        _bonusReward.SetActive(false);

        // Stage numbers are 1-based, so the content and save lists are read at index - 1; stage 1
        // reads entry 0.
        int index = StageManager.Instance._curStage;

        _tBonusReward.text = "" +
            GameContentManager.Instance._items[index - 1]._gold_reward.ToString("N0");

        _tBonusDiamondReward.text = "" +
            GameContentManager.Instance._items[index - 1]._diamond_reward.ToString("N0");

        _goldReward = GameContentManager.Instance._items[index - 1]._gold_reward;

        _diamondReward = GameContentManager.Instance._items[index - 1]._diamond_reward;

        _anim.SetTrigger("PlayShow");
        _stars[0].SetActive(false);
        _stars[1].SetActive(false);
        _stars[2].SetActive(false);


        if (_coinCollected >= _goal) //MARKETING_WIN
        {
            _stats = GAME_STATS.WIN;
            _tLanjut.text = "NEXT";
        }
        else //MARKETING_LOSE
        {
            _stats = GAME_STATS.LOSE;
            _tLanjut.text = "SHOP";
        }

        // Three or more stars credit the stage's gold and diamond bonus right away, before any
        // count-up runs.
        if (StageManager.Instance._starCollect >= 3)
        {
            GameDataManager.UpdateGold(_goldReward);
            GameDataManager.UpdateDiamond(_diamondReward);
        }

        //ANALYTICS
        string eventName = "GameWin";
        // The same event name is sent for every outcome; the GameStats entry carries the win or
        // lose value as an int.
        var eventData = new Dictionary<string, object>();
        eventData.Add("stage", index);
        eventData.Add("coinsCollect", _coinCollected);
        eventData.Add("customerServed", StageManager.Instance._customerServed);
        eventData.Add("GameStats", (int)_stats);
        Analytics.CustomEvent(eventName, eventData);


        // The double-reward button stays hidden until PerformCheckAds finds a rewarded ad ready
        // after a win.
        _doubleRewardButton.gameObject.SetActive(false);
        _doubleRewardButton.interactable = false;

        // OnDisable removes this handler, so re-enabling the screen does not stack duplicate
        // subscriptions.
        EventManager.onYouAppiRewardedAdsFinishEvent += EventManager_onYouAppiRewardedAdsFinishEvent;
    }

    public void ButtonDoubleCoinPressed()
    {
    }

    void OnDisable()
    {
        EventManager.onYouAppiRewardedAdsFinishEvent -= EventManager_onYouAppiRewardedAdsFinishEvent;
    }

    /// <summary>
    /// Only a DOUBLE_COIN rewarded ad grants rewards here; other reward types are ignored.
    /// </summary>
    private void EventManager_onYouAppiRewardedAdsFinishEvent(REWARDEDADS_TYPE RewardType)
    {
        if (RewardType == REWARDEDADS_TYPE.DOUBLE_COIN)
        {
            GetRewards();
        }
    }

    /// <summary>
    /// Credits coins plus the gold bonus once more, hides the double button and shows the doubled
    /// total prepared in _tCoinAfter. For example, 1,200 coins and a 300 bonus credit 1,500 and
    /// display 3,000.
    /// </summary>
    public void GetRewards()
    {
        Debug.Log("Rewarded Ads Finished");
        GameDataManager.UpdateGold(_coinCollected + _goldReward);
        BackFromDoubleADS();
        _tPenghasilan.text = _tCoinAfter.text;
    }

    public void BackToResultScreen()
    {
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
    }

    public void BackFromDoubleADS()
    {
        _doubleRewardButton.gameObject.SetActive(false);
        _doubleRewardButton.interactable = false;
    }

    /// <summary>
    /// Waits 1.5 seconds after a win, then shows and enables the double button only if a rewarded
    /// ad is ready, and hides it otherwise.
    /// </summary>
    private IEnumerator PerformCheckAds()
    {
        yield return Yielders.Get(1.5f);
        if (AdMobController.isRewardedAdsReady())
        {
            _doubleRewardButton.gameObject.SetActive(true);
            _doubleRewardButton.interactable = true;
        }
        else
        {
            _doubleRewardButton.gameObject.SetActive(false);
            _doubleRewardButton.interactable = false;
        }
    }


    /// <summary>
    /// The request is tagged DOUBLE_COIN before showing, so the finished ad is handled as a
    /// coin-doubling reward. Nothing happens when no rewarded ad is ready.
    /// </summary>
    public void ShowRewardedAds()
    {
        if (AdMobController.isRewardedAdsReady())
        {
            //GOOGLE ADS
            AudioManager.Play(_AUDIOID.sfxButtonOK.ToString());
            AdMobController.Instance._rewardedAds = REWARDEDADS_TYPE.DOUBLE_COIN;
            AdMobController.Instance.ShowRewardedAds(HandleShowRewardedVideoAdsResult);
        }
    }

    


    /// <summary>
    /// Shows an interstitial first. On a win, it advances the stage, capped at the number of
    /// content items, and opens the review scene when the win total is exactly 5 or 15, or stage
    /// confirmation otherwise. A loss goes to the shop.
    /// </summary>
    public void ButtonNext()
    {
        //GOOGLE ADS
        AdMobController.Instance.ShowInterstitial();

        AudioManager.Play(_AUDIOID.sfxButtonOK.ToString());
        if (_coinCollected >= _goal) //MARKETING_WIN
        {
            StageManager.Instance._curStage = Mathf.Min(StageManager.Instance._curStage + 1, GameContentManager.Instance._items.Count);

            //REVIEW HERE
            if (GameDataManager.TotalWins == 5)
            {
                GameController.Instance.ChangeScene(GAME_SCENE.REVIEW);
            }
            else if (GameDataManager.TotalWins == 15)
            {
                GameController.Instance.ChangeScene(GAME_SCENE.REVIEW);
            }
            else
            {
                GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
            }

            
        }
        else //MARKETING_LOSE
        {
            GameController.Instance.ChangeScene(GAME_SCENE.SHOP);
        }
    }

    /// <summary>
    /// Alternates ad types. While _ac is 0, only a plain video ad is tried and _ac becomes 1. On
    /// later calls a ready rewarded ad is preferred and resets _ac to 0; otherwise a video ad is
    /// tried and _ac keeps growing.
    /// </summary>
    public void ShowVideoAds()
    {
        if (_ac >= 1)
        {
            if (AdMobController.isRewardedAdsReady())
            {
                AdMobController.Instance.ShowRewardedAds(HandleShowVideoAdsResult);
                _ac = 0;
            }
            else if (AdMobController.isVideoAdsReady())
            {
                AdMobController.Instance.ShowVideoAds(null);
                _ac++;
            }
            else
            {
                _ac++;
            }
        }
        else
        {
            if (AdMobController.isVideoAdsReady())
            {
                AdMobController.Instance.ShowVideoAds(null);
            }

            _ac++;
        }
    }

    /// <summary>
    /// Only logs the outcome, so ads shown through ShowVideoAds grant nothing.
    /// </summary>
    public void HandleShowVideoAdsResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("Rewarded Ads Failed");
                break;
            case ShowResult.Finished:
                Debug.Log("Rewarded Ads Finished");
                break;
            case ShowResult.Skipped:
                Debug.Log("Rewarded Ads Skipped");
                break;
        }
    }



    /// <summary>
    /// Grants rewards only when the ad finished; failed or skipped ads are just logged.
    /// </summary>
    public void HandleShowRewardedVideoAdsResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                Debug.Log("Rewarded Ads Failed");
                break;
            case ShowResult.Finished:
                Debug.Log("Rewarded Ads Finished");
                GetRewards();
                break;
            case ShowResult.Skipped:
                Debug.Log("Rewarded Ads Skipped");
                break;

        }
    }


    public void BackButton()
    {
        //GOOGLE ADS
        AdMobController.Instance.ShowInterstitial();

        AudioManager.Play(_AUDIOID.sfxButtonBack.ToString());
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }

    /// <summary>
    /// Resetting _t to 0 begins the coin count-up in Update while the looping coin sound plays.
    /// </summary>
    public void ShowAnimationFinish()
    {
        _t = 0;
        AudioManager.Play(_AUDIOID.sfxCoinLoop.ToString());
    }

    /// <summary>
    /// Reveals star id, from 1 to 3, only when at least that many stars were collected; any other
    /// id does nothing.
    /// </summary>
    public void ShowStar(int id)
    {
        switch(id)
        {
            case 1:
                if (StageManager.Instance._starCollect >= id)
                {
                    _stars[0].SetActive(true);
                }
                break;
            case 2:
                if (StageManager.Instance._starCollect >= id)
                {
                    _stars[1].SetActive(true);
                }
                break;
            case 3:
                if (StageManager.Instance._starCollect >= id)
                {
                    _stars[2].SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// With three or more stars, shows the bonus panel and sets the income label to coins plus gold
    /// bonus; 1,200 + 300 shows 1,500.
    /// </summary>
    public void CheckBonusReward()
    {
        if (StageManager.Instance._starCollect >= 3)
        {
            _bonusReward.SetActive(true);
            AudioManager.Play(_AUDIOID.sfxBonusReward.ToString());

            _tPenghasilan.text = (_coinCollected + _goldReward).ToString("N0");

        }
    }

    void Update()
    {
        if (_t < 1)
        {
            // Advancing by half the frame time makes the count-up last about two seconds; at _t
            // 0.5 with 1,200 coins, the label shows 600.
            _t += 0.5f * Time.deltaTime;
            _count = Mathf.Lerp(0, _coinCollected, _t);

            if (_t >= 1)
            {
                AudioManager.Stop(_AUDIOID.sfxCoinLoop.ToString());
                _count = _coinCollected;
                if (_coinCollected >= _goal) //WIN
                {
                    _anim.SetTrigger("PlayWin");
                    AudioManager.Play(_AUDIOID.sfxCrowdYay.ToString());
                    int index = StageManager.Instance._curStage;
                    // The won stage stays unlocked, and its star count and high score are only
                    // ever raised, never lowered, before it is saved.
                    GameDataManager.Instance._stageSaveDataList[index - 1]._isUnlocked = true;
                    if (GameDataManager.Instance._stageSaveDataList[index - 1]._starCount < StageManager.Instance._starCollect)
                    {
                        GameDataManager.Instance._stageSaveDataList[index - 1]._starCount = StageManager.Instance._starCollect;
                    }
                    if (StageManager.Instance._coinCollected > GameDataManager.Instance._stageSaveDataList[index - 1]._highScore)
                    {
                        GameDataManager.Instance._stageSaveDataList[index - 1]._highScore = StageManager.Instance._coinCollected;
                    }
                    GameDataManager.Instance.SaveStageGameData(index - 1);

                    // The next stage sits at index itself because the list is 0-based; both stage
                    // buttons are refreshed after saving.
                    GameDataManager.Instance._stageSaveDataList[index]._isUnlocked = true;
                    GameDataManager.Instance.SaveStageGameData(index);
                    EventManager.UpdateStageButtonMethod(index - 1);
                    EventManager.UpdateStageButtonMethod(index);

                    //UPDATE WIN COUNT FOR REVIEW
                    GameDataManager.UpdateWinCount();

                    //double Reward
                    _tCoinBefore.text = "" + (_coinCollected + _goldReward).ToString("N0");
                    // Both labels are filled here so that GetRewards can later copy the doubled
                    // figure into the income label.
                    _tCoinAfter.text = "" + ((_coinCollected + _goldReward) * 2).ToString("N0");

                    StartCoroutine(PerformCheckAds());
                }
                else
                {
                    AudioManager.Play(_AUDIOID.sfxGameOver.ToString());
                    AudioManager.Play(_AUDIOID.sfxCrowdAw.ToString());
                    _anim.SetTrigger("PlayLose");
                }
            }

            // This runs on every count-up frame, including the last, so the label ends on the full
            // total.
            _tPenghasilan.text = _count.ToString("N0");
        }
    }


}
