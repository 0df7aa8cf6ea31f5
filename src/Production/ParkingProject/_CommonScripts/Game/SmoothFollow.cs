using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float maxAngleHeight = 30.0f;
	/// <summary>
	/// Fraction of height added or removed at full pitch.
	/// </summary>
	public float maxHeight = 0.75f;

	public LayerMask clipMask;

	private Vector3 targetAngle;
	private float pitchHeight;

	// Place the script in the Camera-Control group in the component menu
	[AddComponentMenu("Camera-Control/Smooth Follow")]

	void LateUpdate() {
    
		if (!target)
		return;

		targetAngle = target.eulerAngles;

		// eulerAngles.x is in [0,360). Values up to 180 are nose-down and raise the camera; values
		// above 180 are nose-up and lower it. With height 5, maxHeight 0.75 and maxAngleHeight 30:
		// x=15 gives 6.875, x=345 gives 3.125, and beyond 30° the result is held at 8.75 or 1.25.
		if (targetAngle.x <= 180) {
			if (targetAngle.x > maxAngleHeight) {
				pitchHeight = height * maxHeight + height;
			} else {
				pitchHeight = targetAngle.x / maxAngleHeight * maxHeight * height + height;
			}
		} else {
			float temp = 360 - targetAngle.x;
			
			if (temp > maxAngleHeight) {
				pitchHeight = height - height * maxHeight;
			} else {
				pitchHeight = height - temp / maxAngleHeight * maxHeight * height;
			}
		}

        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + pitchHeight;
        
        float currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;
        
        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        // The per-frame fraction is damping × deltaTime; if it exceeds 1, the camera snaps to the
        // target value.
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        // Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// The line cast starts 0.2 units from the target toward the camera, not at the target's
		// centre.
		Vector3 endPos = (transform.position - target.position).normalized * 0.2f + target.position;
		RaycastHit hit = new RaycastHit();		
        if (Physics.Linecast(endPos, transform.position, out hit, clipMask)) {
			string tag = hit.transform.tag;			
			// Hits on cars and trailers do not pull the camera in; any other hit moves it to the
			// hit point, keeping its height.
			if (tag != "Car" && tag != "Trailer" && tag != "Car_Coll") {
				transform.position = new Vector3(hit.point.x, transform.position.y, hit.point.z);
			}
		}
		
		// Always look at the target
		transform.LookAt (target);
	}
}
