/*
 * One leaderboard row. SetColor tints its rank, name and time texts together, which is how the
 * player's row is highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardRow : RowMenuItem
{
    public Text positionText;
    public Text nickName;
    public RawImage profileImage;
    public Text time;
	
    public void SetColor(Color color)
    {
        positionText.color = color;
        nickName.color = color;
        time.color = color;
    }
}
