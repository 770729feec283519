/*
 * Static sound and music calls that pass each name unchanged to AudioController, so callers need
 * no instance of this component.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static void Play(string name)
    {
        AudioController.Play(name);
    }

    public static void Stop(string name)
    {
        AudioController.Stop(name);
    }

    public static void PlayMusic(string name)
    {
        AudioController.PlayMusic(name);
    }

    public static void StopMusic()
    {
        AudioController.StopMusic();
    }
}
