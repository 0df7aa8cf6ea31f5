/*
 * Tracks which objects tagged Car are currently inside this trigger, so HasAttachedCars reports
 * whether any remain. Enter adds a car only if it is not listed yet, and exit removes its first
 * entry, so each car appears at most once.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrailerCarChecker : MonoBehaviour {

    public List<GameObject> attachedCars;

    public bool HasAttachedCars()
    {
        return attachedCars.Count > 0 ? true : false;
    }

    void OnTriggerEnter(Collider col) {
        if (col.tag == "Car")
        {
            bool addCar = false;

            // addCar ends up true when the car is already in the list, and then the Add below is
            // skipped.
            for (int i = 0; i < attachedCars.Count; i++)
            {
                if (attachedCars[i] == col.gameObject)
                {
                    addCar = true;
                }
            }

            if (addCar == false)
            {
                attachedCars.Add(col.gameObject);
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Car")
        {
            for (int i = 0; i < attachedCars.Count; i++)
            {
                if (attachedCars[i] == col.gameObject)
                {
                    // The loop breaks right after RemoveAt, so the shifted indices are never
                    // iterated.
                    attachedCars.RemoveAt(i);
                    break;
                }
            }
        }
    }
}
