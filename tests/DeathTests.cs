/*
 * Drives whole runs through the shared GameTest harness: Launch starts the game, Run takes command
 * strings (a click on Component.Method, a key, a number of frames) and RunUntil waits for a game
 * state. PlayerPrefs values set before Launch give each test its starting coins, best score or
 * totals. Assertions then read the end menu's fields, PlayerPrefs, the text in log and the state
 * recorded by the Social, Advertisement and GoogleMobileAd classes, whose settings such as
 * Advertisement.Result and Ready choose the path an ad takes.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// Dying and continuing, the high score, achievements and leaderboards, ads.
public class DeathTests : GameTest
{
    static MenuButtonManager Menu { get { return MenuButtonManager.instance_; } }
    static GameManager Manager { get { return Find<GameManager>(); } }

    /// <summary>
    /// Fails the test at once if RunUntil reports the continue prompt was never reached, then steps
    /// one more frame before the caller reads the end menu.
    /// </summary>
    void Die()
    {
        Assert.True(RunUntil(GameManager.GameStateManager.WAITFORCONTINUE));
        Run("frames 1");
    }

    /// <summary>
    /// Escapes the text so its dots match literally and counts hits in the whole log so far, which
    /// lets a test prove a report was written exactly once.
    /// </summary>
    int Count(string text) { return Regex.Matches(log.ToString(), Regex.Escape(text)).Count; }

    [Fact]
    public void ASpikeKillsTheRunnerTheEndMenuOffersAContinueForCoinsAndPlayResumes()
    {
        PlayerPrefs.SetInt("coin", 100);
        Launch();
        Run("click UI_StartGame.StartGame");
        Assert.True(RunUntil(GameManager.GameStateManager.DEATHACTION));
        Assert.Contains("Die at | Start", log.ToString());
        Die();
        // Read after death, so coins picked up during the run are included; the continue below
        // must take exactly 25 from this figure.
        int coins = PlayerPrefs.GetInt("coin");
        Assert.Equal(ScoreManager.instance_.currentScore.ToString(), Menu.endCurrentScore.text);
        Assert.Equal(PlayerPrefs.GetInt("Score").ToString(), Menu.endHighScore.text);
        Assert.Equal(coins.ToString(), Menu.endCoinText.text);
        Assert.True(Menu.continueCoin.coinButton.enabled);
        // Single fails unless the level builder holds exactly one child, and that child must sit
        // 15 units ahead of the runner.
        Transform rebuilt = LevelBuilder.instance_.transform.Cast<Transform>().Single();
        Assert.Equal(Players.blueTransform.position.x + 15f, rebuilt.position.x, 2);
        Run("click ContinueButton.Continue", "frames 2");
        Assert.Equal(GameManager.GameStateManager.PLAYING, GameManager.GameState);
        Assert.Equal(coins - 25, PlayerPrefs.GetInt("coin"));
        Assert.Equal(50, Manager.requiredCoinForContinue);
        float x = Players.blueTransform.position.x;
        Run("frames 30");
        Assert.True(Players.blueTransform.position.x > x + 2f);
    }

    [Fact]
    public void TheContinuePriceDoublesWithEachUseAndIsBackTo25AtTheMenu()
    {
        PlayerPrefs.SetInt("coin", 500);
        Launch();
        Run("click UI_StartGame.StartGame");
        // One death per price: the continues cost 25, then 50, then 100, each one doubling the
        // next price.
        foreach (int price in new[] { 25, 50, 100 })
        {
            Die();
            Assert.Equal(price.ToString(), CoinManager.istance.continueAmount.text);
            Run("click ContinueButton.Continue", "frames 2");
            SpikeAhead(3f, 1f);
        }
        // Coins collected on the way also land in coin, so CollectedCoins is subtracted to leave
        // only the spending: 500 - (25 + 50 + 100) = 325.
        Assert.Equal(500 - 175, PlayerPrefs.GetInt("coin") - PlayerPrefs.GetInt("CollectedCoins"));
        Die();
        Run("click UI_ReturnMenu.ReturnMainMenu", "frames 1");
        Assert.Equal(25, Manager.requiredCoinForContinue);
    }

    [Fact]
    public void WithoutEnoughCoinsTheContinueIsGreyedAndTheVideoContinuesOncePerMenuVisit()
    {
        Launch();
        Run("click UI_StartGame.StartGame");
        Die();
        // No coins were stored before Launch, so the paid continue is disabled and a click on it
        // is only logged.
        Assert.False(Menu.continueCoin.coinButton.enabled);
        Run("click ContinueButton.Continue");
        Assert.Contains("button ContinueButton.Continue is not interactable", log.ToString());
        Assert.Equal(GameManager.GameStateManager.WAITFORCONTINUE, GameManager.GameState);
        Run("click VideoAdID.ContinueWithVideo", "frames 2");
        Assert.Equal(GameManager.GameStateManager.PLAYING, GameManager.GameState);
        Assert.Equal(1, Advertisement.ShowCount);
        SpikeAhead(3f, 1f);
        Die();
        Assert.False(Menu.videoButtonID.videoButton.enabled);
        Run("click UI_ReturnMenu.ReturnMainMenu", "frames 2", "click UI_StartGame.StartGame");
        Die();
        Assert.True(Menu.videoButtonID.videoButton.enabled);
        // A skipped ad does not continue: the run ends at the main menu, and the following run's
        // death offers the video again.
        Advertisement.Result = ShowResult.Skipped;
        Run("click VideoAdID.ContinueWithVideo", "frames 2");
        Assert.Equal(GameManager.GameStateManager.MAINMENU, GameManager.GameState);
        Run("click UI_StartGame.StartGame");
        Die();
        Assert.Equal(GameManager.GameStateManager.WAITFORCONTINUE, GameManager.GameState);
        Assert.True(Menu.videoButtonID.videoButton.enabled);
    }

    [Fact]
    public void ReturningToTheMenuPlaysTheEndMenuAndShowsTheBannerAfterAWhile()
    {
        Launch();
        Run("click UI_StartGame.StartGame");
        Die();
        Run("click UI_ReturnMenu.ReturnMainMenu");
        Assert.Equal(GameManager.GameStateManager.MAINMENU, GameManager.GameState);
        // Returning fires the end menu's hs_start trigger and sets the continue menu's exit flag;
        // the banner stays hidden until 45 more frames have passed.
        Assert.Contains("hs_start", Menu.endMenuAnim.triggers);
        Assert.True(Menu.continueMenuAnim.GetBool("exit"));
        Assert.False(GoogleMobileAd.Banners[0].IsVisible);
        Run("frames 45");
        Assert.True(GoogleMobileAd.Banners[0].IsVisible);
    }

    [Fact]
    public void BeatingTheBestSavesItAndTheNextRunMarksFlashesAndScattersAtIt()
    {
        PlayerPrefs.SetInt("Score", 20);
        Launch();
        Run("click UI_StartGame.StartGame");
        Die();
        int best = ScoreManager.instance_.currentScore;
        Assert.True(best > 20);
        Assert.Equal(best, PlayerPrefs.GetInt("Score"));
        Assert.Equal(best, PlayerPrefs.GetInt("ssscore"));
        Assert.Equal(best.ToString(), ScoreManager.instance_.captureScoreText.text);
        Assert.True(ScoreManager.instance_.madeHighScore);
        Assert.Equal(best, Social.Scores["neon_highScore"]);

        Run("click UI_ReturnMenu.ReturnMainMenu", "frames 2");
        HighScoreFxManager hs = HighScoreFxManager.instance;
        Assert.Equal(new Vector3(best, 0f, 0f), hs.transform.position);
        ClearBlueSide();
        Run("click UI_StartGame.StartGame");
        Spike(best + 6f, -1f);
        RunTo(best - 18f);
        Run("frames 5");
        // Eighteen units before the best plus five frames, the particles play and the best sprite
        // shows; 180 frames later the sprite is hidden again.
        Assert.True(hs.isParticlesPlaying && hs.bestSprite.enabled);
        Run("frames 180");
        Assert.False(hs.bestSprite.enabled);
        RunTo(best);
        Assert.True(hs.hsColFired);
        RunTo(best + 20f);
        Assert.True(hs.actionCompleted);
        // First throws if the destroyer has no children, so this also proves at least one object
        // was scattered.
        Transform scattered = hs._Destroyer.transform.Cast<Transform>().First();
        Assert.True(scattered.GetComponent<Rigidbody2D>().velocity.magnitude > 0f);
    }

    [Fact]
    public void ASawMetByTheHighScoreColliderIsScatteredWithItsOwnMovementHandedOver()
    {
        PlayerPrefs.SetInt("Score", 20);
        Launch();
        Run("click UI_StartGame.StartGame");
        // The saw at x 28 lies past the stored best of 20; once met, it no longer moves on its
        // own: dynamicSaw is off, it hangs under the destroyer, its spin is zero and its collider
        // is off.
        GameObject saw = Object.Instantiate(Template.zigZagSawPrefab, new Vector3(28f, 0f), Quaternion.identity);
        StaticEnemy sawScript = saw.transform.GetChild(0).GetComponent<StaticEnemy>();
        RunTo(22f);
        Run("frames 10");
        Assert.False(sawScript.dynamicSaw);
        Assert.Equal(HighScoreFxManager.instance._Destroyer.transform, saw.transform.parent);
        Assert.Equal(0f, saw.GetComponent<Rigidbody2D>().angularVelocity);
        Assert.False(sawScript.GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void AchievementsAreReportedOnceAndScoresReachTheirBoardsAfterSignIn()
    {
        // A total of 99990 lets this run's score push the total past 100000, so
        // total_score_is_100000 is reported along with the 500 achievement.
        PlayerPrefs.SetInt("TotalScore", 99990);
        Launch();
        Assert.True(Social.localUser.authenticated);
        ClearBlueSide();
        Run("click UI_StartGame.StartGame");
        RunTo(510f);
        Run("frames 30");
        Assert.Equal(100.0, Social.Achievements["reachhighscore500"]);
        Assert.Equal(1, PlayerPrefs.GetInt("score500"));
        SpikeAhead(3f, 1f);
        Die();
        Run("click UI_ReturnMenu.ReturnMainMenu", "frames 2", "click UI_LeaderBoard.LeaderBoard", "click UI_LeaderBoard.Achievments");
        Assert.Equal(ScoreManager.instance_.highScore, Social.Scores["neon_highScore"]);
        Assert.Equal(PlayerPrefs.GetInt("TotalScore"), Social.Scores["neon_totalScore"]);
        Assert.Equal(1, Count("Successfully reported progress: reachhighscore500"));
        Assert.Equal(1, Count("Successfully reported progress: total_score_is_100000"));
        Assert.Contains("ShowLeaderboardUI", log.ToString());
        // Only the log after the achievements screen opened is searched; IndexOf gives -1 if it
        // never opened, and Substring then throws, failing the test.
        Assert.Contains("reachhighscore500", log.ToString().Substring(log.ToString().IndexOf("ShowAchievementsUI")));
    }

    [Fact]
    public void TheCoinAndDeathAchievementsFireOnTheirCountOnlyOnce()
    {
        PlayerPrefs.SetInt("CollectedCoins", 998);
        Launch();
        // dieCount starts at 48, so the three deaths reach 49, 50 and 51, and the 50-death
        // achievement must be reported only once; 998 coins likewise cross 1000 on the first run.
        AchievmentManager.instance_.dieCount = 48;
        Run("click UI_StartGame.StartGame");
        Die();
        Run("click UI_ReturnMenu.ReturnMainMenu", "frames 2", "click UI_StartGame.StartGame");
        Die();
        Run("click UI_ReturnMenu.ReturnMainMenu", "frames 2", "click UI_StartGame.StartGame");
        Die();
        Assert.Equal(51, AchievmentManager.instance_.dieCount);
        Assert.Equal(1, Count("Successfully reported progress: die50times_thisisneonjump"));
        Assert.True(PlayerPrefs.GetInt("CollectedCoins") > 1000);
        Assert.Equal(1, Count("Successfully reported progress: collect1000coins"));
    }

    [Fact]
    public void AnInterstitialShowsEverySecondDeathAndAFinishedVideoPays25()
    {
        Launch();
        Run("click UI_StartGame.StartGame");
        for (int death = 1; death <= 3; death++)
        {
            Die();
            // Integer division gives 0, 1, 1 for deaths 1, 2, 3, so only the second death shows an
            // interstitial.
            Assert.Equal(death / 2, GoogleMobileAd.InterstitialsShown);
            Run("click UI_ReturnMenu.ReturnMainMenu", "frames 2", "click UI_StartGame.StartGame");
        }
        int coins = PlayerPrefs.GetInt("coin");
        Run("click UnityAdsCoinButton.buttonDown");
        Assert.Equal(coins + 25, PlayerPrefs.GetInt("coin"));
        Assert.Equal((coins + 25).ToString(), Menu.endCoinText.text);
        Advertisement.Result = ShowResult.Skipped;
        Run("click UnityAdsCoinButton.buttonDown");
        Assert.Equal(coins + 25, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void TheVideoButtonIsGreyedWhenNoAdIsReady()
    {
        Launch();
        // After 130 frames with no ad ready, the button is disabled, tinted grey at half alpha,
        // and a click on the coin button is only logged.
        Advertisement.Ready = false;
        Run("frames 130");
        AdVideoButton button = Find<AdVideoButton>();
        Assert.False(button.videoButton.enabled);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), button.cam.color);
        Run("click UnityAdsCoinButton.buttonDown");
        Assert.Contains("button UnityAdsCoinButton.buttonDown is not interactable", log.ToString());
    }
}
