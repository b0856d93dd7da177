/*
 * Plays runs through commands and frames, then checks the runners, the level, the score and coins.
 * Containers lists the level builder's children by kind and in order, so a layout compares as a
 * string array. Long runs clear blue's hazards with ClearBlueSide and end on purpose with a spike
 * placed by SpikeAhead.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// Starting a run, running and scoring, jumping and flipping, swapping, the endless level, coins.
public class RunTests : GameTest
{
    static string[] Containers()
    {
        // For example, VeryEasyStartContainer gives VeryEasyStart; an empty level gives an empty
        // array.
        return LevelBuilder.instance_.transform.Cast<Transform>().Select(t => t.name.Substring(0, t.name.IndexOf("Container"))).ToArray();
    }

    [Fact]
    public void StartGameGoesToPlayingWithJumpAreasHudStartContainerAndNoBanner()
    {
        Launch();
        // Starting play adds only the very easy start container, at x 10, enables both jump areas,
        // makes the score fully opaque and hides the banner.
        Run("frames 30", "click UI_StartGame.StartGame");
        MenuButtonManager menu = MenuButtonManager.instance_;
        Assert.Equal(GameManager.GameStateManager.PLAYING, GameManager.GameState);
        Assert.Contains("Add very Easy Container", log.ToString());
        Assert.True(menu.blueButtonArea.enabled && menu.redButtonArea.enabled);
        Assert.Equal(1f, menu.gameScore.color.a);
        Assert.Equal(new[] { "VeryEasyStart" }, Containers());
        Assert.Equal(10f, LevelBuilder.instance_.transform.GetChild(0).position.x);
        Assert.False(GoogleMobileAd.Banners[0].IsVisible);
    }

    [Fact]
    public void RunningRampsSpeedMovesBothRunnersAndScoresTheDistance()
    {
        Launch();
        // Speed holds at 5 through 240 frames; after 180 more, speed and jump force have risen and
        // gravity is stronger than -30.
        Run("click UI_StartGame.StartGame", "frames 240");
        Assert.Equal(5f, Players.dynamicManager.speedOfGame);
        Run("frames 180");
        Assert.True(Players.dynamicManager.speedOfGame > 5f && Players.dynamicManager.jumpForceOfGame > 550f && Physics2D.gravity.y < -30f);
        float x = Players.blueTransform.position.x;
        Assert.True(x > 30f);
        // Game_Distance equals blue's x, red keeps pace to one decimal place, and the score lags
        // the distance by at most two.
        Assert.Equal(x, GameManager.Game_Distance);
        Assert.Equal(x, Players.redTransform.position.x, 1);
        Assert.InRange(ScoreManager.instance_.currentScore, (int)x - 2, (int)x);
        Assert.Equal(ScoreManager.instance_.currentScore.ToString(), ScoreManager.instance_.scoreBoard.text);
        Assert.Equal(1, GameManager.Level_Hardness);
    }

    [Fact]
    public void UpJumpsBlueAndASecondPressInTheAirFlipsItToTheCeiling()
    {
        Launch();
        // A jump turns red's straight glow red, lifts blue above 1.5 and plays the jump sound; a
        // second press in the air sets gravity to -1, so blue rests at y 4.
        Run("click UI_StartGame.StartGame", "frames 20", "key UpArrow", "frames 10");
        Assert.Equal(Color.red, Players.playerRed._platform.straightGlow.color);
        Assert.True(Players.blueTransform.position.y > 1.5f);
        Assert.True(SoundManager.instance_.jumpSFx.isPlaying);
        Run("key UpArrow", "frames 60");
        Assert.Equal(PlayerState.State.BlueGravityEffect, Players.currentState);
        Assert.Equal(-1f, Players.playerBlue.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(4f, Players.blueTransform.position.y, 2);
        // Touching red brings blue back below 3.5 within 8 frames; the reverse glow shows blue,
        // fades to white within 60 frames, and is blue again 10 frames later.
        Run("click RedTouch", "frames 8");
        Assert.True(Players.blueTransform.position.y < 3.5f);
        PlatformController platform = Players.playerBlue._platform;
        Assert.Equal(Color.blue, platform.reverseGlow.color);
        int frames = 0;
        while (platform.reverseGlow.color != Color.white && frames++ < 60) Engine.Frame();
        Assert.True(frames < 60);
        Run("frames 10");
        Assert.Equal(Color.blue, platform.reverseGlow.color);
    }

    [Fact]
    public void DownSwapsToRedWhichShowsAndJumpsWithGridForceAndGlowsSwapped()
    {
        Launch();
        // A down press swaps to red within one frame: red plays, each grid gets one force, red's
        // glow closes and the swap effect spawns at y -0.5.
        Run("click UI_StartGame.StartGame", "frames 20", "key DownArrow", "frames 1");
        Assert.Equal(PlayerState.State.Red, Players.currentState);
        Assert.True(Players.playerRed.playing && !Players.playerBlue.playing);
        Assert.Equal(1, Players.firstGrid.gridForceCount);
        Assert.Equal(1, Players.secondGrid.gridForceCount);
        Assert.True(Players.redGlow.close && !Players.blueGlow.close);
        Assert.Equal(-0.5f, GameObject.Find("RedSwapFx(Clone)").transform.position.y);
        Run("frames 10");
        Assert.True(Players.redTransform.position.y < -1.5f);
        // Layer names are used exactly as spelled; the playing runner gets collisiOn and the other
        // collisiOff.
        Assert.Equal(LayerMask.NameToLayer("collisiOn"), Players.playerRed.gameObject.layer);
        Assert.Equal(LayerMask.NameToLayer("collisiOff"), Players.playerBlue.gameObject.layer);
    }

    [Fact]
    public void SwapIsRefusedWhileTheRunnerIsHighOrOverASpike()
    {
        Launch();
        // A swap pressed 12 frames into a jump is refused while blue is high.
        Run("click UI_StartGame.StartGame", "frames 20", "key UpArrow", "frames 12", "key DownArrow", "frames 1");
        Assert.Equal(PlayerState.State.Blue, Players.currentState);
        Run("frames 60");
        // A spike 0.3 ahead on the lower side clears CollisionTest.canChangePlatform, so the touch
        // is refused; 30 frames later the spike is passed and the same touch swaps.
        SpikeAhead(0.3f, -1f);
        Run("frames 2", "click RedTouch");
        Assert.False(CollisionTest.canChangePlatform);
        Assert.Equal(PlayerState.State.Blue, Players.currentState);
        Run("frames 30", "click RedTouch");
        Assert.Equal(PlayerState.State.Red, Players.currentState);
    }

    [Fact]
    public void TheLevelGrowsAContainerAtEachTriggerRecyclesWhatIsBehindAndTheMenuDestroysIt()
    {
        Launch();
        ClearBlueSide();
        Run("click UI_StartGame.StartGame");
        RunTo(140f);
        Assert.Equal(new[] { "VeryEasyStart", "Start", "Easy", "Easy", "Easy" }, Containers());
        // By x 140 every prop other than a coin must lie ahead of the Recycler, and the objects
        // behind it have returned to the pool.
        float recycler = GameObject.Find("Recycler").transform.position.x;
        foreach (Transform container in LevelBuilder.instance_.transform)
            foreach (Transform prop in container.Find("Base"))
                Assert.True(prop.GetComponent<CoinID>() != null || prop.position.x > recycler);
        // Sums the pooled counts of the template's distinct GameObject prefab fields, leaving out
        // those whose name contains Coin.
        Assert.True(typeof(ContainerID).GetFields().Where(f => f.FieldType == typeof(GameObject) && !f.Name.Contains("Coin"))
            .Select(f => (GameObject)f.GetValue(Template)).Distinct().Sum(ObjectPool.CountPooled) > 0);
        SpikeAhead(3f, 1f);
        Assert.True(RunUntil(GameManager.GameStateManager.WAITFORCONTINUE));
        // Returning to the menu from the continue wait destroys every container within two frames.
        Run("click UI_ReturnMenu.ReturnMainMenu", "frames 2");
        Assert.Empty(Containers());
    }

    [Fact]
    public void RunningThroughACoinAddsItToTheBalanceBoardAndCount()
    {
        PlayerPrefs.SetInt("coin", 7);
        Launch();
        Run("click UI_StartGame.StartGame");
        RunTo(30f);
        // Coins gained by x 30 are counted from the starting 7; the same number must be stored in
        // CollectedCoins, each coin adds at least one grid force, and after 15 frames the board
        // shows the total.
        int collected = PlayerPrefs.GetInt("coin") - 7;
        Assert.True(collected > 0);
        Assert.Equal(collected, PlayerPrefs.GetInt("CollectedCoins"));
        Assert.True(Players.firstGrid.gridForceCount >= collected);
        Run("frames 15");
        Assert.Equal("Total Coins : " + (collected + 7), CoinManager.istance.coinBoard.text);
    }
}
