using UnityEngine;
using UnityEngine.EventSystems;

// Dragging over the panel turns the shown car.
public class CameraTouchPanel : MonoBehaviour, IDragHandler
{
    public float speed = 0.5f;

    float angle;

    public void OnDrag(PointerEventData eventData)
    {
        angle -= eventData.delta.x * speed;
    }

    public Quaternion GetRotation()
    {
        return Quaternion.Euler(0, angle, 0);
    }
}
