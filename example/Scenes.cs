/*
 * Builds the MainMenu and ParkingGame scenes in code. Load passes the chosen builder to
 * Host.LoadScene, runs one frame, and then tells the host which trailer cars touch which checkers.
 * The small helpers create named objects under a parent and fill in inspector fields. Common
 * builds what both scenes share and returns the MenuManager, and each Menu call appends to its
 * menus list, so a menu's index is its place in creation order. Prefabs are put under the inactive
 * Prefabs object, so they stay inactive in the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using WelbeVel;
using WelbeVel.IAP;
using WelbeVel.Menus;

// The game's two scenes, MainMenu and ParkingGame, built in code as the engine would load them from their
// scene files: objects, their components and inspector values, and prefabs (kept under an inactive object).
public static class Scenes
{
    // Loads the scene and runs its first frame.
    public static void Load(string scene)
    {
        // Any scene name other than "MainMenu" builds ParkingGame.
        Host.LoadScene(scene == "MainMenu" ? (Action)MainMenu : ParkingGame);
        Host.Frame(0);
        // The cars spawned on the trailer rest inside its checkers' volumes: the physics engine reports it.
        var checkers = Host.FindAll<TrailerCarChecker>().ToList();
        var trailerCars = Host.FindAll<TrailerCar>().ToList();
        // The i-th trailer car is paired with the i-th checker, and the loop stops at the shorter
        // list, so extra cars or extra checkers get no touch.
        for (int i = 0; i < trailerCars.Count && i < checkers.Count; i++)
        {
            Host.Touch(trailerCars[i].GetComponent<Collider>(), checkers[i].GetComponent<Collider>());
        }
    }

    static GameObject Obj(string name, Transform parent, bool active, params Type[] components)
    {
        var go = new GameObject(name, components);
        // A null parent leaves the object at the scene root, which is where menus and top-level
        // managers go.
        go.transform.parent = parent;
        // Only a few objects are created inactive: the Prefabs holder, the menus shown later, the
        // park timer and the warning labels.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        // The object is always active, and it holds only its Transform and T.
        return Obj(name, parent, true).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text, bool active = true)
    {
        // Pass active = false for text that appears later, such as the camera help and the
        // rock-slide warning.
        var label = Obj(name, parent, active, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    // A button with its caption.
    static Button Button(string name, Transform parent, string caption, params Type[] components)
    {
        // Button and Text come first, so any extra component is added to an object that already
        // has both.
        var go = Obj(name, parent, true, new[] { typeof(Button), typeof(Text) }.Concat(components).ToArray());
        go.GetComponent<Text>().text = caption;
        return go.GetComponent<Button>();
    }

    static MenuButton MenuButton(string name, Transform parent, string caption, MenuButton.ButtonType type, int menu = 0)
    {
        // MenuButton is added as one of the extra components, after Button and Text.
        var button = Button(name, parent, caption, typeof(MenuButton)).GetComponent<MenuButton>();
        button.buttonType = type;
        // menu defaults to 0; close buttons keep that value, because only OpenMenu buttons use the
        // index.
        button.menuIndex = menu;
        return button;
    }

    static Image[] Images(Transform parent, params string[] names)
    {
        // One active Image child is made per name, in the order given, so array slots follow the
        // names: GearP, GearR, GearN, GearD become 0 to 3.
        return names.Select(n => Obj(n, parent, true, typeof(Image)).GetComponent<Image>()).ToArray();
    }

    static Transform Menu(MenuManager manager, string name, bool active = false)
    {
        // Menu roots have no parent. The new menu's index in manager.menus is the count of menus
        // added before it.
        var menu = Obj(name, null, active);
        manager.menus.Add(new MenuManager.Menu { name = name, menu = menu });
        return menu.transform;
    }

    // A message menu; its buttons also close it.
    static MessageMenu MessageMenu(MenuManager manager, string name, string title, bool cancel = false)
    {
        // The MessageMenu component goes on the menu root, which Menu leaves inactive by default.
        var messageMenu = Menu(manager, name).gameObject.AddComponent<MessageMenu>();
        messageMenu.titelText = Label(name + "Title", messageMenu.transform, title);
        messageMenu.text = Label(name + "Text", messageMenu.transform, "");
        // global:: reaches the MenuButton type, because inside this class the plain name
        // MenuButton means the helper method.
        messageMenu.conformButton = MenuButton(name + "OK", messageMenu.transform, "OK", global::MenuButton.ButtonType.CloseCurrentMenu).GetComponent<Button>();
        // Without cancel, the menu gets only an OK button, and cancelButton stays unset.
        if (cancel)
        {
            messageMenu.cancelButton = MenuButton(name + "Cancel", messageMenu.transform, "Cancel", global::MenuButton.ButtonType.CloseCurrentMenu).GetComponent<Button>();
        }
        return messageMenu;
    }

    // What both scenes hold: the loading screen, the player's data with the car prefabs, audio, achievements and menus.
    static MenuManager Common(out Transform prefabs)
    {
        // The Prefabs holder is inactive, so the car, row and shop-stand templates placed under it
        // do not run in the scene.
        prefabs = Obj("Prefabs", null, false).transform;
        Add<LoadingScreen>("LoadingScreen");
        var gameData = Add<GameData>("GameData");
        // These prefixes match the easy and hard leaderboard names that MainMenu adds, easy0 and
        // hard0.
        gameData.highScorePrefixEasy = "easy";
        gameData.highScorePrefixHard = "hard";
        // Array order sets the car indexes: 0 is the free, unlocked pickup, 1 is the 12500 monster
        // truck and 2 is the 50000 sports car. Only the sports car is marked isIAP.
        gameData.cars = new[]
        {
            Car(prefabs, "Car", "Pickup", 0, false, false),
            Car(prefabs, "MonsterTruck", "Monster truck", 12500, true, false),
            Car(prefabs, "SportsCar", "Sports car", 50000, true, true)
        };
        Add<AudioManager>("AudioManager").audioSource = Add<AudioSource>("Audio");
        var achievements = Add<AchievementsManager>("AchievementsManager");
        foreach (AchievementsManager.AchievementsType type in Enum.GetValues(typeof(AchievementsManager.AchievementsType)))
        {
            // One achievement is made per enum value, with the id "achievement_" plus the value's
            // name and 10 steps each.
            achievements.achievements.Add(new AchievementsManager.Achievement { type = type, id = "achievement_" + type, steps = 10 });
        }
        // Common adds no menus itself, so a scene's first Menu call gets index 0.
        return Add<MenuManager>("MenuManager");
    }

    static CarPlayer Car(Transform prefabs, string name, string itemName, int cost, bool locked, bool isIAP)
    {
        // The root carries the driving, sound, physics, shop data and player components, and it is
        // tagged "Car".
        var go = Obj(name, prefabs, true, typeof(AxisCarController), typeof(Drivetrain), typeof(SoundController), typeof(Rigidbody), typeof(Collider), typeof(ShopItem), typeof(CarPlayer));
        go.tag = "Car";
        var shopItem = go.GetComponent<ShopItem>();
        shopItem.shopCar = Obj(name + "Model", prefabs, true);
        shopItem.itemName = itemName;
        shopItem.softCost = cost;
        shopItem.locked = locked;
        shopItem.isIAP = isIAP;
        shopItem.health = 0.5f;
        // Paid cars get an engine stat of 0.8 and the free car 0.4; the other stats are the same
        // for every car.
        shopItem.engine = cost > 0 ? 0.8f : 0.4f;
        shopItem.brake = 0.6f;
        shopItem.steering = 0.7f;
        // The body child has its own collider, tagged "Car_Coll", apart from the root's "Car" tag.
        Obj(name + "Body", go.transform, true, typeof(Collider)).tag = "Car_Coll";
        var car = go.GetComponent<CarPlayer>();
        car.damageMinVelocity = 1;
        // There is one camera setting per CamPos value, in the order Back, Front, Top; Front is
        // turned 180 degrees, and Top sits 12 units up at a distance of 1.
        car.cameraSettings = new[]
        {
            View(car, CarPlayer.CamPos.Back, 0, 5, 2),
            View(car, CarPlayer.CamPos.Front, 180, 4, 1.5f),
            View(car, CarPlayer.CamPos.Top, 0, 1, 12)
        };
        var wheel = Add<FollowWheelRotation>("Wheel", go.transform);
        wheel.target = Obj("WheelCollider", go.transform, true).transform;
        wheel.suspensionReference = Obj("Suspension", go.transform, true).transform;
        var track = Obj("Track", go.transform, true, typeof(MeshRenderer), typeof(TankTrackMovement)).GetComponent<TankTrackMovement>();
        track.mr = new[] { track.GetComponent<MeshRenderer>() };
        // The track material's texture starts at a vertical offset of 0.25.
        track.mr[0].material.mainTextureOffset = new Vector2(0, 0.25f);
        return car;
    }

    static CarPlayer.CameraSettings View(CarPlayer car, CarPlayer.CamPos camType, float yaw, float distance, float height)
    {
        // Each target is named after its view, such as "BackView", and sits one unit above the
        // car's origin.
        var target = Obj(camType + "View", car.transform, true).transform;
        target.localPosition = new Vector3(0, 1, 0);
        return new CarPlayer.CameraSettings { camType = camType, target = target, YawAngle = yaw, distance = distance, height = height };
    }

    static void ParkingGame()
    {
        var menus = Common(out Transform prefabs);
        var camera = Obj("Main Camera", null, true, typeof(Camera), typeof(SmoothFollow), typeof(CarCameras));
        camera.tag = "MainCamera";
        // The camera object holds CarCameras but starts with it disabled.
        camera.GetComponent<CarCameras>().enabled = false;

        var gameManager = Add<GameManager>("GameManager");
        // menus.Count is read before Menu appends, so it is the new menu's index: GameOverMenu
        // gets 0 and MissionCompleteMenu gets 1.
        gameManager.gameOverMenu = menus.menus.Count;
        Label("GameOver", Menu(menus, "GameOverMenu"), "Game over");
        gameManager.missionCompleteMenu = menus.menus.Count;
        Label("MissionComplete", Menu(menus, "MissionCompleteMenu"), "Mission complete");

        var hud = Add<GameHud>("GameHud");
        hud.timerUI = Label("Timer", hud.transform, "").gameObject.AddComponent<TimerUI>();
        hud.timerUI.text = hud.timerUI.GetComponent<Text>();
        hud.parkTimer = Obj("ParkTimer", hud.transform, false, typeof(Image), typeof(ParkTimer)).GetComponent<ParkTimer>();
        // The park timer gets four time sprites plus a separate sprite for wrong parking, and it
        // starts inactive.
        hud.parkTimer.timeSprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        hud.parkTimer.wrongParking = new Sprite();
        hud.spotFinder = Add<SpotFinder>("SpotFinder", hud.transform);
        // The cast works because the arrow object is created with a RectTransform.
        hud.spotFinder.UI_Element = (RectTransform)Obj("SpotArrow", hud.spotFinder.transform, true, typeof(RectTransform)).transform;
        hud.objectiveText = Label("Objective", hud.transform, "");
        hud.cameraHelp = Label("CameraHelp", hud.transform, "Switch the camera to see the spot", false).gameObject;
        gameManager.rockSlide = Label("RockSlideWarning", hud.transform, "Rock slide!", false).gameObject;

        var gearShift = hud.gearShift = Add<GearShift>("GearShift", hud.transform);
        gearShift.slider = Add<Slider>("GearSlider", gearShift.transform);
        gearShift.handbrake = Button("Handbrake", gearShift.transform, "Handbrake");
        gearShift.handbrakeText = Label("HandbrakeText", gearShift.transform, "PARK");
        gearShift.drivingText = Label("DrivingText", gearShift.transform, "DRIVE");
        // handbrakeImages is [on, off]; gearImages and tutorialArrow are both ordered P, R, N, D,
        // so the same index picks the same gear in each.
        gearShift.handbrakeImages = Images(gearShift.transform, "HandbrakeOn", "HandbrakeOff");
        gearShift.gearImages = Images(gearShift.transform, "GearP", "GearR", "GearN", "GearD");
        gearShift.tutorialArrow = Images(gearShift.transform, "ArrowP", "ArrowR", "ArrowN", "ArrowD");
        Add<GasButton>("Gas", hud.transform);
        foreach (CarPlayer.CamPos view in Enum.GetValues(typeof(CarPlayer.CamPos)))
        {
            // Each loop pass captures its own view. GameManager.instance and its currentCar are
            // read only when the button is clicked, not while the scene is built.
            Button("View" + view, hud.transform, view.ToString()).onClick.AddListener(() => GameManager.instance.currentCar.SwitchCamera(view));
        }

        var mission = gameManager.mission = Add<Mission>("Mission");
        mission.missionTime = 120;
        mission.spawnPoint = Add<SpawnPoint>("SpawnPoint", mission.transform);
        // Two park spots are placed at (0,0,20) and (15,0,30), inside a 120-unit mission time.
        mission.parkSpot = new[] { ParkSpot("Spot1", mission.transform, new Vector3(0, 0, 20)), ParkSpot("Spot2", mission.transform, new Vector3(15, 0, 30)) };
        Add<FollowPosition>("FollowCar").offset = new Vector3(0, 3, 0);

        var rockSlide = Add<RockSlide>("RockSlide");
        // Each rock gets a Rigidbody, a ConstantForce and a RockStoppedCheck, and the trigger
        // object is created beside them under RockSlide.
        rockSlide.rocks = new[] { "Rock1", "Rock2" }.Select(n => Obj(n, rockSlide.transform, true, typeof(Rigidbody), typeof(ConstantForce), typeof(RockStoppedCheck))).ToArray();
        Obj("RockSlideTrigger", rockSlide.transform, true, typeof(Collider), typeof(RockSlideTrigger));

        var cone = Obj("Cone", null, true, typeof(Rigidbody), typeof(AudioSource), typeof(Collider), typeof(DestructCone)).GetComponent<DestructCone>();
        cone.transform.position = new Vector3(5, 0, 10);
        cone.iconHolder = Obj("ConeIconHolder", cone.transform, true).transform;
        cone.warningIcon = Obj("ConeWarningIcon", cone.iconHolder, true).transform;
        var roadsign = Obj("Roadsign", null, true, typeof(Rigidbody), typeof(AudioSource), typeof(Collider), typeof(DestructRoadsign));
        // The light sits two levels down: Roadsign, then RoadsignPost, then RoadsignLight.
        Obj("RoadsignLight", Obj("RoadsignPost", roadsign.transform, true).transform, true);

        var trailer = Obj("Trailer", null, true, typeof(TrailerCarSpawner), typeof(MultipleTrailerCarChecker));
        var spawner = trailer.GetComponent<TrailerCarSpawner>();
        spawner.spawnSpots = new[] { "TrailerSpot1", "TrailerSpot2" }.Select(n => Obj(n, trailer.transform, true, typeof(Rigidbody))).ToArray();
        // The trailer car template lives under the inactive Prefabs holder and is tagged "Car",
        // like the player cars.
        var trailerCar = Obj("TrailerCar", prefabs, true, typeof(Rigidbody), typeof(FixedJoint), typeof(Collider), typeof(TrailerCar));
        trailerCar.tag = "Car";
        spawner.spawnCars = new[] { trailerCar };
        // There are two checkers in a fixed order, and Load pairs them by position with the
        // trailer cars it finds.
        trailer.GetComponent<MultipleTrailerCarChecker>().carCheckers = new[] { "TrailerChecker1", "TrailerChecker2" }
            .Select(n => Obj(n, trailer.transform, true, typeof(Collider), typeof(TrailerCarChecker)).GetComponent<TrailerCarChecker>()).ToArray();
    }

    static ParkSpot ParkSpot(string name, Transform parent, Vector3 position)
    {
        var spot = Obj(name, parent, true, typeof(Collider), typeof(MeshRenderer), typeof(ParkSpot)).GetComponent<ParkSpot>();
        spot.transform.position = position;
        spot.meshRenderer = new[] { spot.GetComponent<MeshRenderer>() };
        spot.ParkingText = Label(name + "Text", spot.transform, "Park here").gameObject;
        // Each spot gets a front and a back hit box, named after the spot, such as "Spot1Front".
        spot.ParkHitBox = new[] { "Front", "Back" }.Select(n => Obj(name + n, spot.transform, true, typeof(Collider), typeof(ParkHitBox)).GetComponent<ParkHitBox>()).ToArray();
        return spot;
    }

    static void MainMenu()
    {
        var menus = Common(out Transform prefabs);
        Add<VideoAdHandler>("VideoAdHandler");
        var social = Add<SocialManager>("SocialManager");
        foreach (var prefix in new[] { "easy", "hard" })
        {
            // There is one leaderboard per prefix: "easy0" with id "board_easy_1" and "hard0" with
            // id "board_hard_1". SeedSocialService fills only the easy one.
            social.leaderboards.Add(new SocialManager.Leaderboard { name = prefix + "0", id = "board_" + prefix + "_1" });
        }
        var iap = Add<IAPManagers>("IAPManagers");
        // 7 is the index of the FailPurchase menu created below.
        iap.failPurchaseMenu = 7;
        foreach (var id in new[] { "coins_pack", "money_pack", "no_ads", "sports_car" })
        {
            // Only coins_pack is consumable; money_pack, no_ads and sports_car are non-consumable.
            iap.products.Add(new vg_IAPManagers.IAPProduct { productID = id, readableName = id, productType = id == "coins_pack" ? ProductType.Consumable : ProductType.NonConsumable });
        }

        // 0 main, 1 garage, 2 store, 3 leaderboard, 4 message, 5 buy confirm, 6 insufficient funds, 7 failed purchase, 8 fail to connect, 9 levels
        var main = Menu(menus, "MainMenu", true);
        var garage = Menu(menus, "GarageMenu").gameObject.AddComponent<GarageMenu>();
        var store = Menu(menus, "StoreMenu");
        var leaderboard = Menu(menus, "LeaderboardMenu").gameObject.AddComponent<LeaderboardMenu>();
        MessageMenu(menus, "Message", "Message");
        MessageMenu(menus, "BuyConfirm", "Buy car", true);
        MessageMenu(menus, "InsufficientFunds", "Not enough money");
        MessageMenu(menus, "FailPurchase", "Purchase failed");
        MessageMenu(menus, "FailToConnect", "Leaderboard");
        var levels = Menu(menus, "LevelsMenu");

        MenuButton("Garage", main, "Garage", global::MenuButton.ButtonType.OpenMenu, 1);
        MenuButton("Store", main, "Store", global::MenuButton.ButtonType.OpenMenu, 2);
        MenuButton("Levels", main, "Levels", global::MenuButton.ButtonType.OpenMenu, 9);
        // The free-coin button carries its own GetFreeCointButton component and has no menu index.
        Button("FreeCoin", main, "Free coin", typeof(GetFreeCointButton));
        foreach (LevelManager.Difficulty difficulty in Enum.GetValues(typeof(LevelManager.Difficulty)))
        {
            // There is one leaderboard button per difficulty, and each opens menu 3 with its
            // difficulty set.
            var button = Button("Leaderboard" + difficulty, main, "Leaderboard " + difficulty, typeof(LeaderboardButton)).GetComponent<LeaderboardButton>();
            button.leaderBoardMenu = 3;
            button.difficuly = difficulty;
        }

        garage.itemInfo = Add<ItemInfo>("ItemInfo", garage.transform);
        garage.itemInfo.itemName = Label("CarName", garage.itemInfo.transform, "");
        garage.itemInfo.health = Stat("Health", garage.itemInfo.transform);
        garage.itemInfo.engine = Stat("Engine", garage.itemInfo.transform);
        garage.itemInfo.brake = Stat("Brake", garage.itemInfo.transform);
        garage.itemInfo.steering = Stat("Steering", garage.itemInfo.transform);
        garage.price = Label("Price", garage.transform, "");
        garage.cameraTouchPanel = Add<CameraTouchPanel>("TouchPanel", garage.transform);
        garage.nextButton = Button("Next", garage.transform, ">");
        garage.previousButton = Button("Previous", garage.transform, "<");
        garage.buyButton = Button("Buy", garage.transform, "Buy");
        garage.selectButton = Button("Select", garage.transform, "Select");
        garage.selectedButton = Button("Selected", garage.transform, "Selected");
        // "sports_car" is the store product linked to the garage's IAP car.
        garage.iapButton = Button("BuyInStore", garage.transform, "Buy in store", typeof(IAPCarButton)).GetComponent<IAPCarButton>();
        garage.iapButton.productID = "sports_car";
        garage.shopItemsSpawn = Obj("ShopItems", garage.transform, true).transform;
        // The shop stand is kept under Prefabs with its own camera and spawn point as children.
        garage.shopItemPrefab = Obj("ShopItemSpawn", prefabs, true, typeof(ShopItemSpawn)).GetComponent<ShopItemSpawn>();
        garage.shopItemPrefab.shopCamera = Obj("ShopCamera", garage.shopItemPrefab.transform, true, typeof(Camera)).GetComponent<Camera>();
        garage.shopItemPrefab.spawnPoint = Obj("ShopSpawnPoint", garage.shopItemPrefab.transform, true).transform;
        garage.renderTexture = new RenderTexture();
        // 5 and 6 are the BuyConfirm and InsufficientFunds message menus.
        garage.buyConfirm = 5;
        garage.insufficientFunds = 6;
        // Escape closes the garage the same way its Back button does; the store back button gets
        // the same hotkey.
        MenuButton("GarageBack", garage.transform, "Back", global::MenuButton.ButtonType.CloseCurrentMenu).hotkey = KeyCode.Escape;

        var coins = Button("CoinPack", store, "Coin pack", typeof(IAPCoinsProductButton)).GetComponent<IAPCoinsProductButton>();
        coins.productID = "coins_pack";
        // A coin pack is worth 10 coins and a money pack 5000, and both report their purchase
        // through message menu 4.
        coins.coins = 10;
        coins.coinsText = Label("CoinPackAmount", coins.transform, "");
        coins.productPurchaseMessage = 4;
        var money = Button("MoneyPack", store, "Money pack", typeof(IAPMoneyProductButton)).GetComponent<IAPMoneyProductButton>();
        money.productID = "money_pack";
        money.money = 5000;
        money.moneyText = Label("MoneyPackAmount", money.transform, "");
        money.productPurchaseMessage = 4;
        Button("NoAds", store, "No ads", typeof(vg_IAPProductButton)).GetComponent<vg_IAPProductButton>().productID = "no_ads";
        // vg_IAPManagers.instance is looked up when Restore is clicked, not while the scene is
        // built.
        Button("Restore", store, "Restore purchases").onClick.AddListener(() => vg_IAPManagers.instance.RestorePurchases());
        MenuButton("StoreBack", store, "Back", global::MenuButton.ButtonType.CloseCurrentMenu).hotkey = KeyCode.Escape;

        leaderboard.boardNumberText = Label("Board", leaderboard.transform, "");
        leaderboard.playerNickName = Label("PlayerName", leaderboard.transform, "");
        leaderboard.playerPosition = Label("PlayerRank", leaderboard.transform, "");
        leaderboard.playerTime = Label("PlayerTime", leaderboard.transform, "");
        leaderboard.scrollRect = Add<ScrollRect>("Scores", leaderboard.transform);
        leaderboard.scrollRect.content = (RectTransform)Obj("ScoresContent", leaderboard.scrollRect.transform, true, typeof(RectTransform)).transform;
        // There are two row colours; when colours are picked by row count modulo their length, as
        // ScrollMenu does, the rows run white, grey, white and so on.
        leaderboard.rowBackGroundColors = new[] { Color.white, new Color(0.9f, 0.9f, 0.9f, 1) };
        leaderboard.normalColor = Color.white;
        leaderboard.selecedColor = Color.yellow;
        leaderboard.loadingIcon = Add<Image>("Loading", leaderboard.transform);
        // 8 is the FailToConnect message menu.
        leaderboard.failToConnectMenu = 8;
        // The row template lives under Prefabs, and its background is the Image on the row itself.
        var row = leaderboard.leaderboardRow = Obj("Row", prefabs, true, typeof(Image), typeof(LeaderboardRow)).GetComponent<LeaderboardRow>();
        row.background = row.GetComponent<Image>();
        row.positionText = Label("RowRank", row.transform, "");
        row.nickName = Label("RowName", row.transform, "");
        row.time = Label("RowTime", row.transform, "");
        // The log-out button also carries HideOnIOS.
        Button("LogOut", leaderboard.transform, "Log out", typeof(HideOnIOS)).onClick.AddListener(leaderboard.LogOut);
        MenuButton("LeaderboardBack", leaderboard.transform, "Back", global::MenuButton.ButtonType.CloseCurrentMenu);

        for (int i = 1; i <= 2; i++)
        {
            var level = Button("Level" + i, levels, "Level " + i, typeof(LevelButton)).GetComponent<LevelButton>();
            level.text = level.GetComponent<Text>();
            // Each level button gets three star images, named after the level, for example
            // "Level2Star3".
            level.stars = Images(level.transform, "Level" + i + "Star1", "Level" + i + "Star2", "Level" + i + "Star3");
        }
        MenuButton("LevelsBack", levels, "Back", global::MenuButton.ButtonType.CloseCurrentMenu);
    }

    static SliderAnimUI Stat(string name, Transform parent)
    {
        var stat = Obj(name, parent, true, typeof(Slider), typeof(SliderAnimUI)).GetComponent<SliderAnimUI>();
        // The slider is the one on the same object.
        stat.slider = stat.GetComponent<Slider>();
        return stat;
    }

    // The sign-in and leaderboard service's players and the easy board of level 1, as the service would hold them.
    public static void SeedSocialService()
    {
        // Players map a player id to a display name; the local player's id is "player".
        SocialService.players["player"] = "You";
        SocialService.players["p2"] = "Alice";
        SocialService.players["p3"] = "Bob";
        // Only "board_easy_1" gets scores, one for each of the three players. The hard board is
        // left empty.
        SocialService.boards["board_easy_1"] = new Dictionary<string, long> { { "p2", 61230 }, { "player", 75000 }, { "p3", 90500 } };
    }
}
