using UnityEngine;
using UnityEngine.UI;
using VeltaRo;

/// <summary>
/// Shows one panel per GAME_SCENE. Both _panels and _backButtons are indexed by GAME_SCENE; a scene
/// without a back button has null there.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public static GAME_SCENE CurScene;

    public GAME_SCENE _curScene;
    public GameObject[] _panels;
    public Button[] _backButtons;
    public AndroidBackButtonHandler _backButtonHandler;

    void Awake()
    {
        Instance = this;
        CurScene = _curScene;
    }

    public void ChangeScene(GAME_SCENE scene)
    {
        CurScene = _curScene = scene;

        for (int i = 0; i < _panels.Length; i++)
        {
            _panels[i].SetActive(i == (int)scene);
        }

        // The device back key presses this scene's back button.
        _backButtonHandler.RegisterActionButton(_backButtons[(int)scene]);
        EventManager.ChangeGameSceneMethod(scene);
    }
}
