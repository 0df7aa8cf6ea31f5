/*
 * Links the on-screen gear slider and handbrake button to the current car's input controller.
 * Slider values are rounded to a gear index, written to the car's inputGear and mirrored by
 * showing the matching gear image. Gear changes made by the car flow back through the GearChanged
 * callback, which SetGearShift installs whenever GameManager reports a new car. GameHud holds the
 * handbrake state; this class toggles it, recolors the labels, copies it to the car and updates
 * the parking tutorial arrow.
 */
using UnityEngine;
using UnityEngine.UI;
using WelbeVel;

public class GearShift : MonoBehaviour
{
    public Slider slider;
    public Button handbrake;
    /// <summary>
    /// The handbrake state the tutorial asks for; arrow 0 shows while this differs from
    /// handbrakeOn.
    /// </summary>
    bool turnOnHandbrake;
    private bool handbrakeOn;

    public Text handbrakeText;
    public Text drivingText;

    public Image[] handbrakeImages;
    public Image[] gearImages;


    public Image[] tutorialArrow;


    private int currentArrow;
    private bool arrowIsActive = true;
    void Awake()
    {

    }
    void Start()
    {
        slider.onValueChanged.AddListener(onValueChanged);
        handbrake.onClick.AddListener(() => { ApplyHandbrake(); });
        // Passes the negated state because ApplyHandbrake(bool) negates it again, so this
        // reapplies the stored state without toggling it.
        ApplyHandbrake(!GameHud.instance.GetHandbrake());
        onValueChanged(slider.value);
        // Assigning rather than adding replaces any earlier carChanged handler.
        GameManager.instance.carChanged = (CarController) => { SetGearShift(CarController); };
    }

    void OnEnable()
    {
        if (GameHud.instance != null) {
            ApplyHandbrake(!GameHud.instance.GetHandbrake());
        }

    }

    void SetGearShift (CarPlayer CarController) {
        if (CarController != null) {
            CarController.axisCarController.GearChanged = (value) => { CarGearChanged(value); };
        }
    }

    /// <summary>
    /// Setting slider.value also raises the slider listener. SetGear writes inputGear and counts
    /// the achievement only when the gear actually differs, so a repeated call with the same value
    /// changes nothing.
    /// </summary>
    void CarGearChanged(int value)
    {
        if (slider.value != value) {
            slider.value = value;
            onValueChanged(value);
        }
    }

    /// <summary>
    /// Button handler that passes the current state, which ApplyHandbrake(bool) negates, so each
    /// click toggles the handbrake.
    /// </summary>
    void ApplyHandbrake()
    {
        ApplyHandbrake(GameHud.instance.GetHandbrake());
    }

    void ApplyHandbrake(bool hb)
    {
        // handbrakeOn takes whatever SetHandbrake returns. The image pair, the label colors (green
        // marks the active mode) and the car input all follow it.
        handbrakeOn = GameHud.instance.SetHandbrake(!hb);
        handbrakeImages[0].enabled = handbrakeOn;   
        handbrakeImages[1].enabled = !handbrakeOn;
        handbrakeText.color = handbrakeOn ? Color.green : Color.red;
        drivingText.color = handbrakeOn ? Color.red : Color.green;

        EnableParkingArrows();

		if (GameManager.instance == null) {
			return;
		}
		if (GameManager.instance.currentCar == null) {
			return;
		}
		AxisCarController carController = GameManager.instance.currentCar.axisCarController;
		if (carController != null){
            carController.inputHandbrake = handbrakeOn;
		}
	}

    /// <summary>
    /// The slider value is rounded to the nearest gear, for example 1.6 becomes 2.
    /// </summary>
    void onValueChanged(float value)
    {
        var _value = Mathf.RoundToInt(value);
        onValueChanged(_value);
    }



    void onValueChanged(int value)
    {
        SetGear(value);
        SetGearImages(value);
    }

    public void SetGearImages(int value)
    { 
        ShowImages(value, gearImages);
    }


    /// <summary>
    /// Ignored when the slider already sits on the requested gear; otherwise only the tutorial
    /// arrow at that index is shown.
    /// </summary>
    public void SetArrowActive(int value)
    {
        if (value == slider.value){
            return;
        }
        currentArrow = value;
        ShowImages(value, tutorialArrow);
        arrowIsActive = true;
    }

    public void SetParkingArrow(bool _turnParkingBreakOn)
    {
        turnOnHandbrake = _turnParkingBreakOn;
        EnableParkingArrows();
    }
    /// <summary>
    /// Acts only during GameInProgress. Arrow 0 is visible while the handbrake differs from the
    /// wanted state, for example when it is wanted on but is currently off.
    /// </summary>
    private void EnableParkingArrows()
    {
        if (GameManager.instance.state.currentState == GameManager.GameState.GameInProgress)
        {
            tutorialArrow[0].enabled = !(turnOnHandbrake == handbrakeOn);
        }
    }

    public void DisableArrows()
    {

    }
    /// <summary>
    /// Activates only the entry whose index equals value and hides the rest, skipping null slots. A
    /// value outside the array hides them all.
    /// </summary>
    public void ShowImages (int value, Image[] image){
        for (int i = 0; i < image.Length; i++) {
            if (image[i] == null)
                continue;
            if (i == value)
            {
                image[i].gameObject.SetActive(true);
            } else {
                image[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Does nothing without a manager, car or controller. Each real gear change counts one
    /// SwitchGear achievement step.
    /// </summary>
    void SetGear(int value)
    {
		if (GameManager.instance == null) {
			return;
		}
		if (GameManager.instance.currentCar == null) {
			return;
		}
		AxisCarController carController = GameManager.instance.currentCar.axisCarController;
        if (carController != null && carController.inputGear != value){
            carController.inputGear = value;
			AchievementsManager.instance.ProgressAchievement(AchievementsManager.AchievementsType.SwitchGear, 1);
		}
	}
}
