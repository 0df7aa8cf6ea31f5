/*
 * Shows one level's leaderboard through Unity's Social API. LoadScores(int) first makes sure the
 * local user is signed in, and if not it authenticates and retries through OnAuthencity. It then
 * resets the player summary, creates a leaderboard whose id comes from SocialManager for a
 * difficulty prefix plus the board number, and loads its scores. The bool callback fetches the
 * profiles of the listed users, and ShowScores fills the player summary and one reused row per
 * score, highlighting the player. Failures open the failToConnect menu with a message.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using WelbeVel;
using WelbeVel.Menus;

public class LeaderboardMenu : ScrollMenu, IMenuActive , IMenuInActive
{
    [Header ("UI")]
    public Text boardNumberText;
    public Text playerNickName;
    public Text playerPosition;
    public Text playerTime;
    public RawImage profileImage;
    public ScrollRect scrollRect;
    public Color[] rowBackGroundColors;
    public Color normalColor;
    public Color selecedColor;
    public Image loadingIcon;


    [Header ("Menu")]
    [MenuName]
    public int failToConnectMenu;


    [Header("Prefab")]
    public LeaderboardRow leaderboardRow;


    List<LeaderboardRow> rows = new List<LeaderboardRow>();

    ILeaderboard highScore;

    [Space()]
    public int maxResults = 20;
    /// <summary>
    /// Remembered so that a successful sign-in reloads the board that was asked for.
    /// </summary>
    private int currentBoard = -1;


    bool isloading = false;

    public LevelManager.Difficulty difficulty;

    void OnAuthencity(bool _success)
    {
        if (_success)
        {
            LoadScores(currentBoard);
        }
        else
        {
            ShowMessage("Fail to login");
        }
        isloading = false;
    }

    void ShowMessage(string message)
    {
        var menu = MenuManager.instance.OpenMenu(failToConnectMenu, false, true);
        MessageMenu messageMenu = menu.menu.GetComponent<MessageMenu>();
        messageMenu.message = message;
    }

    public void LogOut()
    {
        isloading = false;
        GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
    }

    public void LoadScores(int boardNumber)
    {
        currentBoard = boardNumber;
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate(OnAuthencity);
            isloading = true;
            return;
        }


        if (loadingIcon != null){
            loadingIcon.gameObject.SetActive(true);
        }

        // Board numbers are zero-based in code and shown starting at 1.
        boardNumberText.text = (boardNumber + 1).ToString();

        playerNickName.text = "-";
        playerPosition.text = "-";
        playerTime.text = "--:--:--";


      
        highScore = Social.CreateLeaderboard();

		// Only hard uses the hard prefix; easy and any other difficulty use the easy prefix. For
		// example, easy board 2 requests the id for the easy prefix followed by 2.
		switch (difficulty) { 
			case LevelManager.Difficulty.easy:
			highScore.id = SocialManager.instance.GetLeaderBoardID (GameData.instance.highScorePrefixEasy + boardNumber.ToString ());
			break;
            case LevelManager.Difficulty.hard:
			highScore.id = SocialManager.instance.GetLeaderBoardID (GameData.instance.highScorePrefixHard + boardNumber.ToString ());
			break;
            default:
                highScore.id = SocialManager.instance.GetLeaderBoardID(GameData.instance.highScorePrefixEasy + boardNumber.ToString());
				break;
		}
        highScore.LoadScores(LoadScores);
    }

    /// <summary>
    /// Score entries carry only user ids, so names are fetched with Social.LoadUsers, and the rows
    /// are drawn only in that callback.
    /// </summary>
    void LoadScores(bool done)
    {
        if (done)
        {
            List<string> userIDs = new List<string>();
            foreach (var item in highScore.scores)
            {
                userIDs.Add(item.userID);
            }

            Social.LoadUsers(userIDs.ToArray(), (IUserProfile[] users) =>
            {
                ShowScores(highScore, users);
            });

        }
        else
        {
            ShowMessage("Error retrieving leaderboard");
        }
    }


    /// <summary>
    /// Linear search that returns null when the id is not among the loaded profiles; callers then
    /// show - or Player.
    /// </summary>
    IUserProfile FindUser(IUserProfile[] users, string id)
    {
        return System.Array.Find(users, delegate (IUserProfile u) { return u.id == id; });
    }


    void ShowScores(ILeaderboard highScore, IUserProfile[] users)
    {
        if (loadingIcon != null)
        {
            loadingIcon.gameObject.SetActive(false);
        }


        var user = highScore.localUserScore != null ? FindUser(users, highScore.localUserScore.userID) : null;
        playerNickName.text = user != null ? user.userName : "-";

        if (highScore.localUserScore != null)
        {
            // A rank of 0 is treated as having no ranked score, so the placeholders stay.
            if (highScore.localUserScore.rank == 0)
            {
                playerPosition.text = "-";
                playerTime.text = "--:--:--";
            }
            else
            {
                playerPosition.text = highScore.localUserScore.rank.ToString();
                playerTime.text = UtilityFunctions.FormatedToTime(highScore.localUserScore.value);
            }


        }
        else
        {
            playerPosition.text = "-";
            playerTime.text = "--:--:--";

        }


        // Row i is fetched or created through the ScrollMenu helper and switched on. MenuActive
        // hides every row on opening, so after a fresh open only rows filled here are visible.
        for (int i = 0; i < highScore.scores.Length; i++)
        {
            LeaderboardRow row = CreateRowsIfNotExist(leaderboardRow, rows, i, scrollRect, rowBackGroundColors);
            row.gameObject.SetActive(true);
            //player is the same
            if (highScore.localUserScore != null && highScore.scores[i].userID == highScore.localUserScore.userID)
            {
                row.SetColor(selecedColor);
            } else {
                row.SetColor(normalColor);
            }
            var _user = FindUser(users, highScore.scores[i].userID);
            row.positionText.text = highScore.scores[i].rank.ToString();
            row.nickName.text = _user != null ? _user.userName : "Player";
            row.time.text = UtilityFunctions.FormatedToTime(highScore.scores[i].value);
        }
    }


    public void MenuInActive()
    {
        isloading = false;
    }
    public void MenuActive()
    {
        SetRowsActive(ref rows, false);
    }



}
