/*
 * Keeps the rocks hidden from Start until StartRockSlide activates all of them at once. It also
 * shows GameManager's rockSlide warning object for 5 seconds through a coroutine, which runs
 * alongside the activation.
 */
using UnityEngine;
using System.Collections;

public class RockSlide : MonoBehaviour {

    public GameObject[] rocks;
    public float warningTime = 5;

	// Use this for initialization
	void Start () {
	
        foreach(GameObject rock in rocks){
            rock.SetActive(false);
        }
	}

    public void StartRockSlide() {
        StartCoroutine(ShowRockSlideWarning());
        
        foreach(GameObject rock in rocks){
            rock.SetActive(true);
        }
    }

    IEnumerator ShowRockSlideWarning() {
        GameManager.instance.rockSlide.SetActive(true);
        // Uses a literal 5-second wait.
        yield return new WaitForSeconds(5);
        GameManager.instance.rockSlide.SetActive(false);
    }
}
