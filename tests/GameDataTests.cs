using System.Collections.Generic;
using UnityEngine;
using WelbeVel;
using Xunit;

public class GameDataTests : GameTest
{
    static GameData LoadGameData()
    {
        GameData gameData = null;
        Host.LoadScene(() =>
        {
            new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
            gameData = new GameObject("GameData").AddComponent<GameData>();
        });
        return gameData;
    }

    [Fact]
    public void SavedProgressLoadsBack()
    {
        var gameData = LoadGameData();
        gameData.AddMoney(1500);
        gameData.totalCoins = 12;
        gameData.purchasedCars.Add(2);
        gameData.SetCar(2);
        gameData.Save();

        var loaded = LoadGameData();
        Assert.Equal(1500, loaded.totalmoney);
        Assert.Equal(12, loaded.totalCoins);
        Assert.Equal(new List<int> { 2 }, loaded.purchasedCars);
        Assert.Equal(2, loaded.currentCarNumber);
    }
}
