/*
 * Manages the player car's health, collision damage with a cooldown, phone vibration and camera
 * setup. Awake caches this car's components and two camera rigs on the main camera (CarCameras and
 * SmoothFollow), fills health to maxHealth and calls ResetCar. Start hooks GearChanged into the
 * AxisCarController, so every gear shift re-applies the camera. A collision goes through
 * OnCollisionEnter to SetDamage, which lowers and clamps health, raises the events and calls game
 * over at zero. Update runs the damage cooldown and the vibration window, and SetCamera turns on
 * one rig and turns off the other, based on the current settings' camType.
 */
using UnityEngine;
using System;
using WelbeVel;

public class CarPlayer : MonoBehaviour {

    #region inner classes and enums
    /// <summary>
    /// Back uses the SmoothFollow rig, while Front and Top both use the CarCameras rig.
    /// </summary>
    public enum CamPos { Back, Front, Top }

    /// <summary>
    /// One camera view. Its values are copied into whichever rig SetCamera turns on.
    /// </summary>
    [Serializable]
    public class CameraSettings
    {
        public CamPos camType;
        public Transform target;
        /// <summary>
        /// Used in place of target while inReverse. When it is null, target is turned 180 degrees
        /// instead.
        /// </summary>
        public Transform InReverseTarget;
        /// <summary>
        /// Copied only into CarCameras.mycamera, so the Back view ignores it.
        /// </summary>
        public CarCameras.Cameras cameraType;
        /// <summary>
        /// Read only by the Front and Top views, through CarCameras.
        /// </summary>
        public float YawAngle;
        public float distance = 4f;
        public float height = 2f;
        public float pitchAngle = -1.333333f;
        /// <summary>
        /// Both damping values are copied into whichever rig is active.
        /// </summary>
        public float rotationDaming = 3f;
        public float heightDaming = 100f;
    }
    #endregion

    #region unity editor vars
    [HideInInspector]
    public GameObject trailer;
    
    [Header("Car Settings")]
    public CameraSettings[] cameraSettings;
    /// <summary>
    /// Index into cameraSettings. currentCameraSettings reads it without a bounds check, so it must
    /// stay inside the array.
    /// </summary>
    public int currentCamera;

    /// <summary>
    /// Starting health and the upper bound of the clamp in SetDamage.
    /// </summary>
    public float maxHealth=20;
    public float damageMinVelocity;
    /// <summary>
    /// Amount taken per counted collision. With maxHealth 20, 66 hits leave 0.2 and the 67th hit
    /// reaches 0.
    /// </summary>
    public float damageHitCost = 0.3f;
    public float maxHitDamage = 2;
    /// <summary>
    /// Stops both collision damage and vibration. Direct calls to SetDamage still lower health.
    /// </summary>
    public bool disableDamage;
    /// <summary>
    /// Seconds during which Update calls Handheld.Vibrate on every frame after a hit.
    /// </summary>
    public float vibrateDuration = 0.5f;
    /// <summary>
    /// Cooldown in seconds after a counted collision, before the next collision can do damage.
    /// </summary>
    public float damageInterval = 0.5f;
    #endregion

    CamPos currentCamType;

    CarCameras carCameras;
    SmoothFollow carCameraSF;

    /// <summary>
    /// Seconds since the last vibration request. The phone vibrates while this is below
    /// vibrateDuration.
    /// </summary>
    float vibrateTime;

    #region events

    /// <summary>
    /// Invokes when car collision occurs with amount of damage after
    /// </summary>
    public Action<float> GotDamage;
    /// <summary>
    /// Invokes when health is changed
    /// </summary>
    public Action<float> healthChanged;

    #endregion

    /// <summary>
    /// Set by GearChanged. Decides which target the camera follows.
    /// </summary>
    public bool inReverse { get; set; }
    public CameraSettings currentCameraSettings { get { return cameraSettings[currentCamera]; } }
    /// <summary>
    /// Set by SetDamage and read once by the next Update, which restarts the vibration window.
    /// </summary>
    public bool doVibrate { get; set; }


    float _health;
    /// <summary>
    /// The setter raises healthChanged with the new value, even when the value is unchanged.
    /// </summary>
    public float health
    {

        get { return _health; }

        set
        {
            _health = value;
            if (healthChanged != null)
            {
                healthChanged(value);
            }
        }

    }


    public AxisCarController axisCarController { get; private set; }
    public Drivetrain drivetrain { get; private set; }
    public Rigidbody carRigidbody { get; private set; }
    public SoundController soundController { get; private set; }


    float damageTimer;
    bool gotDamage;


    #region unity functions
    /// <summary>
    /// The camera rigs are looked up on Camera.main. The camera methods look them up again if a
    /// cached reference is missing.
    /// </summary>
    protected virtual void Awake()
    {
        drivetrain = GetComponent<Drivetrain>();
        axisCarController = GetComponent<AxisCarController>();
        carCameras = Camera.main.GetComponent<CarCameras>();
        carCameraSF = Camera.main.GetComponent<SmoothFollow>();
        soundController = GetComponent<SoundController>();
        carRigidbody = GetComponent<Rigidbody>();
        
        // Writes the backing field directly, so healthChanged does not fire at startup.
        _health = maxHealth;
        damageTimer = damageInterval;

        // Must come after the GetComponent calls, because ResetCar uses drivetrain.
        ResetCar();
    }

    protected virtual void Start()
    {
        // Replaces any delegate already stored in GearChanged.
        axisCarController.GearChanged = GearChanged;
    }

    public virtual void ResetCar()
    {
        // Puts vibrateTime past the window, so no vibration runs until the next hit.
        vibrateTime = vibrateDuration + 1;
        drivetrain.throttle = 0;
    }
    #endregion

    #region events
    protected virtual void OnCollisionEnter(Collision collision)
    {
        // Collisions with objects tagged FloorTriger are ignored completely.
        if (collision.gameObject.tag == "FloorTriger") return;
        // gotDamage lets only one collision count per cooldown. Update clears it after
        // damageInterval.
        if (!gotDamage && !disableDamage)
        {
            
            gotDamage = true;
            SetDamage(damageHitCost);
        }
    }

    /// <summary>
    /// Public entry point that also handles direct damage. It has no cooldown or disableDamage
    /// check. Health is clamped to 0..maxHealth: with health 0.5 and value 0.3 the result is 0.2,
    /// then clamp(-0.1) gives 0. A negative value heals, up to maxHealth.
    /// </summary>
    public virtual void SetDamage(float value)
    {
        // Vibration is requested only when the player's vibration setting is on.
        doVibrate = GameData.instance.vibration;
        AchievementsManager.instance.ProgressAchievement(AchievementsManager.AchievementsType.TakeDamage, 1);
        health = Mathf.Clamp(health - value, 0, maxHealth);
        if (health == 0)
        {
            GameManager.instance.GameOver(GameManager.GameOverType.TooMuchDamage);
            AudioManager.instance.PlayOneShot(gameOverHitSound, 1);
        }
        // Listeners get the requested amount, not the amount actually removed after clamping.
        if (GotDamage != null)
        {
            GotDamage(value);
        }
    }

    /// <summary>
    /// Played through AudioManager when health reaches zero.
    /// </summary>
    public AudioClip gameOverHitSound;
    #endregion

    #region camera
    /// <summary>
    /// Switches to the SmoothFollow rig and turns off CarCameras.
    /// </summary>
    void SetCameraBack()
    {
        if (!carCameras) carCameras = Camera.main.GetComponent<CarCameras>();
        carCameras.enabled = false;

        if (!carCameraSF) carCameraSF = Camera.main.GetComponent<SmoothFollow>();
        if (carCameraSF)
        {
            carCameraSF.enabled = true;

            // Without a reverse target, the shared target itself is turned: local yaw 180, roll 0,
            // pitch kept. Because that changes the transform, the forward branch must set yaw back
            // to 0.
            if (inReverse)
            {
                if (currentCameraSettings.InReverseTarget != null)
                {
                    carCameraSF.target = currentCameraSettings.InReverseTarget;
                }
                else
                {
                    var rot = currentCameraSettings.target.localEulerAngles;
                    currentCameraSettings.target.localEulerAngles = new Vector3(rot.x, 180, 0);
                    carCameraSF.target = currentCameraSettings.target;
                }

            }
            else
            {
                var rot = currentCameraSettings.target.localEulerAngles;
                currentCameraSettings.target.localEulerAngles = new Vector3(rot.x, 0, 0);
                carCameraSF.target = currentCameraSettings.target;

            }


            // SmoothFollow gets only distance, height and damping. Yaw, pitch and cameraType are
            // not used by this view.
            carCameraSF.distance = currentCameraSettings.distance;
            carCameraSF.height = currentCameraSettings.height;
            carCameraSF.rotationDamping = currentCameraSettings.rotationDaming;
            carCameraSF.heightDamping = currentCameraSettings.heightDaming;

        }
    }
    /// <summary>
    /// Mirror of SetCameraBack. It turns on CarCameras, turns off SmoothFollow and applies the same
    /// reverse-target rule.
    /// </summary>
    void SetCameraTopFront()
    {
        if (!carCameraSF) carCameraSF = Camera.main.GetComponent<SmoothFollow>();
        carCameraSF.enabled = false;

        if (!carCameras) carCameras = Camera.main.GetComponent<CarCameras>();
        if (carCameras)
        {
            carCameras.enabled = true;

            if (inReverse)
            {
                if (currentCameraSettings.InReverseTarget != null)
                {
                    carCameras.target = currentCameraSettings.InReverseTarget;
                }
                else
                {
                    var rot = currentCameraSettings.target.localEulerAngles;
                    currentCameraSettings.target.localEulerAngles = new Vector3(rot.x, 180, 0);
                    carCameras.target = currentCameraSettings.target;
                }

            }
            else
            {
                var rot = currentCameraSettings.target.localEulerAngles;
                currentCameraSettings.target.localEulerAngles = new Vector3(rot.x, 0, 0);
                carCameras.target = currentCameraSettings.target;

            }
            // CarCameras takes every field of the settings, including yaw, pitch and the camera
            // type.
            carCameras.mycamera= currentCameraSettings.cameraType;
            carCameras.distance= currentCameraSettings.distance;
            carCameras.height= currentCameraSettings.height;
            carCameras.yawAngle = currentCameraSettings.YawAngle;
            carCameras.pitchAngle = currentCameraSettings.pitchAngle;
            carCameras.rotationDamping = currentCameraSettings.rotationDaming;
            carCameras.heightDamping = currentCameraSettings.heightDaming;

        }

    }

    /// <summary>
    /// Front and Top share one rig, so they differ only in the values in their settings.
    /// </summary>
    public virtual void SetCamera()
    {
        switch (currentCameraSettings.camType)
        {
            case CamPos.Back:
                SetCameraBack();
                break;
            case CamPos.Front:
                SetCameraTopFront();
                break;
            case CamPos.Top:
                SetCameraTopFront();
                break;
        }
    }

    /// Engines shifts a gear.
    public virtual void GearChanged(int gear)
    {
        // Gear 1 counts as reverse here.
        inReverse = gear == 1;
        // The camera is re-applied on every gear change, even when the direction stays the same.
        SetCamera();
    }
    #endregion

    /// <summary>
    /// Switches to the camera settings of the given camera position, if such settings exist.
    /// </summary>
    public virtual void SwitchCamera(CamPos camType)
    {
        // The first entry with a matching camType wins. If none matches, currentCamera and the
        // camera stay unchanged.
        for (int i = 0; i < cameraSettings.Length; i++)
        {
            if (cameraSettings[i].camType == camType)
            {
                currentCamera = i;
                SetCamera();
                return;
            }
        }
        
    }

    #region unity functions
    protected virtual void Update()
    {
        #region damage
        // Cooldown runs only while gotDamage is set. With damageInterval 0.5 at 60 fps, collisions
        // are ignored for about 30 frames, then the timer refills.
        if (gotDamage)
        {
            damageTimer -= Time.deltaTime;
            if (damageTimer <=0)
            {
                damageTimer = damageInterval;
                gotDamage = false;
            }
        }
        #endregion
        #region vibration
        // Turns a pending request into a fresh window by resetting vibrateTime to 0.
        if (doVibrate)
        {
            vibrateTime = 0;
            doVibrate = false;
        }
        vibrateTime += Time.deltaTime;
        // Vibrate is called on every frame in the window. With vibrateDuration 0.5, that means
        // every frame for half a second after a hit.
        if (vibrateTime < vibrateDuration && !disableDamage)
        {
            Handheld.Vibrate();
        }
        #endregion
    }
    #endregion
}
