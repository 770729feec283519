/*
 * Fills the stage buttons from GameDataManager's saved stage entries each time the scene changes
 * to stage selection, and whenever EventManager asks for one button to be updated. Both handlers
 * are subscribed in OnEnable and removed in OnDisable, so a disabled menu does not refresh. The
 * button methods play a sound, then either switch the scene through GameController or ask
 * EventManager to start StageManager's current stage.
 */
using UnityEngine;

/// <summary>
/// The menu moves that no other panel makes, the pause panel and the stage buttons.
/// </summary>
public class UIMenu : MonoBehaviour
{
    public static UIMenu Instance;

    public GameObject _gamePause;
    public StageButton[] _stageButtons;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventManager.onChangeGameSceneEvent += EventManager_OnChangeGameSceneEvent;
        EventManager.onUpdateStageButtonEvent += EventManager_OnUpdateStageButtonEvent;
    }

    void OnDisable()
    {
        EventManager.onChangeGameSceneEvent -= EventManager_OnChangeGameSceneEvent;
        EventManager.onUpdateStageButtonEvent -= EventManager_OnUpdateStageButtonEvent;
    }

    void EventManager_OnChangeGameSceneEvent(GAME_SCENE gameScene)
    {
        if (gameScene != GAME_SCENE.STAGE_SELECTION)
            return;

        for (int i = 0; i < _stageButtons.Length; i++)
        {
            // Button i shows save entry i, so the button order must match the stage order.
            EventManager_OnUpdateStageButtonEvent(i);
        }
    }

    void EventManager_OnUpdateStageButtonEvent(int buttonId)
    {
        // The entry after the last stage has no button.
        if (buttonId >= _stageButtons.Length)
            return;

        StageSaveDataClass data = GameDataManager.Instance._stageSaveDataList[buttonId];
        _stageButtons[buttonId].SetUp(buttonId, data._isUnlocked, data._starCount, data._highScore);
    }

    public void ButtonPlay()
    {
        AudioManager.Play(_AUDIOID.sfxButtonOK.ToString());
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }

    public void ButtonStartStage()
    {
        AudioManager.Play(_AUDIOID.sfxButtonOK.ToString());
        EventManager.PlayStageMethod(StageManager.Instance._curStage);
    }

    public void ButtonBack()
    {
        AudioManager.Play(_AUDIOID.sfxButtonBack.ToString());
        // Back always goes to stage selection, not to the previous scene, and that scene change
        // refreshes every stage button.
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }

    public void ButtonQuit()
    {
        AudioManager.Play(_AUDIOID.sfxButtonBack.ToString());
        GameController.Instance.ChangeScene(GAME_SCENE.EXIT);
    }
}
