using UnityEngine;

public class UpdatePivot : MonoBehaviour
{
    public Transform _pivot;
    Vector3 nv;

    void Start()
    {
        
    }

    void LateUpdate()
    {
        nv = transform.position;
        nv.y = _pivot.position.y;
        transform.position = nv;
    }
}
