/*
 * Works as a hold-to-accelerate button: pressing sets the current car's throttle input to 1 and
 * releasing sets it back to 0. Nothing happens when there is no game manager or car.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GasButton : MonoBehaviour , IPointerDownHandler , IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameManager.instance != null && GameManager.instance.currentCar != null) {
            GameManager.instance.currentCar.axisCarController.inputThrottle = 1f;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (GameManager.instance != null && GameManager.instance.currentCar != null) {
            GameManager.instance.currentCar.axisCarController.inputThrottle = 0f;
        }
    }
}
