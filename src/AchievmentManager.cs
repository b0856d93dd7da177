/*
 * Unlocks one-time achievements for score, death count, total score and collected coins. Awake
 * loads a 0/1 flag for each from PlayerPrefs. Each unlock writes 1 to that key, sets the field and
 * sends an ID through social_, so a set flag keeps the achievement from being sent again in later
 * sessions.
 */
using UnityEngine;

public class AchievmentManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recent instance to wake is the one reachable here.
    /// </summary>
    public static AchievmentManager instance_;




    public social social_;

    public int score500;
    public string prefScore500 = "score500";

    public int score750;
    public string prefScore750 = "score750";

    public int totalScore100000;
    public string prefTotal100000 = "total100000";

    int collectedCoin;
    public int coin1000;
    public string prefColCoin = "colcoin1000";

    /// <summary>
    /// Public counter read by Update; the unlock fires once it reaches 50.
    /// </summary>
    public int dieCount;
    public int die50;
    public string prefDieCount50 = "diecount50";

    void Awake()
    {
        instance_ = this;

        // GetInt returns 0 for a missing key, so a fresh install starts with every achievement
        // locked.
        score500 = PlayerPrefs.GetInt(prefScore500);
        score750 = PlayerPrefs.GetInt(prefScore750);
        totalScore100000 = PlayerPrefs.GetInt(prefTotal100000);
        coin1000 = PlayerPrefs.GetInt(prefColCoin);
        die50 = PlayerPrefs.GetInt(prefDieCount50);

    }
    // Update is called once per frame
    void Update()
    {

        // The 750 check sits in an else branch, so in a frame where 500 unlocks, 750 waits a
        // frame. For example, a score going from 400 to 800 sends the 500 ID first and the 750 ID
        // on the next frame.
        if (ScoreManager.instance_.currentScore >= 500 && score500 == 0)
        {
            PlayerPrefs.SetInt(prefScore500, 1);
            score500 = 1;
            social_.SendAchievements("reachhighscore500");


        }
        else if (ScoreManager.instance_.currentScore >= 750 && score750 == 0)
        {
            PlayerPrefs.SetInt(prefScore750, 1);
            score750 = 1;
            social_.SendAchievements("reach750score");
        }

        if (dieCount >= 50 && die50 == 0)
        {
            PlayerPrefs.SetInt(prefDieCount50, 1);
            die50 = 1;
            social_.SendAchievements("die50times_thisisneonjump");
        }



    }

    /// <summary>
    /// Unlocks only when the caller passes exactly "100000" and the flag is still 0; anything else
    /// does nothing.
    /// </summary>
    public void SetTotalScoreAchv(string achType)
    {
        if (achType == "100000" && totalScore100000 == 0)
        {
            PlayerPrefs.SetInt(prefTotal100000, 1);
            totalScore100000 = 1;
            social_.SendAchievements("total_score_is_100000");
        }
    }

    /// <summary>
    /// Same pattern as SetTotalScoreAchv, keyed on the string "1000".
    /// </summary>
    public void SetTotalCoinAchv(string achType)
    {
        if (achType == "1000" && coin1000 == 0)
        {
            PlayerPrefs.SetInt(prefColCoin, 1);
            coin1000 = 1;
            social_.SendAchievements("collect1000coins");
        }
    }

}
