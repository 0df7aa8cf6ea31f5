/*
 * Drives one mission to a single ending. Start spawns the player, starts the mission and hooks up
 * the HUD timers. The shared state then lets only the first of MissionComplete or GameOver take
 * effect; MissionComplete pays the reward before it opens its menu.
 */
using System;
using UnityEngine;
using WelbeVel;
using WelbeVel.Menus;

public class GameManager : Singleton<GameManager>
{
    public enum GameState
    {
        GameInProgress,
        GameOver,
        MissionComplete
    }

    public enum GameOverType
    {
        TooMuchDamage,
        NoCarsAttached
    }

    [Serializable]
    public class StateInfo
    {
        public GameState currentState;
    }

    public Mission mission;
    public GameObject rockSlide;

    [MenuName]
    public int gameOverMenu;
    [MenuName]
    public int missionCompleteMenu;

    public StateInfo state = new StateInfo();
    public Action<CarPlayer> carChanged;

    CarPlayer _currentCar;
    public CarPlayer currentCar
    {
        get { return _currentCar; }
        // Every assignment raises carChanged, even when the same car is set again. The field is
        // assigned first, so handlers that read currentCar see the new car.
        set
        {
            _currentCar = value;
            if (carChanged != null)
            {
                carChanged(value);
            }
        }
    }

    void Start()
    {
        state.currentState = GameState.GameInProgress;
        mission.gameObject.SetActive(true);
        mission.SpawnPlayer();
        mission.StartMission();
        GameHud.instance.timerUI.time = mission.missionTime;
        GameHud.instance.parkTimer.onComplete = () =>
        {
            // Each completion of the park timer moves the mission to the next spot; the mission
            // completes only when ActivateNextParkSpot returns true.
            if (mission.ActivateNextParkSpot())
            {
                MissionComplete();
            }
        };
    }

    void MissionComplete()
    {
        if (state.currentState != GameState.GameInProgress)
        {
            return;
        }
        state.currentState = GameState.MissionComplete;
        GameData.instance.AddMoney(mission.reward);
        MenuManager.instance.OpenMenu(missionCompleteMenu, true);
    }

    public void GameOver(GameOverType type)
    {
        if (state.currentState != GameState.GameInProgress)
        {
            return;
        }
        Debug.Log("Game over: " + type);
        state.currentState = GameState.GameOver;
        MenuManager.instance.OpenMenu(gameOverMenu, true);
    }
}
