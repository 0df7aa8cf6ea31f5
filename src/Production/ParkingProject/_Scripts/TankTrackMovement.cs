/*
 * Scrolls the texture of every renderer in mr horizontally by the parent Rigidbody's local forward
 * speed, so the tracks appear to move. U accumulates -forwardSpeed * scrollSpeed * deltaTime each
 * frame, while V stays at the first material's starting offset. For example, 2 m/s forward at
 * scrollSpeed 1 shifts U by -2 per second.
 */
using UnityEngine;

public class TankTrackMovement : MonoBehaviour {

    private Rigidbody rb;
    private Transform rbTransform;
    public MeshRenderer[] mr;
    private float yInit;

    private float xCurrent;

    public float scrollSpeed = 1;

	// Use this for initialization
	void Start () {
        rb = GetComponentInParent<Rigidbody>();
        rbTransform = rb.transform;
        yInit = mr[0].material.mainTextureOffset.y;
	}
	
	// Update is called once per frame
	void Update () {

        xCurrent += -rbTransform.InverseTransformDirection(rb.velocity).z * scrollSpeed * Time.deltaTime;
        
        foreach (MeshRenderer m in mr)
        {
            m.material.mainTextureOffset = new Vector2(xCurrent,yInit);
        }
	}
}
