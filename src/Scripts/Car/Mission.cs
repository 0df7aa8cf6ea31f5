/*
 * One mission: a sequence of ParkSpots, cleared one at a time. Awake hides the mission and creates
 * one info record per spot. SpawnPlayer replaces the car at the spawn point, and StartMission
 * shows the first spot. ActivateNextParkSpot records the elapsed time, hides the cleared spot,
 * moves the index forward and updates the HUD. It returns true once the last spot is done.
 */
using UnityEngine;
using System;

public class Mission : MonoBehaviour {

    /// <summary>
    /// Per-spot result: whether the spot was cleared, and the seconds elapsed when it was.
    /// </summary>
    public class ParkSpotInfo
    {
        public bool activated;
        public float time;
    }

    /// <summary>
    /// Total time allowed. Used to turn the HUD's remaining time into elapsed time.
    /// </summary>
    public float missionTime;
    public float recordTime;

    public SpawnPoint spawnPoint;

    public ParkSpot[] parkSpot;
    [NonSerialized]
    public ParkSpotInfo[] parkSpotsInfo;
    [NonSerialized]
    public int currentParkSpotIndex;

    public int reward=500;
    public int PassengersReward = 50;
    public int startGearSiftArrow = 3;

    public ParkSpot currentParkSpot { get { return parkSpot[currentParkSpotIndex]; } }

    public void Awake()
    {
        // The mission deactivates itself, so Start runs only when other code activates it.
        gameObject.SetActive(false);

        // Array.Resize on a null array creates one of the given length, so there is one record per
        // spot.
        Array.Resize(ref parkSpotsInfo, parkSpot.Length);
        for (int i = 0; i < parkSpotsInfo.Length; i++)
        {
            parkSpotsInfo[i] = new ParkSpotInfo();
        }
    }

	void Start () {
        GameHud.instance.ObjectiveProgress(currentParkSpotIndex, parkSpot.Length);
        GameHud.instance.SetSpotTarget(parkSpot[currentParkSpotIndex].transform);
        
    }

    public void SpawnPlayer()
    {
        if (GameManager.instance.currentCar != null)
        {
            Destroy(GameManager.instance.currentCar.gameObject);
        }
        
        // Instantiate runs the car's Awake, so SetCamera can use the cached camera rigs right
        // away.
        GameManager.instance.currentCar =Instantiate<CarPlayer>(GameData.instance.cars[GameData.instance.currentCarNumber], spawnPoint.transform.position, spawnPoint.transform.rotation);
        GameManager.instance.currentCar.SetCamera();
    }

    public void StartMission()
    {
        // Always shows spot 0, whatever currentParkSpotIndex is.
        parkSpot[0].gameObject.SetActive(true);

        
    }
    public bool ActivateNextParkSpot()
    {
        parkSpotsInfo[currentParkSpotIndex].activated = true;
        // Elapsed time equals missionTime minus the time left. For example, 120 - 85 = 35 seconds.
        parkSpotsInfo[currentParkSpotIndex].time = missionTime - GameHud.instance.timerUI.time;
        parkSpot[currentParkSpotIndex].gameObject.SetActive(false);
        currentParkSpotIndex++;
        GameHud.instance.ObjectiveProgress(currentParkSpotIndex, parkSpot.Length);

        // The HUD has already shown n of n by this point. No further spot is enabled.
        if (currentParkSpotIndex >= parkSpot.Length)
        {
            return true;
        }
        
        parkSpot[currentParkSpotIndex].gameObject.SetActive(true);
        GameHud.instance.SetSpotfinder(true);
        GameHud.instance.SetSpotTarget(parkSpot[currentParkSpotIndex].transform);
        return false;
    }

}
