/*
 * Keeps this object at the current car's position plus offset, copying only the car's yaw. The car
 * is fetched lazily from GameManager, and the frame that fetches it does not move the object.
 */
using UnityEngine;

public class FollowPosition : MonoBehaviour {
    Transform target;
    public Vector3 offset;

    void Update()
    {
        if (target == null)
        {
            target = GameManager.instance.currentCar.transform;
        }
        else
        {
            transform.position = target.position;
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, target.eulerAngles.y, transform.eulerAngles.z);
            // The offset is added in parent space after the world copy, and the car's yaw does not
            // turn it.
            transform.localPosition += offset;
        }
        
    }
}
