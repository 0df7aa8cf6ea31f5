using UnityEngine;

// A car's shop data, on the car.
public class ShopItem : MonoBehaviour
{
    public GameObject shopCar;
    public string itemName;
    public int softCost;
    public bool locked;
    public bool isIAP;

    public float health;
    public float engine;
    public float brake;
    public float steering;
}
