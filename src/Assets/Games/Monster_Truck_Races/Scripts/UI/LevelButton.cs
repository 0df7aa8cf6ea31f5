/*
 * One level button. SetStarsActive shows the earned stars, and SetButtonActive toggles
 * interactivity, dimming the label and clearing the stars when the button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public Button button;
    public Image[] stars;
    public Text text;
    public int level;
    public int mission;

    /// <summary>
    /// Falls back to a Button on the same object when none is assigned.
    /// </summary>
    void Awake()
    {
        if (button == null)
        {
            button = GetComponent<Button>();
        }
    }
	
    /// <summary>
    /// Shows stars whose index is below value, for example 2 with three stars shows the first two;
    /// 0 or less hides all of them.
    /// </summary>
    public void SetStarsActive(int value)
    {
        for (int i = 0; i < stars.Length; i++) {
            if (i < value)
            {
                stars[i].gameObject.SetActive(true);
            } else {
                stars[i].gameObject.SetActive(false);
            }
        }
    }
	
    /// <summary>
    /// Keeps the label's RGB and changes only its alpha: 1 when active, 0.5 when inactive.
    /// </summary>
    public void SetButtonActive(bool value)
    {
        //Set Interactble
        button.interactable = value;

        //Change Color
        if (value)
        {
            text.color = new Color(text.color.r,
                                   text.color.g,
                                   text.color.b,
                                   1);
        }
        else
        {
            text.color  = new Color(text.color.r,
                                    text.color.g,
                                    text.color.b,
                                    0.5f);
            //Reset Stars
            SetStarsActive(0);
        }
    }
}
