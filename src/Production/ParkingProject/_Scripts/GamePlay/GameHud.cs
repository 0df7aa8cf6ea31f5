/*
 * Gives gameplay code one place to reach the heads-up display. It exposes the timers and forwards
 * calls to the spot finder, gear shift, objective text and camera help objects. It also keeps the
 * handbrake flag.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel;

public class GameHud : Singleton<GameHud>
{
    public ParkTimer parkTimer;
    public TimerUI timerUI;
    public SpotFinder spotFinder;
    public GearShift gearShift;
    public Text objectiveText;
    public GameObject cameraHelp;

    bool handbrake;

    public void ObjectiveProgress(int current, int total)
    {
        objectiveText.text = current + "/" + total;
    }

    public void SetSpotTarget(Transform target)
    {
        spotFinder.worldObject = target;
    }

    public void SetSpotfinder(bool active)
    {
        spotFinder.gameObject.SetActive(active);
    }

    public void ToggleCameraHelp(bool active)
    {
        cameraHelp.SetActive(active);
    }

    public void SetParkingArrow(bool turnParkingBreakOn)
    {
        gearShift.SetParkingArrow(turnParkingBreakOn);
    }

    public bool GetHandbrake()
    {
        return handbrake;
    }

    /// <summary>
    /// Returns the value just stored, so a caller can set the flag and use it in one expression.
    /// </summary>
    public bool SetHandbrake(bool value)
    {
        handbrake = value;
        return handbrake;
    }
}
