// Stand-in for the vehicle-physics asset's car scripts (AxisCarController, Drivetrain, SoundController, CarCameras).
// The simulation is not rebuilt: the controller holds its inputs and hands the throttle to the drivetrain;
// the camera script places its camera behind its target.
using System;
using UnityEngine;

public class AxisCarController : MonoBehaviour
{
    public float inputThrottle;
    public bool inputHandbrake;
    public Action<int> GearChanged;
    int gear;

    // Setting a new gear calls GearChanged.
    public int inputGear
    {
        get { return gear; }
        set
        {
            if (gear == value) return;
            gear = value;
            if (GearChanged != null) GearChanged(value);
        }
    }

    void Update()
    {
        GetComponent<Drivetrain>().throttle = inputThrottle;
    }
}

public class Drivetrain : MonoBehaviour
{
    public float throttle;
}

public class SoundController : MonoBehaviour
{
}

public class CarCameras : MonoBehaviour
{
    public enum Cameras
    {
        SmoothLookAt, MouseOrbit, FixedTo, Map
    }

    public Cameras mycamera;
    public Transform target;
    public float distance, height, yawAngle, pitchAngle, rotationDamping, heightDamping;

    // Its camera stands distance behind the target turned by yawAngle, height above, and looks at it.
    void LateUpdate()
    {
        if (!target) return;
        var behind = Quaternion.Euler(0, target.eulerAngles.y + yawAngle, 0) * Vector3.forward * -distance;
        transform.position = target.position + behind + Vector3.up * height;
        transform.LookAt(target);
    }
}
