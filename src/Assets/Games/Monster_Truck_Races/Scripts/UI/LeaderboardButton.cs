/*
 * Opens the leaderboard menu by index and sets its difficulty before asking it to load this
 * level's scores, because LoadScores reads difficulty to choose the board id.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using WelbeVel.Menus;

public class LeaderboardButton : MonoBehaviour , IPointerClickHandler
{
    [MenuName]
    public int leaderBoardMenu;
    public int level;

    public LevelManager.Difficulty difficuly;

    public void OnPointerClick(PointerEventData eventData)
    {
        var menu = MenuManager.instance.OpenMenu(leaderBoardMenu, true, true).menu;
        LeaderboardMenu leaderboardMenu = menu.GetComponent<LeaderboardMenu>();
        leaderboardMenu.difficulty = difficuly;
        leaderboardMenu.LoadScores(level);
	}
}
