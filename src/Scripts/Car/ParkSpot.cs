/*
 * A parking target whose markings show how well the car fits. OnTriggerStay checks every
 * ParkHitBox: any box not hit means BadParked, and all boxes hit means GoodParked. When GoodParked
 * runs with the handbrake held, it starts the HUD's ParkTimer. Releasing the handbrake hides the
 * timer and shows the parking arrow. When the car leaves, NotParked resets the spot. Awake hides
 * the spot until Mission enables it.
 */
using UnityEngine;

public class ParkSpot : MonoBehaviour {
    public ParkHitBox[] ParkHitBox;
    public MeshRenderer[] meshRenderer;
    public GameObject ParkingText;

    /// <summary>
    /// Taken from the HUD in Start, so it is null before then.
    /// </summary>
    protected ParkTimer timer;

    public Color goodParkedColor = Color.green;
    public Color badParkedColor = Color.yellow;
    public Color notParkedColor = Color.red;

   

    /// <summary>
    /// Only the Car branch hides the spot finder. For a trailer, GoodParked still reads the car's
    /// handbrake. This path always passes wrongDirection false.
    /// </summary>
    protected virtual void OnTriggerStay(Collider other)
    {
        if (other.tag == "Car")
        {
            GameHud.instance.SetSpotfinder(false);
            // An empty ParkHitBox array passes every check, so the result is GoodParked.
            foreach (ParkHitBox hitbox in ParkHitBox)
            {
                if (!hitbox.isTriggerd)
                {
                    BadParked(other, false);
                    return;
                }
            }
            GoodParked(other);

        }


        if (other.tag == "Trailer")
        {
            foreach (ParkHitBox hitbox in ParkHitBox)
            {
                if (!hitbox.isTriggerd)
                {
                    BadParked(other, false);
                    return;
                }
            }
            GoodParked(other);
        }
    }

    public void Awake()
    {
        // Runs before Start assigns timer, so the timer step in NotParked is skipped here.
        NotParked();
        gameObject.SetActive(false);

    }

    public void Start()
    {
        timer = GameHud.instance.parkTimer;
    }

    /// <summary>
    /// Each activation resets the markings to red with the silhouette at full strength.
    /// </summary>
    private void OnEnable()
    {
        SetParkSpotColor(notParkedColor);
        SetParkSpotSilouette(notParkedColor, 1);
    }

    /// <summary>
    /// Only the car leaving resets the spot. A trailer leaving does not.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Car")
        {
            GameHud.instance.SetSpotfinder(true);
            GameHud.instance.ToggleCameraHelp(false);
            NotParked();
        }
    }

    protected virtual void OnDrawGizmos()
    {
        DebugExtension.DrawArrow(transform.position, transform.rotation * Vector3.forward, Color.green);
        // The gizmo is a 2x1x4 box raised by half its height, so it sits on the spot, and the
        // arrow shows the spot's forward direction.
        Matrix4x4 holder = Matrix4x4.TRS(transform.position + new Vector3(0, 0.5f, 0), transform.rotation, Vector3.one);
        DebugExtension.DebugLocalCube(holder, new Vector3(2, 1, 4), Color.green);
        
    }

    /// <summary>
    /// Writes to sharedMaterial, so every renderer using the same material changes too.
    /// </summary>
    public void SetParkSpotColor(Color color)
    {
        if (meshRenderer != null)
        {
            foreach (MeshRenderer m in meshRenderer)
            {
                m.sharedMaterial.SetColor("_Color", color);
                m.sharedMaterial.SetColor("_Color2", color);
                m.sharedMaterial.SetColor("_Color3", color);
            }
        }
    }

    /// <summary>
    /// Multiplies all four channels, including alpha. For example, red (1,0,0,1) times 0.5 gives
    /// (0.5,0,0,0.5) in _Color3.
    /// </summary>
    public void SetParkSpotSilouette(Color silouette, float aplha)
    {
        if (meshRenderer != null)
        {
            foreach (MeshRenderer m in meshRenderer)
            {

                m.sharedMaterial.SetColor("_Color3", silouette * aplha);
            }
        }
    }

    protected virtual void GoodParked(Collider other)
    {

        SetParkSpotColor(goodParkedColor);
        ParkingText.SetActive(false);
        var axisCar = GameManager.instance.currentCar.axisCarController;
        // The timer is started only once. The isCounting check stops it from restarting every
        // physics step while the handbrake is held.
        if (axisCar.inputHandbrake)
        {
            if (timer != null && !timer.isCounting)
            {
                timer.gameObject.SetActive(true);
                timer.StartTimer();
            }
        }
        else
        {
            if (timer != null)
            {
                // Hiding the timer triggers ParkTimer.OnDisable, which stops the countdown.
                timer.gameObject.SetActive(false);
            }
            GameHud.instance.SetParkingArrow(true);
            GameHud.instance.ToggleCameraHelp(true);
        }
        GameHud.instance.ToggleCameraHelp(false);
        
    }

    /// <summary>
    /// With wrongDirection set, it shows the wrong-parking sprite and stops the count. Otherwise it
    /// hides the timer, which also stops the count.
    /// </summary>
    protected virtual void BadParked(Collider other, bool wrongDirection) {
        GameHud.instance.ToggleCameraHelp(true);
        if (timer != null)
        {
            if (wrongDirection)
            {
                timer.gameObject.SetActive(true);
                timer.WrongParking();
            }
            else
            {
                timer.gameObject.SetActive(false);
            }
        }
        GameHud.instance.SetParkingArrow(false);


        
            SetParkSpotColor(badParkedColor);
            ParkingText.SetActive(false);
            



    }

    protected virtual void NotParked() {
        SetParkSpotColor(notParkedColor);
        ParkingText.SetActive(true);

        if (timer != null)
        {
            timer.gameObject.SetActive(false);
        }
    }
}
