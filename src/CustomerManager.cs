using UnityEngine;
using DG.Tweening;

/// <summary>
/// Brings customers into free slots while the store is open, pays for correct serves and ends the
/// stage once the store has closed and the last customer has left. A customer is a child of its slot
/// until it is recycled, so a slot without children is free.
/// </summary>
public class CustomerManager : MonoBehaviour
{
    public static CustomerManager Instance;

    // Rises by one per order across all slots; 0 means the stage's first order.
    public static int _customerId;

    public Transform[] _customerSlotPosition;
    public Transform[] _customerSpawnPosition;
    public CustomerClass _customer;
    public int _maxWave;
    public int _wave;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
        EventManager.onCustomerServedCorrectEvent += EventManager_OnCustomerServedCorrectEvent;
    }

    void OnDisable()
    {
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
        EventManager.onCustomerServedCorrectEvent -= EventManager_OnCustomerServedCorrectEvent;
    }

    void EventManager_OnGameStartEvent()
    {
        // Customers left from an earlier stage stop walking and go back to the pool.
        for (int i = 0; i < _customerSlotPosition.Length; i++)
        {
            while (_customerSlotPosition[i].childCount > 0)
            {
                _customerSlotPosition[i].GetChild(0).DOKill();
                _customerSlotPosition[i].GetChild(0).Recycle();
            }
        }
        _customerId = 0;
    }

    void EventManager_OnCustomerServedCorrectEvent(int id)
    {
        Vector3 position = _customerSlotPosition[id].position;
        CoinClass coin = SpawnAtCustomer(ItemManager.Instance._coin, position);
        coin.SetUp();
        SpawnAtCustomer(ItemManager.Instance._coinText, position).SetUp(coin._coinValue);

        // A savings milestone's buff brings a second coin with the tips.
        if (GameDataManager.TotalTipsBuff > 0)
        {
            SpawnAtCustomer(ItemManager.Instance._coin, position).SetUp(GameDataManager.TotalTipsBuff);
            SpawnAtCustomer(ItemManager.Instance._coinText, position).SetUp(GameDataManager.TotalTipsBuff, true);
        }
    }

    T SpawnAtCustomer<T>(T prefab, Vector3 position) where T : Component
    {
        T item = prefab.Spawn(position);
        item.transform.SetParent(StageManager.Instance._coinCollector);
        return item;
    }

    void Update()
    {
        if (GameController.CurScene != GAME_SCENE.INGAME)
            return;

        int customerCount = 0;
        for (int i = 0; i < _customerSlotPosition.Length; i++)
        {
            if (_customerSlotPosition[i].childCount == 0 && !StageManager._storeClose && _wave < _maxWave)
            {
                SpawnCustomer(i);
            }
            customerCount += _customerSlotPosition[i].childCount;
        }

        if (StageManager._storeClose && customerCount == 0)
        {
            StageManager.Instance.CheckIfGameFinish();
        }
    }

    void SpawnCustomer(int slot)
    {
        Transform spawn = _customerSpawnPosition[Random.Range(0, _customerSpawnPosition.Length)];
        CustomerClass customer = _customer.Spawn(spawn.position);
        customer.transform.SetParent(_customerSlotPosition[slot]);
        customer.SetUp(slot);
        _wave++;
    }
}
