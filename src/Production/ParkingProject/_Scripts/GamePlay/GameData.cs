/*
 * A singleton holding player progress and settings, all persisted in PlayerPrefs: selected car,
 * money, rewind coins, purchased cars, ads flag, vibration, rating state and coin timers. Awake
 * loads everything, then checks every 600 seconds whether a day has passed, to top coins back up
 * to 3. Mutators write their own key and call GameDataChanged so gameDataChanged subscribers can
 * refresh. Save writes the main keys together, while RestoreGameDataFromCloud prefers
 * iCloudGameSaving values and falls back to PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using WelbeVel;
using WelbeVel.Serialize;
using WelbeVel.iCloud;
using UnityEngine;
using Random = UnityEngine.Random;

public class GameData : Singleton<GameData> {

    [Header("GamePlay")]
    public CarPlayer[] cars;
    public int currentCarNumber;
    public string highScorePrefixEasy;
    public string highScorePrefixHard;


    [Header("Controls")]
    public int invertControls = 0;

    public bool vibration;
  
    [Header("Account")]
    public int totalmoney;
    public List<int> purchasedCars = new List<int>();
    public Action gameDataChanged;
    public bool noAds;
    private int _totalCoints = 5;
    /// <summary>
    /// Every assignment stores the value floored at 0 in memory, writes PlayerPrefs key
    /// "totalCoints" and fires GameDataChanged. This includes the assignments made in Load and
    /// RestoreGameDataFromCloud.
    /// </summary>
    public int totalCoins { get { return _totalCoints; }
        set
        {
            _totalCoints = Mathf.Max(value, 0);
            PlayerPrefs.SetInt("totalCoints", value);
            GameDataChanged();
        }
    }

    /// <summary>
    /// FILETIME ticks from DateTime.Now.ToFileTime, stored in PlayerPrefs as strings; they stay 0
    /// when the key is missing or unparsable.
    /// </summary>
    private long freeCoinsDate;
    private long randomCoinDate;

  
    private int rateMeCount;
    public bool gameGotRated;

    [Header("Bus Game")]
    public List<Passengers> AllPassengers = new List<Passengers>();
    public int maxPassengers = 15;
    public float stopSpeedBusStop = 5;
    public int maxPassengersBusStop;


    [Header("Names")]
    public string mainMenuSceneName = "MainMenu";
    
    public string gameSceneName = "ParkingGame";


    public void SetCar(int value)
    {
        currentCarNumber = value;
        GameDataChanged();
    }
    

    public void AddMoney(int value)
    {
        totalmoney += value;
        totalmoney = Mathf.Max(totalmoney, 0);
        
        PlayerPrefs.SetInt("totalmoney", totalmoney);
        GameDataChanged();
    }
    
    public void GameDataChanged()
    {
        if (gameDataChanged != null)
        {
            gameDataChanged();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        Load();
        // Runs GetFreeCoints at once, then every 600 seconds.
        InvokeRepeating("GetFreeCoints", 0, 600);
        LoadingScreen.instance.EnableAd = !noAds;
    }

   
    void GetFreeCoints()
    {
        // TicksPerMinute*60*24 is one day in ticks, so this passes at most once a day, and always
        // on the first run when freeCoinsDate is 0. The date is renewed even when coins are
        // already 3 or more.
        if(freeCoinsDate + TimeSpan.TicksPerMinute*60*24 < DateTime.Now.ToFileTime())
        {
            freeCoinsDate = DateTime.Now.ToFileTime();
            PlayerPrefs.SetString("freeCoinsDate", freeCoinsDate.ToString());
            // Tops the balance up to 3 instead of adding; for example, a balance of 1 becomes 3.
            if(totalCoins < 3 )
            {
                totalCoins = 3;
            }

        }
    }

    public bool LastTimeFreeCoin()
    {
        // True when at least an hour has passed since the last free coin and the balance is below
        // 80.
        if(randomCoinDate + TimeSpan.TicksPerMinute*60 < DateTime.Now.ToFileTime() && totalCoins < 80)
        {
            return true;
        }
        return false;
    }

    public void AddFreeCoin()
    {
        randomCoinDate = DateTime.Now.ToFileTime();
        PlayerPrefs.SetString("randomCoinDate", randomCoinDate.ToString());
        totalCoins++;
    }

    public void Load()
    {

        // A missing or unreadable list becomes an empty list through ??.
        purchasedCars = SerializeToString.XmlDeserializeFromString<List<int>>(PlayerPrefs.GetString("PurchasedCars")) ?? new List<int>();
        currentCarNumber = PlayerPrefs.GetInt("currentCarNumber", 0);
        invertControls = PlayerPrefs.GetInt("invertControls", 0);
        totalmoney = PlayerPrefs.GetInt("totalmoney", 0);
        noAds = PlayerPrefs.GetInt("noAds", 0) == 1 ? true : false;
        totalCoins = PlayerPrefs.GetInt("totalCoints", 5);
        long.TryParse(PlayerPrefs.GetString("freeCoinsDate", string.Empty), out freeCoinsDate);
        long.TryParse(PlayerPrefs.GetString("randomCoinDate", string.Empty), out randomCoinDate);
        // Vibration defaults to on when the key is absent.
        bool.TryParse(PlayerPrefs.GetString("vibration", bool.TrueString), out vibration);
        gameGotRated = PlayerPrefs.GetInt("gameGotRated",0) == 1 ? true : false;
        GameDataChanged();
    }


    public void Save()
    {
        PlayerPrefs.SetString("PurchasedCars", SerializeToString.XmlSerializeToString(purchasedCars));
        PlayerPrefs.SetInt("currentCarNumber", currentCarNumber);
        PlayerPrefs.SetInt("invertControls", invertControls);
        PlayerPrefs.SetInt("totalmoney", totalmoney);
        PlayerPrefs.SetInt("noAds", Convert.ToInt32(noAds));
        PlayerPrefs.SetInt("totalCoints", totalCoins);
        PlayerPrefs.SetString("vibration", vibration.ToString());
        PlayerPrefs.SetInt("gameGotRated", Convert.ToInt32(gameGotRated));
        GameDataChanged();
    }

    /// <summary>
    /// Does not call Save. Only the totalCoins assignment writes back to PlayerPrefs and notifies
    /// listeners.
    /// </summary>
    public void RestoreGameDataFromCloud()
    {

        purchasedCars = SerializeToString.XmlDeserializeFromString<List<int>>(iCloudGameSaving.GetString("PurchasedCars", PlayerPrefs.GetString("PurchasedCars")))
                        ?? new List<int>();
        currentCarNumber = iCloudGameSaving.GetInt("currentCarNumber", PlayerPrefs.GetInt("currentCarNumber", 0));
        invertControls = iCloudGameSaving.GetInt("invertControls", PlayerPrefs.GetInt("invertControls", 0));
        totalmoney = iCloudGameSaving.GetInt("totalmoney", PlayerPrefs.GetInt("totalmoney", 0));
        noAds = iCloudGameSaving.GetInt("noAds", PlayerPrefs.GetInt("noAds", 0)) == 1 ? true : false;
        totalCoins = iCloudGameSaving.GetInt("totalCoints", PlayerPrefs.GetInt("totalCoints", 5));
    }
}
