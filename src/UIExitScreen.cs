/*
 * Handles the exit prompt: one button quits the application, the other returns to the title
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIExitScreen : MonoBehaviour
{
    public void ExitGame()
    {
        AudioManager.Play("sfxButtonBack");
        Application.Quit();
    }

    public void ResumeGame()
    {
        AudioManager.Play("sfxButtonOK");
        GameController.Instance.ChangeScene(GAME_SCENE.TITLE_SCREEN);
    }
}
