/*
 * Rotates a UI element about Z each frame so it points toward worldObject relative to where the
 * main camera faces. Atan2 of the x and z offsets gives the world bearing, which is negated, and
 * adding the camera's yaw makes it camera-relative. For example, a target due east of a camera
 * facing +z gives -90, turning the element to point right.
 */
using UnityEngine;

public class SpotFinder : MonoBehaviour {

    public Transform worldObject; 
    public RectTransform UI_Element;
    private Transform cam;
    public RectTransform canvasRect;

	// Use this for initialization
	void Start () {
        cam = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {

        if (!worldObject)
        {
            return;
        }

        float rotation = -Mathf.Atan2(worldObject.position.x - cam.position.x, worldObject.position.z - cam.position.z) * Mathf.Rad2Deg;
        rotation += cam.eulerAngles.y;
        UI_Element.eulerAngles = new Vector3(0, 0, rotation);
	}
}
