/*
 * Plays the result-screen sound for one of three stars, picked by _starId in the range 0 to 2; any
 * other id plays nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class StarAnimation : MonoBehaviour
{
    public int _starId;

    public void PlaySound()
    {
        switch (_starId)
        {
            case 0:
                AudioManager.Play("sfxResultStar1");
                break;
            case 1:
                AudioManager.Play("sfxResultStar2");
                break;
            case 2:
                AudioManager.Play("sfxResultStar3");
                break;
        }
    }
}
