/*
 * Each physics step in which the object has moved, it is placed 0.25 units above the ground found
 * by a downward raycast from its parent.
 */
using UnityEngine;
public class GameobjectToGround : MonoBehaviour
{
    Transform _transform;
    [SerializeField] LayerMask layermask;
    Vector3 pos= new Vector3(0f,0f,0f);
    RaycastHit ray=new RaycastHit();
    void Awake()
    {
        _transform = transform;
    }
    void FixedUpdate()
    {
        // This runs only if something moved the object since the last step.
        if(_transform.position!=pos)
        {
            Physics.Raycast(_transform.parent.position,-Vector3.up,out ray,Mathf.Infinity,layermask.value);
            // ray.distance is measured from the parent, so a parent at y 5 with ground 3 below
            // gives y 2.25.
            _transform.position = new Vector3(_transform.position.x, _transform.parent.position.y - ray.distance +0.25f, _transform.position.z);
        }
        
        // This stores the snapped position, so an unmoved object is not raycast again.
        pos = _transform.position;
    }
}
