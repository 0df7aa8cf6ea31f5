using UnityEngine;
using UnityEngine.UI;
using WelbeVel;

// The mission's time left, counting down while the game is in progress.
public class TimerUI : MonoBehaviour
{
    public Text text;
    public float time;

    void Update()
    {
        if (GameManager.instance.state.currentState == GameManager.GameState.GameInProgress)
        {
            time = Mathf.Max(time - Time.deltaTime, 0);
        }
        text.text = UtilityFunctions.FormatedToTime(Mathf.RoundToInt(time * 1000));
    }
}
