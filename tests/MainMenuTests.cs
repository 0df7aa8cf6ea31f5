/*
 * Tests the main menu scene from end to end. Each test starts from the host reset in GameTest and
 * a fresh MainMenu load, clicks buttons by object name, and checks the UI, GameData and the game's
 * social and iCloud services. Store purchases decline in these tests until
 * UnityPurchasing.paysForTests is set, so each buying test checks the declined path first.
 * Scenes.Load can be called again partway through a test to stand for a restart, because
 * PlayerPrefs and the iCloud store keep their values across a load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using WelbeVel;
using WelbeVel.IAP;
using WelbeVel.iCloud;
using Xunit;

public class MainMenuTests : GameTest
{
    public MainMenuTests()
    {
        Scenes.Load("MainMenu");
    }

    static GameData Data { get { return GameData.instance; } }

    /// <summary>
    /// Cars come in the order Pickup, Monster truck, then the store car. Next wraps from the last
    /// car back to Pickup, and Previous from Pickup goes to the last, which is named Sports car.
    /// Pickup is already selected, the monster truck shows a soft price with a thousands separator,
    /// and only the store car shows BuyInStore.
    /// </summary>
    [Fact]
    public void GarageShowsEveryCarInTurnWithItsButton()
    {
        Click("Garage");
        Assert.Equal("Pickup", Text("CarName"));
        Assert.True(Active("Selected"));
        Assert.False(Active("Buy"));
        Click("Next");
        Assert.Equal("Monster truck", Text("CarName"));
        Assert.Equal("12,500", Text("Price"));
        Assert.Equal(0.8f, Find("Engine").GetComponent<Slider>().value);
        Assert.True(Active("Buy"));
        Assert.False(Active("Selected"));
        Assert.False(Active("BuyInStore"));
        Click("Next");
        Assert.True(Active("BuyInStore"));
        Click("Next");
        Assert.Equal("Pickup", Text("CarName"));
        Click("Previous");
        Assert.Equal("Sports car", Text("CarName"));

        // CameraTouchPanel subtracts delta x times speed, so at its default speed of 0.5 a drag of
        // 40 gives an angle of -20, which the spawn point reports as 340. Only one shop car stays
        // active.
        Host.Drag(Find("TouchPanel"), 40);
        Host.Frame(0);
        var garage = Find("GarageMenu").GetComponent<GarageMenu>();
        Assert.Equal(340, garage.currentShopItem.spawnPoint.localEulerAngles.y, 3);
        Assert.Single(garage.shopItems, s => s.gameObject.activeSelf);
    }

    /// <summary>
    /// Without enough money, Buy opens InsufficientFunds and no confirmation. The confirm text
    /// shows the raw price without a separator. Confirming on the next car buys car 2, saves it as
    /// currentCarNumber and reports 10 on the buy-a-car achievement.
    /// </summary>
    [Fact]
    public void BuyingACarAsksToConfirmAndNeedsTheMoney()
    {
        Click("Garage");
        Click("Next");
        Click("Buy");
        Assert.True(Active("InsufficientFunds"));
        Assert.False(Active("BuyConfirm"));
        Click("InsufficientFundsOK");

        Data.AddMoney(62500);
        Click("Buy");
        Assert.Equal("Do you want to spend $12500", Text("BuyConfirmText"));
        Click("BuyConfirmCancel");
        Click("Next");
        Click("Buy");
        Click("BuyConfirmOK");
        Assert.Equal(12500, Data.totalmoney);
        Assert.Equal(new List<int> { 2 }, Data.purchasedCars);
        Assert.Equal(2, PlayerPrefs.GetInt("currentCarNumber", 0));
        Assert.True(Active("Selected"));
        Assert.Equal(10.0, SocialService.achievements["achievement_BuyACar"]);
    }

    /// <summary>
    /// Owning car 1 turns its button into Select. The choice carries over, so the ParkingGame
    /// loaded afterwards instantiates the monster truck, named with Unity's (Clone) suffix.
    /// </summary>
    [Fact]
    public void ChoosingAnOwnedCarSpawnsItInTheNextGame()
    {
        Data.purchasedCars.Add(1);
        Click("Garage");
        Click("Next");
        Assert.True(Active("Select"));
        Click("Select");
        Assert.True(Active("Selected"));

        Scenes.Load("ParkingGame");
        Assert.Equal("MonsterTruck(Clone)", GameManager.instance.currentCar.gameObject.name);
    }

    /// <summary>
    /// An unpaid store purchase shows the declined reason and grants nothing. After Previous the
    /// garage shows the monster truck, yet the paid BuyInStore still grants car 2 and makes it
    /// current, because IAPCarButton always buys through garageMenu.BuyItemIAP.
    /// </summary>
    [Fact]
    public void StoreCarIsDeclinedUnpaidAndOwnedWhenPaid()
    {
        Click("Garage");
        Click("Next");
        Click("Next");
        Click("BuyInStore");
        Assert.Contains("PaymentDeclined", Text("FailPurchaseText"));
        Assert.Empty(Data.purchasedCars);

        Click("FailPurchaseOK");
        Click("Previous");
        UnityPurchasing.paysForTests = true;
        Click("BuyInStore");
        Assert.Equal(new List<int> { 2 }, Data.purchasedCars);
        Assert.Equal(2, Data.currentCarNumber);
        Assert.Equal("You have revieced Sports car!", Text("MessageText"));
    }

    /// <summary>
    /// Coins start at 5. The paid coin pack adds 10 (5 to 15) and reports 10 on the IAP
    /// achievement. It also removes ads: the noAds pref becomes 1 and LoadingScreen.EnableAd turns
    /// false. The money pack adds 5000.
    /// </summary>
    [Fact]
    public void StorePacksAreDeclinedUnpaidAndGivenWhenPaid()
    {
        Click("Store");
        Click("CoinPack");
        Assert.Contains("PaymentDeclined", Text("FailPurchaseText"));
        Assert.Equal(5, Data.totalCoins);
        Assert.False(Data.noAds);

        Click("FailPurchaseOK");
        UnityPurchasing.paysForTests = true;
        Click("CoinPack");
        Assert.Equal("You have received 10 rewinds", Text("MessageText"));
        Assert.Equal(15, Data.totalCoins);
        Assert.Equal(10.0, SocialService.achievements["achievement_BuyIAP"]);
        Assert.Equal(1, PlayerPrefs.GetInt("noAds", 0));
        Assert.False(LoadingScreen.instance.EnableAd);

        Click("MessageOK");
        Click("MoneyPack");
        Assert.Equal("You have received 5000 in-game currency", Text("MessageText"));
        Assert.Equal(5000, Data.totalmoney);
    }

    /// <summary>
    /// IAPCloudSaving writes the cloud count as the device's PlayerPrefs count plus one, so one
    /// paid coin pack leaves coins_pack = 1 in iCloud. Deleting PlayerPrefs and reloading stands
    /// for a second device with count 0 and the starting 5 coins. CanRestorePurchases calls back
    /// once, and Restore adds the pack's 10 coins and raises the device count to 1. After that, a
    /// second Restore or check finds nothing more to replay.
    /// </summary>
    [Fact]
    public void RestoringReplaysTheCloudsPurchasesOnce()
    {
        UnityPurchasing.paysForTests = true;
        Click("Store");
        Click("CoinPack");
        // Another device: the same iCloud, nothing saved on the device.
        PlayerPrefs.DeleteAll();
        Scenes.Load("MainMenu");
        int canRestore = 0;
        vg_IAPManagers.instance.CanRestorePurchases(() => canRestore++);
        Assert.Equal(1, canRestore);

        Click("Store");
        Click("Restore");
        Assert.Equal(15, Data.totalCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("coins_pack", 0));
        Assert.Equal(1, iCloudGameSaving.GetInt("coins_pack", 0));
        Click("Restore");
        Assert.Equal(15, Data.totalCoins);
        vg_IAPManagers.instance.CanRestorePurchases(() => canRestore++);
        Assert.Equal(1, canRestore);
    }

    /// <summary>
    /// The FreeCoin ad adds one coin (5 to 6), since the ad reports Finished at once and
    /// VideoAdHandler then runs the reward.
    /// </summary>
    [Fact]
    public void FreeCoinsComeFromAdsDailyTopUpsAndHourlyOffers()
    {
        Click("FreeCoin");
        Assert.Equal(6, Data.totalCoins);

        // Loading with 1 coin saved under the totalCoints key gives 3, a top-up applied on load.
        // Waiting 600 seconds in 10 steps afterwards adds nothing to 0 coins.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("totalCoints", 1);
        Scenes.Load("MainMenu");
        Assert.Equal(3, Data.totalCoins);
        Data.totalCoins = 0;
        Host.Wait(600, 10);
        Assert.Equal(0, Data.totalCoins);

        // The hourly offer is unavailable right after AddFreeCoin. With the last offer two hours
        // back it is available only below 80 coins: 80 says no and 79 says yes.
        Assert.True(Data.LastTimeFreeCoin());
        Data.AddFreeCoin();
        Assert.False(Data.LastTimeFreeCoin());
        PlayerPrefs.SetString("randomCoinDate", DateTime.Now.AddHours(-2).ToFileTime().ToString());
        Data.totalCoins = 80;
        Data.Load();
        Assert.False(Data.LastTimeFreeCoin());
        Data.totalCoins = 79;
        Assert.True(Data.LastTimeFreeCoin());
    }

    /// <summary>
    /// Save persists every field shown, and reloading the scene reads each one back. A totalmoney
    /// value put straight into iCloud then replaces the local 1500 on RestoreGameDataFromCloud,
    /// while coins keep their 12.
    /// </summary>
    [Fact]
    public void SavedProgressLoadsBackAndTheCloudWinsWhereItHasValues()
    {
        Data.AddMoney(1500);
        Data.totalCoins = 12;
        Data.purchasedCars.Add(2);
        Data.SetCar(2);
        Data.invertControls = 1;
        Data.vibration = false;
        Data.noAds = true;
        Data.gameGotRated = true;
        Data.Save();

        Scenes.Load("MainMenu");
        Assert.Equal(1500, Data.totalmoney);
        Assert.Equal(12, Data.totalCoins);
        Assert.Equal(new List<int> { 2 }, Data.purchasedCars);
        Assert.Equal(2, Data.currentCarNumber);
        Assert.Equal(1, Data.invertControls);
        Assert.False(Data.vibration);
        Assert.True(Data.noAds);
        Assert.True(Data.gameGotRated);

        iCloudGameSaving.SetInt("totalmoney", 9000);
        Data.RestoreGameDataFromCloud();
        Assert.Equal(9000, Data.totalmoney);
        Assert.Equal(12, Data.totalCoins);
    }
}
