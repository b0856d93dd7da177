/*
 * Button hooks that open the social component's leaderboard and achievements screens.
 */
using UnityEngine;

public class UI_LeaderBoard : MonoBehaviour 
{

    public social social_leader;

    public void LeaderBoard()
    {
        social_leader.ShowLeaderBoard();
    }

    public void Achievments()
    {
        social_leader.ShowAchievments();
    }
}
