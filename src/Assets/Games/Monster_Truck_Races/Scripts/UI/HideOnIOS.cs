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

    }

}
