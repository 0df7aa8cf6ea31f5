/*
 * Polls the rock's speed about once a second, with a random delay of 0.85 to 1.15 seconds that
 * staggers the checks across rocks. Once the speed falls below 0.5, it disables the ConstantForce
 * and raises the mass to 300 so the rock stays put. Otherwise it starts a new check.
 */
using UnityEngine;
using System.Collections;

public class RockStoppedCheck : MonoBehaviour {

    private Rigidbody rb;
    private ConstantForce cf;
    private float speedThreshold = 0.5f;
    private float newMass = 300;

	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        cf = GetComponent<ConstantForce>();
        StartCoroutine(CheckVelocity());
	}

    IEnumerator CheckVelocity() {
        yield return new WaitForSeconds(Random.Range(0.85f,1.15f));
        if (rb.velocity.magnitude < speedThreshold)
        {
            cf.enabled = false;
            rb.mass = newMass;
        }
        else
        {
            StartCoroutine(CheckVelocity());
        }
    }
}
