/*
 * Plays the first-launch tutorial: passing firstLaunch leaves the tutorial pref unset, so blue
 * starts at x -190. RunToPrompt runs up to 6000 frames until a prompt sets the time scale to 0,
 * and fails if none does. The first test goes through the whole tutorial and then a relaunch; the
 * second opens the tutorial scene from the menu.
 */
using UnityEngine;
using Xunit;

/// The tutorial a first launch plays on the track between x -190 and 0, in scene 0 and in scene 1.
public class TutorialTests : GameTest
{
    public TutorialTests() : base(firstLaunch: true) { }

    static MenuButtonManager Menu { get { return MenuButtonManager.instance_; } }

    static Vector3 Blue { get { return Players.blueTransform.position; } }

    /// Runs frames until a prompt stops time.
    void RunToPrompt()
    {
        for (int f = 0; f < 6000 && Time.timeScale != 0f; f++) Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void AFirstLaunchPlaysTheTutorialADeathGoesBackToItsStopAndTheNextLaunchStartsAtZero()
    {
        Launch();
        Assert.Equal(-190f, Blue.x);
        // Before the first prompt, BlueBlock covers BlueTouch, so the click is refused and logged.
        Run("click UI_StartGame.StartGame", "click BlueTouch");
        Assert.Contains("BlueTouch is not touchable: BlueBlock is on top", log.ToString());
        RunToPrompt();
        Tutorial tutorial = Find<Tutorial>();
        float stop = Blue.x;
        // While a prompt is up, 30 frames leave blue at the stop, the up zone shows and the blue
        // blocker is off; the jump then resumes time and hides the zone.
        Run("frames 30");
        Assert.Equal(stop, Blue.x);
        Assert.True(tutorial.upZone.activeSelf && !tutorial.blueButtonBlocker.enabled);
        Run("key UpArrow", "frames 10");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(tutorial.upZone.activeSelf);

        // Killed in the air just after the stop: both runners go back 2 units before it and play resumes.
        GameObject spike = Object.Instantiate(Template.blueSpikePrefab, Blue + new Vector3(1f, 0.5f), Quaternion.identity);
        // Blue dies in the air, then both runners return two units before LastCriticalPosition,
        // blue at y 1 and red at y -1; Vector3 == compares within a small tolerance.
        Assert.True(RunUntil(GameManager.GameStateManager.TUTORIALDEATH));
        Object.Destroy(spike);
        Assert.True(RunUntil(GameManager.GameStateManager.PLAYING));
        Vector3 critical = TutorialManager.instance.LastCriticalPosition;
        Assert.True(new Vector3(critical.x - 2f, 1f) == Blue, Blue.ToString());
        Assert.True(new Vector3(critical.x - 2f, -1f) == Players.redTransform.position);

        // The prompted jump clears the first spike; the second is jumped alone; the swap resumes the swap prompt.
        RunToPrompt();
        Run("key UpArrow");
        // The second spike is jumped with no prompt; the next prompt is the swap, which shows the
        // down zone with the red blocker off.
        RunTo(-167f);
        Run("key UpArrow");
        RunToPrompt();
        Assert.True(tutorial.downZone.activeSelf && !tutorial.redButtonBlocker.enabled);
        Run("key DownArrow", "frames 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(PlayerState.State.Red, Players.currentState);
        // Between x -120 and -70 a free run lifts the red block; past -10 the tutorial is stored
        // as seen and the block is gone for good.
        RunTo(-120f);
        Assert.True(TutorialManager.instance.freeRun && !Menu.redBlock.enabled);
        RunTo(-70f);
        Assert.True(!TutorialManager.instance.freeRun && Menu.redBlock.enabled);
        RunTo(-10f);
        Assert.Equal("dontshow", PlayerPrefs.GetString("tutorial"));
        Assert.False(GameManager.Show_Tutorial || Menu.redBlock.enabled);
        RunTo(15f);
        Assert.Equal(GameManager.GameStateManager.PLAYING, GameManager.GameState);

        // The relaunch reads the stored pref: blue starts at 0, with no tutorial and no block, and
        // passes x 4 within 60 frames.
        Launch();
        Assert.Equal(0f, Blue.x);
        Run("click UI_StartGame.StartGame", "frames 60");
        Assert.False(GameManager.Show_Tutorial || Menu.blueBlock.enabled);
        Assert.True(Blue.x > 4f);
    }

    [Fact]
    public void TheTutorialSceneStartsOnTheTrackAndATapOnThePromptZoneResumes()
    {
        Launch();
        // ShowTutorial loads the Tutorial scene within one frame, play starts at once with blue
        // blocked before x -185, and tapping UpZone at the prompt resumes time and lifts blue
        // above y 2.
        Run("click MenuButtonManager.ShowTutorial", "frames 1");
        Assert.Equal("Tutorial", Application.loadedLevelName);
        Assert.Equal(GameManager.GameStateManager.PLAYING, GameManager.GameState);
        Assert.True(Blue.x < -185f && Menu.blueBlock.enabled);
        RunToPrompt();
        Run("click UpZone", "frames 10");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Blue.y > 2f);
    }
}
