/*
 * Deactivates its game object when running as an iPhone player, checking at Start and on every
 * enable.
 */
using UnityEngine;

public class HideOnIOS : MonoBehaviour
{
    void Start()
    {
        Validate();
    }

    void OnEnable()
    {
        Validate();
    }

    void Validate (){
        if (Application.platform == RuntimePlatform.IPhonePlayer) gameObject.SetActive(false);
    }

}
