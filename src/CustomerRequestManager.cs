/*
 * Hands out order-bubble requests: each ITEM_REQUEST_TYPE's number picks the prefab in
 * _itemRequests that is spawned.
 */
using UnityEngine;

public class CustomerRequestManager : MonoBehaviour
{
    public static CustomerRequestManager Instance;

    // One request prefab per ITEM_REQUEST_TYPE.
    public ItemRequest[] _itemRequests;

    void Awake()
    {
        Instance = this;
    }

    public ItemRequest SpawnItemRequest(ITEM_REQUEST_TYPE type)
    {
        return _itemRequests[(int)type].Spawn();
    }
}
