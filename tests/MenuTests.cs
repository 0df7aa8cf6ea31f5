/*
 * Tests the menu system, leaderboard screens, level buttons, achievements and platform-based
 * hiding. Load sets the runtime platform, seeds the social service's players and boards, and then
 * loads the scene, so the scores each test sees are known. MenuProbe is added to a menu object to
 * count how often MenuManager calls its active and inactive hooks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Menus;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Counts MenuActive and MenuInActive calls on whatever object it is added to.
    /// </summary>
    class MenuProbe : MonoBehaviour, IMenuActive, IMenuInActive
    {
        public int active, inActive;

        public void MenuActive() { active++; }

        public void MenuInActive() { inActive++; }
    }

    static MenuManager Menus { get { return MenuManager.instance; } }

    /// <summary>
    /// The platform is set before the scene loads. LinuxPlayer is the default, and the iPhone test
    /// reloads with IPhonePlayer.
    /// </summary>
    void Load(string scene = "MainMenu", RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Host.SetPlatform(platform);
        Scenes.SeedSocialService();
        Scenes.Load(scene);
    }

    /// <summary>
    /// Opening Levels hides MainMenu and calls MenuActive once. Escape leaves LevelsMenu open,
    /// whereas in the garage it returns to MainMenu. LevelsBack closes the levels menu with one
    /// MenuInActive.
    /// </summary>
    [Fact]
    public void MenuButtonsOpenCloseAndGoBack()
    {
        Load();
        var probe = Find("LevelsMenu").AddComponent<MenuProbe>();
        Click("Levels");
        Assert.True(Active("LevelsMenu"));
        Assert.False(Active("MainMenu"));
        Assert.Equal(1, probe.active);
        Host.PressKey(KeyCode.Escape);
        Host.Frame(0);
        Assert.True(Active("LevelsMenu"));
        Click("LevelsBack");
        Assert.False(Active("LevelsMenu"));
        Assert.True(Active("MainMenu"));
        Assert.Equal(1, probe.inActive);

        Click("Garage");
        Host.PressKey(KeyCode.Escape);
        Host.Frame(0);
        Assert.False(Active("GarageMenu"));
        Assert.True(Active("MainMenu"));

        // OpenMenu(9, false, false) opens menu 9, the levels menu as CloseMenu(9) shows, while
        // leaving MainMenu shown. CloseCurrentMenu then closes MainMenu, not the levels menu.
        Menus.OpenMenu(9, false, false);
        Assert.True(Active("MainMenu"));
        Menus.CloseCurrentMenu();
        Assert.False(Active("MainMenu"));
        Assert.True(Active("LevelsMenu"));
        Menus.CloseMenu(9);
        Assert.False(Active("LevelsMenu"));
        Menus.OpenMenu(2);
        Menus.OpenMenu(9);
        // Three MenuInActive calls in all: LevelsBack, CloseMenu(9) and CloseAllMenus.
        Menus.CloseAllMenus();
        Assert.False(Active("StoreMenu") || Active("LevelsMenu"));
        Assert.Equal(3, probe.inActive);
    }

    /// <summary>
    /// The MessageBox confirm action runs once: reopening menu 4 and clicking OK again does not
    /// repeat it. A listener added to BuyConfirm's onCancelClick runs on its cancel button, while
    /// conform stays at 1.
    /// </summary>
    [Fact]
    public void MessageMenusRunTheirActionsOnce()
    {
        Load();
        int conform = 0, cancel = 0;
        Menus.MessageBox("Saved", MessageType.Default, () => conform++, null);
        Assert.True(Active("Message"));
        Assert.Equal("Saved", Text("MessageText"));
        Click("MessageOK");
        Assert.False(Active("Message"));
        Menus.OpenMenu(4);
        Click("MessageOK");
        Assert.Equal(1, conform);

        var buyConfirm = Find("BuyConfirm").GetComponent<MessageMenu>();
        buyConfirm.onCancelClick.AddListener(() => cancel++);
        Menus.OpenMenu(5);
        Click("BuyConfirmCancel");
        Assert.Equal(1, cancel);
        Assert.Equal(0, conform - 1);
    }

    /// <summary>
    /// Opening the easy board signs in and loads board 1. Rows rank by ascending time, so Alice's
    /// 01:01:23 comes before the player's 01:15:00, which is rank 2. The player's row is yellow and
    /// the others white. Neighbouring rows differ in background because ScrollMenu takes the
    /// colours in turn by row index.
    /// </summary>
    [Fact]
    public void LeaderboardShowsTheBoardAfterSigningIn()
    {
        Load();
        Click("Leaderboardeasy");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("1", Text("Board"));
        Assert.Equal("You", Text("PlayerName"));
        Assert.Equal("2", Text("PlayerRank"));
        Assert.Equal("01:15:00", Text("PlayerTime"));
        var rows = Host.FindAll<LeaderboardRow>().ToList();
        Assert.Equal(new[] { "Alice", "You", "Bob" }, rows.Select(r => r.nickName.text));
        Assert.Equal("01:01:23", rows[0].time.text);
        Assert.Equal(Color.yellow, rows[1].nickName.color);
        Assert.Equal(Color.white, rows[0].nickName.color);
        Assert.NotEqual(rows[0].background.color, rows[1].background.color);

        // Rows are reused from the easy board, so only active ones count: the hard board, holding
        // only p3, shows Bob alone.
        SocialService.boards["board_hard_1"] = new Dictionary<string, long> { { "p3", 90500 } };
        Click("LeaderboardBack");
        Click("Leaderboardhard");
        Assert.Equal(new[] { "Bob" }, Host.FindAll<LeaderboardRow>().Where(r => r.gameObject.activeSelf).Select(r => r.nickName.text));

        // LogOut signs the player out, and reopening the board signs in again. With the player
        // removed from the board there is no local score, shown as - and --:--:--.
        Click("LogOut");
        Assert.False(Social.localUser.authenticated);
        SocialService.boards["board_easy_1"].Remove("player");
        Click("LeaderboardBack");
        Click("Leaderboardeasy");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal("-", Text("PlayerRank"));
        Assert.Equal("--:--:--", Text("PlayerTime"));
    }

    /// <summary>
    /// A refused sign-in shows Fail to login. Sign-in then works, but the hard board has no entry,
    /// so loading it fails with Error retrieving leaderboard. The easy board afterwards opens
    /// without the failure box.
    /// </summary>
    [Fact]
    public void LeaderboardSaysWhenSignInOrTheBoardFails()
    {
        Load();
        SocialService.refuseSignIn = true;
        Click("Leaderboardeasy");
        Assert.Equal("Fail to login", Text("FailToConnectText"));

        SocialService.refuseSignIn = false;
        Click("FailToConnectOK");
        Click("LeaderboardBack");
        Click("Leaderboardhard");
        Assert.Equal("Error retrieving leaderboard", Text("FailToConnectText"));
        Click("FailToConnectOK");
        Click("LeaderboardBack");
        Click("Leaderboardeasy");
        Assert.False(Active("FailToConnect"));
    }

    /// <summary>
    /// SetStarsActive(2) shows only the first two stars. Locking makes the button non-interactable,
    /// drops the text's alpha to 0.5 and hides the stars. Unlocking restores alpha 1.
    /// </summary>
    [Fact]
    public void LevelButtonsShowStarsAndLock()
    {
        Load();
        Click("Levels");
        var level = Find("Level1").GetComponent<LevelButton>();
        level.SetStarsActive(2);
        Assert.True(Active("Level1Star2"));
        Assert.False(Active("Level1Star3"));
        level.SetButtonActive(false);
        Assert.False(level.button.interactable);
        Assert.Equal(0.5f, level.text.color.a);
        Assert.False(Active("Level1Star1"));
        level.SetButtonActive(true);
        Assert.True(level.button.interactable);
        Assert.Equal(1, level.text.color.a);
    }

    /// <summary>
    /// Each cone hit adds 10 to TakeDamage. The second hit comes after a scene reload and still
    /// brings it to 20, so progress outlives the scene. Setting the gear slider to 2 reports 10 on
    /// SwitchGear, and a direct ProgressAchievement of 15 then reports 100.
    /// </summary>
    [Fact]
    public void AchievementsKeepTheirProgressAcrossScenes()
    {
        Load("ParkingGame");
        Find("GearSlider").GetComponent<Slider>().value = 2;
        Host.Hit(Collider("Car(Clone)"), Collider("Cone"));
        Load("ParkingGame");
        Host.Hit(Collider("Car(Clone)"), Collider("Cone"));
        Assert.Equal(20.0, SocialService.achievements["achievement_TakeDamage"]);
        Assert.Equal(10.0, SocialService.achievements["achievement_SwitchGear"]);
        AchievementsManager.instance.ProgressAchievement(AchievementsManager.AchievementsType.TakeDamage, 15);
        Assert.Equal(100.0, SocialService.achievements["achievement_TakeDamage"]);
    }

    /// <summary>
    /// LogOut is shown on Linux but hidden on IPhonePlayer. Switching it on again by hand still
    /// leaves it inactive in the hierarchy.
    /// </summary>
    [Fact]
    public void HideOnIOSHidesItsObjectOnAnIPhoneOnly()
    {
        Load();
        Click("Leaderboardeasy");
        Assert.True(Active("LogOut"));

        Load("MainMenu", RuntimePlatform.IPhonePlayer);
        Click("Leaderboardeasy");
        Assert.False(Active("LogOut"));
        Find("LogOut").SetActive(true);
        Assert.False(Active("LogOut"));
    }
}
