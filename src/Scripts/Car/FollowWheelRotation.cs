using UnityEngine;

public class FollowWheelRotation : MonoBehaviour {
	public Transform target;			// The rotation of our wheel.
    public Transform suspensionReference;	// The suspension reference.
	private float initY;

    void Start()
    {
        initY = transform.localPosition.y;
        transform.rotation = target.rotation;
        transform.localPosition = new Vector3(transform.localPosition.x, initY-GetSuspensionTravel(), transform.localPosition.z);

    }
    /// <summary>
    /// Copies the wheel's rotation and shifts the visual down by the suspension travel on every
    /// frame.
    /// </summary>
    void Update()
    {
        transform.rotation = target.rotation;
        transform.localPosition = new Vector3(transform.localPosition.x, initY - GetSuspensionTravel(), transform.localPosition.z);
    }

	// Gets the suspension travel, based on the reference.
	private float GetSuspensionTravel() 
    {

		// World-space height of the reference above the wheel. For example, a reference at 0.5 and
		// a wheel at 0.3 give 0.2, so the visual sits 0.2 below its initial local y.
		return suspensionReference.transform.position.y - target.transform.position.y;
        
	}


	
}
