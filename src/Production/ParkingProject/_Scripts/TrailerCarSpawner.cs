/*
 * On Start, places a randomly chosen prefab from spawnCars at each spot's position and rotation,
 * then attaches it to that spot's Rigidbody through the car's FixedJoint. Each prefab needs a
 * FixedJoint and each spot a Rigidbody.
 */
using UnityEngine;

public class TrailerCarSpawner : MonoBehaviour {

    public GameObject[] spawnSpots;
    public GameObject[] spawnCars;

	// Use this for initialization
	void Start () {
        
        foreach(GameObject go in spawnSpots){
            // The int overload of Random.Range excludes its maximum, so any index from 0 to
            // Length-1 can be picked.
            GameObject spawnedCar = (GameObject)Instantiate(spawnCars[Random.Range(0,spawnCars.Length)],go.transform.position,go.transform.rotation);
            FixedJoint joint = spawnedCar.GetComponent<FixedJoint>();
            joint.connectedBody = go.GetComponent<Rigidbody>();
        }
	}
}
