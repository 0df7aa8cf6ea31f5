/*
 * Tests the parking mission scene. Each test loads ParkingGame, reaches the spawned car through
 * GameManager and acts on it with simulated touches, partings, hits, clicks and timed waits. A
 * spot counts only when the car touches its body, front and back, and 3.5-second waits are long
 * enough for the park count to finish. Further tests cover driving inputs, health, camera views,
 * trailers and the scene's props.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ParkingGameTests : GameTest
{
    /// <summary>
    /// Name that Instantiate gives the spawned car's object.
    /// </summary>
    const string car = "Car(Clone)";

    public ParkingGameTests()
    {
        Scenes.Load("ParkingGame");
    }

    static CarPlayer Car { get { return GameManager.instance.currentCar; } }

    /// <summary>
    /// Reads _Color from the shared material, where the game marks the spot's parking state.
    /// </summary>
    static Color SpotColor(string spot) { return Find(spot).GetComponent<MeshRenderer>().sharedMaterial.GetColor("_Color"); }

    /// <summary>
    /// Touching the spot, then its Front and Back colliders, puts the car fully inside.
    /// </summary>
    static void ParkIn(string spot)
    {
        Touch(car, spot);
        Touch(car, spot + "Front");
        Touch(car, spot + "Back");
    }

    /// <summary>
    /// The car spawns at SpawnPoint, and SmoothFollow tracks the first camera setting's target, a
    /// child of the car. Only Spot1 is shown, and the spot finder points at it. One second off 120
    /// s leaves TimerUI at 119000 ms, shown as 01:59:00.
    /// </summary>
    [Fact]
    public void MissionStartSpawnsTheCarAndShowsTheFirstSpot()
    {
        Assert.Equal(Find("SpawnPoint").transform.position, Car.transform.position);
        Assert.Same(Car.cameraSettings[0].target, Camera.main.GetComponent<SmoothFollow>().target);
        Assert.Same(Car.transform, Car.cameraSettings[0].target.parent);
        Assert.True(Active("Spot1"));
        Assert.False(Active("Spot2"));
        Assert.Equal("0/2", Text("Objective"));
        Assert.Same(Find("Spot1").transform, GameHud.instance.spotFinder.worldObject);
        Host.Wait(1);
        Assert.Equal("01:59:00", Text("Timer"));
        Assert.Equal(-5, Camera.main.transform.position.z, 3);
    }

    /// <summary>
    /// A full park turns the spot green. The park timer waits for the handbrake, and the ArrowP
    /// hint goes off once it is pulled. After 3.5 s the objective reads 1/2 and the finder moves to
    /// Spot2.
    /// </summary>
    [Fact]
    public void ParkingInBothSpotsCompletesTheMission()
    {
        ParkIn("Spot1");
        Assert.Equal(Color.green, SpotColor("Spot1"));
        Assert.False(Active("ParkTimer"));
        Assert.True(Find("ArrowP").GetComponent<Image>().enabled);
        Click("Handbrake");
        Assert.False(Find("ArrowP").GetComponent<Image>().enabled);
        Assert.True(GameHud.instance.parkTimer.isCounting);
        Host.Wait(3.5f);
        Assert.Equal("1/2", Text("Objective"));
        Assert.False(Active("Spot1"));
        Assert.True(Active("Spot2"));
        Assert.Same(Find("Spot2").transform, GameHud.instance.spotFinder.worldObject);

        // The handbrake stays on, so parking in Spot2 and waiting completes the mission and pays
        // 500. A hit of cost 20 afterwards leaves the state at MissionComplete.
        ParkIn("Spot2");
        Host.Wait(3.5f);
        Assert.Equal(500, GameData.instance.totalmoney);
        Car.damageHitCost = 20;
        Host.Hit(Collider(car), Collider("Cone"));
        Assert.True(Active("MissionCompleteMenu"));
        Assert.Equal(GameManager.GameState.MissionComplete, GameManager.instance.state.currentState);
    }

    /// <summary>
    /// Touching two of the three colliders gives yellow and keeps the park timer off; the spot
    /// finder is hidden while the car is in the spot. Parting from the spot body turns it red,
    /// brings back the finder and the spot's text, and stops the timer. Four seconds later the
    /// objective is still 0/2.
    /// </summary>
    [Fact]
    public void HalfInTheSpotIsYellowAndLeavingIsRedAndStopsTheCount()
    {
        Touch(car, "Spot1");
        Touch(car, "Spot1Front");
        Assert.Equal(Color.yellow, SpotColor("Spot1"));
        Assert.False(Active("ParkTimer"));
        Assert.False(Active("SpotFinder"));
        Touch(car, "Spot1Back");
        Click("Handbrake");
        Assert.True(Active("ParkTimer"));

        Part(car, "Spot1");
        Assert.Equal(Color.red, SpotColor("Spot1"));
        Assert.True(Active("SpotFinder"));
        Assert.True(Active("Spot1Text"));
        Assert.False(Active("ParkTimer"));
        Host.Wait(4);
        Assert.Equal("0/2", Text("Objective"));
    }

    /// <summary>
    /// Gas sets the controller's throttle, and the frame's Update copies it to the drivetrain: 1
    /// while held, 0 after release. Handbrake toggles inputHandbrake along with the green/red
    /// labels and the HandbrakeOn image. Gear 3 is drive, with GearD shown. Gear 1 puts the car in
    /// reverse and turns the follow target 180 degrees to face back.
    /// </summary>
    [Fact]
    public void GasHandbrakeAndGearDriveTheCar()
    {
        Host.PointerDown(Find("Gas"));
        Host.Frame(0);
        Assert.Equal(1, Car.drivetrain.throttle);
        Host.PointerUp(Find("Gas"));
        Host.Frame(0);
        Assert.Equal(0, Car.drivetrain.throttle);

        Click("Handbrake");
        Assert.True(Car.axisCarController.inputHandbrake);
        Assert.Equal(Color.green, Find("HandbrakeText").GetComponent<Text>().color);
        Assert.Equal(Color.red, Find("DrivingText").GetComponent<Text>().color);
        Assert.True(Find("HandbrakeOn").GetComponent<Image>().enabled);
        Click("Handbrake");
        Assert.False(Car.axisCarController.inputHandbrake);
        Assert.False(Find("HandbrakeOn").GetComponent<Image>().enabled);

        Find("GearSlider").GetComponent<Slider>().value = 3;
        Assert.Equal(3, Car.axisCarController.inputGear);
        Assert.True(Active("GearD"));
        Assert.False(Active("GearP"));
        Find("GearSlider").GetComponent<Slider>().value = 1;
        Assert.True(Car.inReverse);
        Assert.Equal(180, Camera.main.GetComponent<SmoothFollow>().target.localEulerAngles.y, 3);
    }

    /// <summary>
    /// Two hits at the same moment leave 19.7, and one more after 0.5 s leaves 19.4: 0.3 per
    /// counted hit, so the second simultaneous hit is ignored. doVibrate follows
    /// GameData.vibration.
    /// </summary>
    [Fact]
    public void HitsCostHealthOncePerIntervalUntilTheGameIsOver()
    {
        Host.Hit(Collider(car), Collider("Cone"));
        Host.Hit(Collider(car), Collider("Cone"));
        Assert.Equal(19.7f, Car.health, 3);
        Assert.True(Car.doVibrate);
        Host.Wait(0.5f);
        GameData.instance.vibration = false;
        Host.Hit(Collider(car), Collider("Cone"));
        Assert.Equal(19.4f, Car.health, 3);
        Assert.False(Car.doVibrate);

        ParkIn("Spot1");
        Click("Handbrake");
        Host.Wait(3.5f);
        ParkIn("Spot2");
        // Spot2 is entered but its count not finished. A hit of cost 20 floors health at 0 (19.4 -
        // 20 would be -0.6). After 3.5 s the game is over with no money paid.
        Car.damageHitCost = 20;
        Host.Hit(Collider(car), Collider("Cone"));
        Assert.Equal(0, Car.health);
        Host.Wait(3.5f);
        Assert.Equal(GameManager.GameState.GameOver, GameManager.instance.state.currentState);
        Assert.True(Active("GameOverMenu"));
        Assert.Equal(0, GameData.instance.totalmoney);
    }

    /// <summary>
    /// ViewFront switches to CarCameras on the second setting with yaw 180 and turns SmoothFollow
    /// off. ViewBack returns to SmoothFollow on the first setting, at distance 5.
    /// </summary>
    [Fact]
    public void CameraViewsHandTheirSettingsToTheCameraScripts()
    {
        Click("ViewFront");
        var carCameras = Camera.main.GetComponent<CarCameras>();
        Assert.True(carCameras.enabled);
        Assert.False(Camera.main.GetComponent<SmoothFollow>().enabled);
        Assert.Same(Car.cameraSettings[1].target, carCameras.target);
        Assert.Equal(180, carCameras.yawAngle);

        Click("ViewBack");
        Assert.False(carCameras.enabled);
        Assert.Same(Car.cameraSettings[0].target, Camera.main.GetComponent<SmoothFollow>().target);
        Assert.Equal(5, Camera.main.GetComponent<SmoothFollow>().distance);

        // After reordering to {old third, old first}, ViewBack still uses the old first setting,
        // now at index 1, and ViewTop uses the old third, now at index 0. Each view finds its
        // setting wherever it sits in the array.
        Car.cameraSettings = new[] { Car.cameraSettings[2], Car.cameraSettings[0] };
        Click("ViewBack");
        Assert.False(carCameras.enabled);
        Assert.Same(Car.cameraSettings[1].target, Camera.main.GetComponent<SmoothFollow>().target);
        Click("ViewTop");
        Assert.True(carCameras.enabled);
        Assert.Same(Car.cameraSettings[0].target, carCameras.target);
    }

    /// <summary>
    /// Two trailer cars spawn at the trailer spots, each held by a FixedJoint to its spot's
    /// rigidbody. Leaving one checker and waiting 3.5 s keeps the game going; leaving the second
    /// ends it.
    /// </summary>
    [Fact]
    public void TrailerCarsSpawnOnJointsAndLosingAllOfThemEndsTheGame()
    {
        var trailerCars = Host.FindAll<TrailerCar>().ToList();
        Assert.Equal(2, trailerCars.Count);
        Assert.Equal(Find("TrailerSpot2").transform.position, trailerCars[1].transform.position);
        Assert.Same(Find("TrailerSpot2").GetComponent<Rigidbody>(), trailerCars[1].GetComponent<FixedJoint>().connectedBody);

        Host.Part(trailerCars[0].GetComponent<Collider>(), Collider("TrailerChecker1"));
        Host.Wait(3.5f);
        Assert.Equal(GameManager.GameState.GameInProgress, GameManager.instance.state.currentState);
        Host.Part(trailerCars[1].GetComponent<Collider>(), Collider("TrailerChecker2"));
        Host.Wait(3.5f);
        Assert.Equal(GameManager.GameState.GameOver, GameManager.instance.state.currentState);
        Assert.True(Active("GameOverMenu"));
    }

    /// <summary>
    /// Entering the trigger shows the rocks and the warning and hides the trigger. After 1.3 s a
    /// rock at rest has its constant force off and mass 300, while Rock2, given a velocity of 3,
    /// keeps its force. The warning is gone 4 s later.
    /// </summary>
    [Fact]
    public void RockSlideDropsRocksThatSettleWhenStopped()
    {
        Assert.False(Active("Rock1"));
        Touch(car, "RockSlideTrigger");
        Assert.True(Active("Rock1"));
        Assert.True(Active("RockSlideWarning"));
        Assert.False(Active("RockSlideTrigger"));
        Find("Rock2").GetComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);

        Host.Wait(1.3f);
        Assert.False(Find("Rock1").GetComponent<ConstantForce>().enabled);
        Assert.Equal(300, Find("Rock1").GetComponent<Rigidbody>().mass);
        Assert.True(Find("Rock2").GetComponent<ConstantForce>().enabled);
        Host.Wait(4);
        Assert.False(Active("RockSlideWarning"));
    }

    /// <summary>
    /// Near the car the cone shows its icon. After 1.1 s the icon is up at y 0.495, and isBig flips
    /// within 0.4 s. Once the car parts, 1.1 s brings the icon down to -0.405, 0.9 lower, and hides
    /// the holder. A CarBody hit followed by parting destroys the cone and hides both icons.
    /// </summary>
    [Fact]
    public void ConeWarnsWhileTheCarIsNearAndHidesItsIconWhenHit()
    {
        var cone = Find("Cone").GetComponent<DestructCone>();
        Touch(car, "Cone");
        Assert.True(Active("ConeIconHolder"));
        Host.Wait(1.1f);
        Assert.True(cone.isUp);
        Assert.Equal(0.495f, cone.warningIcon.position.y, 3);
        bool big = cone.isBig;
        Host.Wait(0.4f);
        Assert.NotEqual(big, cone.isBig);

        Part(car, "Cone");
        Host.Wait(1.1f);
        Assert.False(cone.isUp);
        Assert.False(Active("ConeIconHolder"));
        Assert.Equal(-0.405f, cone.warningIcon.position.y, 3);

        Touch(car, "Cone");
        Host.Wait(1.5f);
        Host.Hit(Collider("CarBody"), Collider("Cone"));
        Part(car, "Cone");
        Assert.True(cone.destroyed);
        Assert.False(Active("ConeIconHolder"));
        Assert.False(Active("ConeWarningIcon"));
    }

    /// <summary>
    /// A hit turns the sign's light off. Once the sign gets OnBecameInvisible, the next frame finds
    /// it gone.
    /// </summary>
    [Fact]
    public void HitRoadsignTurnsItsLightOffAndGoesOutOfView()
    {
        Host.Hit(Collider(car), Collider("Roadsign"));
        Assert.False(Active("RoadsignLight"));
        Find("Roadsign").SendMessage("OnBecameInvisible");
        Host.Frame(0);
        Assert.Null(Find("Roadsign"));
    }

    /// <summary>
    /// The car stands at (3,0,4) facing 90 degrees with a forward velocity of 2. The camera is
    /// moved away with SmoothFollow off, and one 0.5 s frame runs. FollowCar then sits 3 above the
    /// car with the same yaw, and the wheel copies its collider's local y of -0.2. The track
    /// texture offset reaches (-1, 0.25), and SpotArrow turns to 90 on z.
    /// </summary>
    [Fact]
    public void FollowersTrackTheCar()
    {
        Car.transform.position = new Vector3(3, 0, 4);
        Car.transform.rotation = Quaternion.Euler(0, 90, 0);
        Find("WheelCollider").transform.localPosition = new Vector3(0, -0.2f, 0);
        Car.carRigidbody.velocity = Car.transform.forward * 2;
        var camera = Camera.main;
        camera.GetComponent<SmoothFollow>().enabled = false;
        camera.transform.position = new Vector3(20, 0, 20);
        camera.transform.rotation = Quaternion.identity;
        Host.Frame(0.5f);

        Assert.Equal(new Vector3(3, 3, 4).ToString(), Find("FollowCar").transform.position.ToString());
        Assert.Equal(90, Find("FollowCar").transform.eulerAngles.y, 3);
        Assert.Equal(-0.2f, Find("Wheel").transform.localPosition.y, 3);
        var offset = Find("Track").GetComponent<MeshRenderer>().material.mainTextureOffset;
        Assert.Equal(-1, offset.x, 3);
        Assert.Equal(0.25f, offset.y, 3);
        Assert.Equal(90, Find("SpotArrow").transform.eulerAngles.z, 3);
    }
}
