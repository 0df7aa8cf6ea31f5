using UnityEngine;

// The garage's display stand: a shop car turns on its spawn point in front of its camera.
public class ShopItemSpawn : MonoBehaviour
{
    public Camera shopCamera;
    public Transform spawnPoint;
    public ShopItem shopItem;
}
