/*
 * Displays and drives one savings achievement that the player fills by depositing collected gold.
 * The main bar shows total progress toward the goal. A micro bar shows progress within the current
 * milestone from GameContentManager's milestone list, and that milestone also sets the global tips
 * buff. ButtonTabung spends gold, saves the new progress and starts a coroutine that animates the
 * micro bar and coin counter. After a pause, the coroutine calls UpdateProgressBar, which reloads
 * saved progress and redraws everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIAchievement : MonoBehaviour
{
    public int _achievementTargetId;

    public Image _progressBar;
    public Text _progressText;
    public GameObject _confirmTabung;

    public Image _progressBarMicro;
    public Text _progressTextMicro;

    public Text _textMicroTitle;
    public Text _textMicroTitle2;

    public GameObject _ending;
    public Text _tJumlahTabung;
    public Animator _animAchieve;
    public Text _tAchievementBuff;
    public int _microtargetId = 0;

    void OnEnable()
    {
    }

    void Start()
    {
        _ending.SetActive(false);
        _confirmTabung.SetActive(false);
        // InverseLerp from zero gives progress/goal, already clamped to 0..1. UpdateProgressBar
        // then reloads the saved progress and sets the bar again.
        float tempValue = Mathf.InverseLerp(0.0f, GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal, GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress);
        _progressBar.fillAmount = Mathf.Clamp(tempValue, 0, 1);
        UpdateProgressBar();
    }

    public void CheckSmallAchievement()
    {
    }

    public void OpenTabungConfirm()
    {
        _confirmTabung.SetActive(true);
        AudioManager.Play("sfxButtonOK");
    }

    public void HideConfirmation()
    {
        _confirmTabung.SetActive(false);
        UpdateProgressBar();
        AudioManager.Play("sfxButtonBack");
    }

    void Update()
    {
    }

    public void UpdateProgressBar()
    {
        _tJumlahTabung.text = GameDataManager.GetTotalGoldCollected().ToString();
        // Reloads progress from saved data first, so the display follows what was saved.
        GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress = GameDataManager.Instance.LoadAchievementProgress(_achievementTargetId);

        float progress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
        float goal = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
        float normal = progress / goal;

        _progressText.text = progress + "/" + goal;
        _progressBar.fillAmount = normal;

        //update micro 
        CheckTargetMicroAchievement();

        //ending event
        if (progress >= goal)
        {
            // Runs on every refresh once the goal is met, so these sounds play again each time
            // this method is called.
            AudioManager.Play("sfxIngameStarAchieve");
            AudioManager.Play("sfxCrowdYay");
            _ending.SetActive(true);
        }
    }

    public void CheckTargetMicroAchievement()
    {
        float progress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;

        // Picks the first milestone whose goal is above progress, so milestones must be ascending.
        // If progress has passed every milestone, it is the last.
        _microtargetId = GameContentManager.Instance._microAchievementDataItems.Count - 1;
        for (int i = 0; i < GameContentManager.Instance._microAchievementDataItems.Count; i++)
        {
            if (progress < GameContentManager.Instance._microAchievementDataItems[i]._goal)
            {
                _microtargetId = i;
                break;
            }
        }

        // Example with milestone goals 100, 300, 600 and progress 250: index 1 is picked, lastGoal
        // is 100, and the bar shows 150 / 200 and fills 0.75.
        float lastGoal = 0;
        if (_microtargetId == 0)
        {
            // The first milestone has no previous name, and the buff text is left unchanged.
            _textMicroTitle.text = string.Empty;
            _textMicroTitle2.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._name;
        }
        else
        {
            lastGoal = GameContentManager.Instance._microAchievementDataItems[_microtargetId - 1]._goal;
            _textMicroTitle.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId - 1]._name;
            _textMicroTitle2.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._name;
            _tAchievementBuff.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._description;
        }

        float progressMicroLeft = progress - lastGoal;
        float goalMicro = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._goal - lastGoal;
        float microNormal = progressMicroLeft / goalMicro;
        // Each refresh also sets the global tips buff from the current milestone, so this changes
        // game state as well as the display.
        GameDataManager.TotalTipsBuff = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._buff;
        _progressTextMicro.text = progressMicroLeft + " / " + goalMicro;
        _progressBarMicro.fillAmount = microNormal;

        // Idle is triggered only while the milestone is unfinished. Past the last milestone,
        // progressMicroLeft is at least goalMicro and the animator is left as it is.
        if (progressMicroLeft < goalMicro)
        {
             _animAchieve.SetTrigger("triggerIdle");
        }
    }

    /// <summary>
    /// Animates a deposit over about one second. The micro bar moves from the before value to the
    /// after value, and the coin counter runs from the pre-deposit total down to what is left.
    /// </summary>
    IEnumerator PerformUpdateMicroProgress(float ProgressBefore, float progressAfter, float macroGoal)
    {
        // StartCoroutine runs this body up to the first yield before ButtonTabung continues. This
        // read and totalMoney below therefore see the values from before the deposit is added and
        // the gold is spent.
        float progress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
        // No default index is set before this loop, so if progress is past every milestone,
        // _microtargetId keeps its previous value.
        for (int i = 0; i < GameContentManager.Instance._microAchievementDataItems.Count; i++)
        {
            if (progress < GameContentManager.Instance._microAchievementDataItems[i]._goal)
            {
                _microtargetId = i;
                break;
            }
        }

        float lastGoal = 0;
        if (_microtargetId == 0)
        {
            _textMicroTitle.text = string.Empty;
            _textMicroTitle2.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._name;
        }
        else
        {
            lastGoal = GameContentManager.Instance._microAchievementDataItems[_microtargetId - 1]._goal;
            _textMicroTitle.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId - 1]._name;
            _textMicroTitle2.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._name;
            _tAchievementBuff.text = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._description;

        }

        // Example: lastGoal 100, milestone goal 300, deposit from 150 to 350. The bar animates
        // from 50 to 250 out of 200, and since 250 >= 200 the achieve trigger fires.
        float progressMicroBefore = ProgressBefore - lastGoal;
        float progressMicroAfter = progressAfter - lastGoal;
        float goalMicro = GameContentManager.Instance._microAchievementDataItems[_microtargetId]._goal - lastGoal;
        float microNormal = progressAfter / goalMicro;

        float t = 0.0f;
        float shortWait = 0.01f;
        float progressValue = 0.0f;
        float totalMoney = GameDataManager.GetTotalGoldCollected();

        AudioManager.Play("sfxCoinLoop");
        while (t < 1.0f)
        {
            // t advances by frame time, so the loop ends after about one second whatever the wait
            // length. Mathf.Lerp clamps any t above 1.
            t += Time.deltaTime;
            progressValue = Mathf.Lerp(progressMicroBefore, progressMicroAfter, t);
            microNormal = progressValue / goalMicro;
            _progressTextMicro.text = Mathf.Round(progressValue) + " / " + goalMicro;
            _progressBarMicro.fillAmount = microNormal;
            // Counts down by the deposit; for example, 5000 coins and a 200 deposit run from 5000
            // to 4800.
            _tJumlahTabung.text = Mathf.Round(Mathf.Lerp(totalMoney, totalMoney - (progressAfter - ProgressBefore), t)).ToString();
            yield return Yielders.Get(shortWait);
        }

        if (progressMicroAfter >= goalMicro)
        {
            _animAchieve.SetTrigger("triggerAchieve");
            AudioManager.Play("sfxIngameStarAchieve");
            AudioManager.Play("sfxCrowdYay");
        }

        AudioManager.Stop("sfxCoinLoop");
        // Sets the exact end values, because the loop text was rounded.
        microNormal = progressMicroAfter / goalMicro;
        _progressTextMicro.text = progressMicroAfter + " / " + goalMicro;
        _progressBarMicro.fillAmount = microNormal;
        // After two seconds the full refresh reloads saved progress, which can move to the next
        // milestone.
        yield return Yielders.Get(2.0f);
        UpdateProgressBar();
    }

    public void ButtonTabung()
    {
        // Does nothing once the achievement is marked achieved, or when the player holds no coins.
        if (GameContentManager.Instance._achievementDataItems[_achievementTargetId]._achieved > 0 || GameDataManager.TotalCoinCollect <= 0)
        {
            return;
        }

        GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress = GameDataManager.Instance.LoadAchievementProgress(_achievementTargetId);
        AudioManager.Play("sfxIngameCoinCollect");
        AudioManager.Play("sfxIngameCoinMove");

        float progressLeft = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal - GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;

        float collectedGold = 0;

        // The deposit is capped at what the goal still needs. With goal 1000, progress 800 and 500
        // coins, 200 is deposited, 300 coins remain and the achievement is marked achieved.
        if (GameDataManager.TotalCoinCollect > progressLeft)
        {
            collectedGold = progressLeft;
        }
        else
        {
            collectedGold = GameDataManager.TotalCoinCollect;
        }

        float progressBefore = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
        float progressAfter = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress + collectedGold;

        // Must stay ahead of the gold and progress updates below, so the coroutine's first step
        // reads pre-deposit values.
        StartCoroutine(PerformUpdateMicroProgress(progressBefore, progressAfter, GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal));

        GameDataManager.UpdateGold(collectedGold * -1);

        GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress += collectedGold;

        // Saved after the in-memory increment, because UpdateProgressBar later reloads progress
        // from saved data.
        GameDataManager.Instance.SaveAchievementProgress(_achievementTargetId);

        progressLeft = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal - GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;

        if (progressLeft <= 0)
        {
            GameContentManager.Instance._achievementDataItems[_achievementTargetId]._achieved = 1;
        }

        // The main bar jumps to its new value at once, while the micro bar animates.
        float progress = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._progress;
        float goal = GameContentManager.Instance._achievementDataItems[_achievementTargetId]._goal;
        float normal = progress / goal;
        _progressText.text = progress + "/" + goal;
        _progressBar.fillAmount = normal;

        GooglePlayServiceController.Instance.CheckAchievement();
    }

}
