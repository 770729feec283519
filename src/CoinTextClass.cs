/*
 * Shows a floating coin or tips amount and fires the matching animator trigger, and EndAnimation
 * recycles the object.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class CoinTextClass : MonoBehaviour
{
    public TextMeshProUGUI _text;
    public Animator _anim;

    public void EndAnimation()
    {
        this.Recycle<CoinTextClass>();
    }

    public void SetUp(float value, bool isTips = false)
    {
        // Zero or negative amounts are shown as 10, e.g. SetUp(0) displays " + 10".
        if(value <= 0)
        {
            value = 10;
        }
        if(isTips)
        {
            _text.text = "TIPS + " + value; 
            _anim.SetTrigger("triggerTips");
        }
        else
        {
            _text.text = " + " + value; 
            _anim.SetTrigger("triggerCoin");
        }
    }
}
