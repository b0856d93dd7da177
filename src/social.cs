/*
 * Connects the game to the platform's social services through Unity's Social API. Start
 * authenticates the local user; on success, the number of loaded achievements is logged and
 * "Achievement01" is reported as complete. Scores go to one of two leaderboard ids, and their
 * results are only logged. SendAchievements marks any given achievement id as fully complete.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class social : MonoBehaviour 
{
    private static System.Action<bool> bl;

    // Use this for initialization
    void Start() 
    {
        // Authentication is asynchronous; achievement loading waits for its callback in
        // ProcessAuthentication.
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }

    public void ShowAchievments()
    {
        Social.ShowAchievementsUI();
    }

    public void SendScore(long highscore)
    {
        // The result reaches HighScoreCheck, which only logs success or failure.
        Social.ReportScore(highscore, "neon_highScore", HighScoreCheck);
    }

    public void SendToTotalScore(long _total)
    {
        Social.ReportScore(_total, "neon_totalScore", TotalScoreCheck);
    }

    public void SendScoreButton()
    {
        // Reports a fixed score of 100 to the high-score leaderboard.
        Social.ReportScore(100, "neon_highScore", HighScoreCheck);
    }


    void HighScoreCheck(bool result)
    {
        if (result)
        {
            Debug.Log("score submission successful");
        }
        else
        {
            Debug.Log("score submission failed");
        }
    }

    void TotalScoreCheck(bool result)
    {
        if (result)
        {
            Debug.Log("score submission successful");
        }
        else
        {
            Debug.Log("score submission failed");
        }
    }




    private void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated, checking achievements");

            // Request loaded achievements, and register a callback for processing them
            Social.LoadAchievements(ProcessLoadedAchievements);
        }
        else
            Debug.Log("Failed to authenticate");
    }

    private void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        // An empty array is only logged; the progress report below runs whatever the count.
        if (achievements.Length == 0)
            Debug.Log("Error: no achievements found");
        else
            Debug.Log("Got " + achievements.Length + " achievements");

        // You can also call into the functions like this
        Social.ReportProgress("Achievement01", 100.0, result =>
        {
            if (result)
                Debug.Log("Successfully reported achievement progress");
            else
                Debug.Log("Failed to report achievement");
        });
    }


    public void SendAchievements(string achID)
    {

        IAchievement achievement = Social.CreateAchievement();
        achievement.id = achID;
        
        // A value of 100 marks the achievement fully complete; ReportProgress then sends it and
        // logs the outcome with its id.
        achievement.percentCompleted = 100;
        achievement.ReportProgress((bool result) =>
        {
            if (result)
            {
                Debug.Log("Successfully reported progress: " + achID);
            }
            else
            {
                Debug.Log("Failed to report progress: " + achID);
            }
        });
    }

}
