/*
 * Randomizes the Rigidbody mass once in Awake, between mass*randMassFactor and mass. For example,
 * 600 and 0.5 give 300 to 600, while the default factor 1 gives exactly 600. It also logs the
 * force whenever a joint on this object breaks.
 */
using UnityEngine;

public class TrailerCar : MonoBehaviour {

    private Rigidbody rb;
    public float mass = 600;
    [Range(0, 1)]
    public float randMassFactor = 1;

	// Use this for initialization
	void Awake () {
        rb = GetComponent<Rigidbody>();
        rb.mass = Random.Range(mass * randMassFactor, mass);
	}
	
    void OnJointBreak(float breakForce) {
        Debug.Log("=============JOINT BROKEN!!!, force: " + breakForce);
    }
}
