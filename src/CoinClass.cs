/*
 * Animates a spawned coin in three chained tweens and then credits it. SetUp stores the value and
 * scatters the coin from zero scale to a random nearby point. That tween's completion flies the
 * coin toward the stage's coin collector, and the next completion shrinks it onto the collector.
 * The last step plays a sound, adds the value, reports a coin-collect action and recycles the
 * object.
 */
using UnityEngine;
using DG.Tweening;

public class CoinClass : MonoBehaviour
{
    private Transform _mt;
    public float _coinValue = 10;

    void Awake ()
    {
        _mt = transform;
    }

    void OnEnable()
    {

    }

	// Use this for initialization
	void Start ()
    {
	}

    public void SetUp(float coinValue = 20.0f)
    {
        _coinValue = coinValue;
        CollectCoinScatter();
    }

    public void CollectCoinScatter()
    {
        Vector3 curPos = _mt.position;
        curPos.x += Random.Range(-0.5f, 0.5f);
        curPos.y += Random.Range(-0.5f, 0.5f);
        // Scale starts at zero so the coin grows in over 0.5 s while the 1 s scatter move runs in
        // parallel.
        _mt.localScale = Vector3.zero;
        _mt.DOMove(curPos, 1.0f).SetEase(Ease.OutExpo).OnComplete(OnScatterCoinComplete);
        _mt.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
    }

    public void OnScatterCoinComplete()
    {
        CollectCoin();
    }

    public void CollectCoin()
    {
        Vector3 curPos = StageManager.Instance._coinCollector.position;
        curPos.x += Random.Range(-0.3f, 0.3f);
        curPos.y += Random.Range(-0.3f, 0.3f);
        _mt.DOMove(curPos, 0.3f).SetEase(Ease.InOutSine).OnComplete(OnMoveToCollectComplete);
    }

    public void OnMoveToCollectComplete()
    {
        // Full scale is set again here so the final 0.3 s shrink always starts from size one while
        // the coin moves exactly onto the collector.
        _mt.localScale = Vector3.one;
        _mt.DOMove(StageManager.Instance._coinCollector.position, 0.3f).SetEase(Ease.Linear);
        _mt.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InOutSine).OnComplete(OnCollectCoinComplete);
    }

    public void OnCollectCoinComplete()
    {
        AudioManager.Play("sfxIngameCoinChink");
        EventManager.AddCoinMethod(_coinValue);
        EventManager.UpdateActionMethod(ACTION_TYPE.COIN_COLLECT);
        this.Recycle<CoinClass>();
    }
}
