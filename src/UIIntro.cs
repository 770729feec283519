/*
 * Shows the skip button only if the intro has played before; when the intro ends, it records that
 * flag and opens the title screen.
 */
using UnityEngine;

public class UIIntro : MonoBehaviour
{
    public GameObject _skipButton;

    void Awake()
    {
        if (PlayerPrefs.GetInt("IntroPlayed", 0) > 0)
        {
            _skipButton.SetActive(true);
        }
        else
        {
            _skipButton.SetActive(false);
        }
    }

    public void EndIntroAnimation()
    {
        PlayerPrefs.SetInt("IntroPlayed", 1);
        PlayerPrefs.Save();
        GameController.Instance.ChangeScene(GAME_SCENE.TITLE_SCREEN);
    }
}
