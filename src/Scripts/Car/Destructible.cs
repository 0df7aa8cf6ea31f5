/*
 * Base class for breakable props. Awake takes the Rigidbody, turns gravity on and puts it to
 * sleep, then caches the AudioSource. A collision with a "Car_Coll" object plays the clip and sets
 * destroyed. The Start and trigger hooks are empty virtual methods for subclasses to extend.
 */
using UnityEngine;

public class Destructible : MonoBehaviour {
    [HideInInspector]
    public bool inRange = false;
	[HideInInspector]
	public Rigidbody myRigidbody;
    
    AudioSource audio;
	[HideInInspector]
    public bool destroyed = false;
	// Use this for initialization
	public virtual void Start () {
	    
	}
    
    public virtual void Awake()
    {
        // Overwrites myRigidbody only when a Rigidbody is found, keeping any reference assigned
        // beforehand.
        if (GetComponent<Rigidbody>())
        {
            myRigidbody = GetComponent<Rigidbody>();
        }
        myRigidbody.useGravity = true;
        // Sleeping keeps the prop at rest until something touches it.
        myRigidbody.Sleep();
        audio = GetComponent<AudioSource>();
    }

    public virtual void OnCollisionEnter(Collision coll)
    {
        // The sound plays on every "Car_Coll" hit, including hits after the prop is destroyed.
        if (coll.gameObject.tag == "Car_Coll")
        {
            audio.PlayOneShot(audio.clip);
        }

        if (coll.gameObject.tag == "Car_Coll"&&!destroyed)
        {
            destroyed = true;
        }
    }
    
    public virtual void OnTriggerEnter(Collider coll)
    {
        
    }

    public virtual void OnTriggerStay(Collider coll)
    {
        
    }

    public virtual void OnTriggerExit(Collider coll)
    {
        
    }
}
