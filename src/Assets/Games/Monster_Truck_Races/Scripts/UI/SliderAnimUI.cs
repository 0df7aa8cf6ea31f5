/*
 * Sets the assigned slider's value directly whenever SetValue is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderAnimUI : MonoBehaviour
{
    public Slider slider;

    public void SetValue(float value)
    {
        slider.value = value;
    }
}
