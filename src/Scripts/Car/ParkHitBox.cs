/*
 * isTriggerd is true while a "Car" or "Trailer" collider is inside this box. ParkSpot needs every
 * box set. OnTriggerStay sets it again on each physics step, so if one of two overlapping
 * colliders leaves, the other restores the flag. Disabling the box clears it.
 */
using UnityEngine;

public class ParkHitBox : MonoBehaviour {

    public bool isTriggerd { get; set; }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Car" || other.tag == "Trailer")
        {
            isTriggerd = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Car" || other.tag == "Trailer")
        {
            isTriggerd = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Car" || other.tag == "Trailer")
        {
            isTriggerd = false;
        }
    }

    /// <summary>
    /// A disabled box does not report a stale hit when it is enabled again.
    /// </summary>
    void OnDisable()
    {
        isTriggerd = false;
    }
}
