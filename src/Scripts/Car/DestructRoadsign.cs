/*
 * A road sign version of Destructible with an optional light. At Start, a light assigned in the
 * inspector takes the value of the static lightActive. Any collision turns the light off, a
 * collision with a "Car" object marks the sign destroyed, and a destroyed sign deletes itself once
 * no camera renders it.
 */
using UnityEngine;

public class DestructRoadsign : Destructible {
	/// <summary>
	/// Static, so it is shared by all signs. Only Start reads it, so a change affects only signs
	/// that start afterwards.
	/// </summary>
	public static bool lightActive = false;
    public GameObject lightObject;


     public override void Start()
     {
         base.Start();
         if (lightObject != null)
         {
			 lightObject.SetActive(lightActive);
         }

         // Runs after the lightActive step, so a light found here keeps its scene state until a
         // collision turns it off.
         if(lightObject==null && transform.childCount>0 && transform.GetChild(0).childCount > 0) lightObject= transform.GetChild(0).GetChild(0).gameObject;
         
     }

    public override void Awake()
    {
        base.Awake();
    }

    public override void OnCollisionEnter(Collision coll)
    {
        // The base plays the hit sound and marks the sign destroyed for "Car_Coll" objects.
        base.OnCollisionEnter(coll);

        if (coll.gameObject.tag == "Car")
        {
            destroyed = true;
        }
        // The light goes off on a collision with any tag.
        if (lightObject != null)
        {
            lightObject.SetActive(false);
        }
    }

    public override void OnTriggerEnter(Collider coll)
    {
        base.OnTriggerEnter(coll);
    }

    public override void OnTriggerStay(Collider coll)
    {
        base.OnTriggerStay(coll);
    }

    public override void OnTriggerExit(Collider coll)
    {
        base.OnTriggerExit(coll);
    }
    /// <summary>
    /// Unity calls this when the renderer stops being visible to every camera. A sign destroyed
    /// while already off screen stays until it is seen and then lost again.
    /// </summary>
    void OnBecameInvisible()
    {
        if (destroyed)
        {
            Destroy(gameObject);
        }
    }
}
