/*
 * A one-shot trigger: any collider entering it starts the parent RockSlide, then this object
 * deactivates so it cannot fire again.
 */
using UnityEngine;

public class RockSlideTrigger : MonoBehaviour {

    private RockSlide rockSlide;

	// Use this for initialization
	void Start () {
        rockSlide = GetComponentInParent<RockSlide>();
	}
	
    void OnTriggerEnter(Collider col)
    {
        rockSlide.StartRockSlide();
        this.gameObject.SetActive(false);
    }
}
