/*
 * After each frame's updates, keeps this object's x and z but copies its height from _pivot.
 */
using UnityEngine;

public class UpdatePivot : MonoBehaviour
{
    public Transform _pivot;
    Vector3 newPosition;

    void Start()
    {
        
    }

    void LateUpdate()
    {
        newPosition = transform.position;
        newPosition.y = _pivot.position.y;
        transform.position = newPosition;
    }
}
