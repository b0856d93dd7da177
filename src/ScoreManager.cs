/*
 * Tracks the run score by polling GameManager.Game_Score and showing it on a text board, and keeps
 * the high score and the cumulative total in PlayerPrefs while reporting both to the social
 * component. Start loads the saved values, sends the stored high score and begins polling.
 * SetHighScore and SetTotalScore are called from outside and use currentScore as last polled, so a
 * change in the final 0.2 seconds may not be counted yet.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance_;

    public string boardText;

    public int currentScore;
    public int highScore;
    public int totalScore;

    public Text scoreBoard;
    public Text menuScore;
    public Text captureScoreText;

    public int highscoreeditor;

    public bool madeHighScore;

    public social socialScore;

    public long hs_social;
    public long total_score;
    public int ssScore;

    void Start()
    {
        instance_ = this;
        boardText = string.Empty;
        currentScore = 0;
        highScore = PlayerPrefs.GetInt("Score");
        totalScore = PlayerPrefs.GetInt("TotalScore");

        hs_social = highScore;
        socialScore.SendScore(hs_social);


        ssScore = PlayerPrefs.GetInt("ssscore");


        scoreBoard.text = "0";

        // Polls five times a second starting at once rather than every frame; the method is found
        // by its name, so renaming UpdateUIScore stops the polling.
        InvokeRepeating("UpdateUIScore", 0.0f, 0.2f);

    }

    void UpdateUIScore()
    {
        // Rebuilds the text only when the truncated score changes; for example, a Game_Score of
        // 12.9 shows as 12.
        if (currentScore != (int)GameManager.Game_Score)
        {
            currentScore = (int)GameManager.Game_Score;
            scoreBoard.text = boardText + currentScore.ToString();
        }
    }

    public void SetTotalScore()
    {
        // Adds the current run on every call, so calling this twice for one run counts that run
        // twice.
        totalScore = totalScore + currentScore;
        PlayerPrefs.SetInt("TotalScore", totalScore);

        total_score = totalScore;
        socialScore.SendToTotalScore(total_score);
        Debug.Log("total score : " + total_score);

        // Evaluated on every call, so once the total reaches 100000 the achievement call repeats
        // each later time.
        if (total_score >= 100000)
        {
            AchievmentManager.instance_.SetTotalScoreAchv("100000");
        }

    }
    public void SetHighScore()
    { 
        // Only a strictly higher score is saved and reported; a tie leaves madeHighScore
        // unchanged.
        if (currentScore > highScore)
        {
            PlayerPrefs.SetInt("Score", currentScore);
            highScore = PlayerPrefs.GetInt("Score");
            hs_social = highScore;
            socialScore.SendScore(hs_social);
            madeHighScore = true;
        }
    }

    public void SetCaptureText()
    {
        captureScoreText.text = currentScore.ToString();
    }

    public void UpdateHsText()
    {
        menuScore.text = highScore.ToString();
    }
    public int GetHighScore()
    {
        return highScore;
    }
    public int GetCurrentScore()
    {
        return currentScore;
    }
}
