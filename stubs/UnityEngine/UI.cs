// Stand-in for Unity's UI (UnityEngine.UI): graphics hold their values (nothing is drawn);
// a pointer click on a Button invokes onClick; a Slider's new value invokes onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent
        {
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        public class SliderEvent : UnityEvent<float>
        {
        }

        public float value
        {
            get { return current; }
            set
            {
                // Unity's Slider clamps to minValue..maxValue, which is 0 to 1 by default, but
                // here any value is stored as given.
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}
