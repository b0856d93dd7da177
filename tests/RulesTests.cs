/*
 * Checks the rules the game rests on by calling the builder, container and coin components
 * directly, as well as by playing. Container names start with their kind, followed by Container,
 * and Kind cuts them there so picks can be compared by kind. Tests that run far first clear blue's
 * hazards with ClearBlueSide; hardness is read or set through the static
 * GameManager.Level_Hardness.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// The rules the game rests on: lane snapping, the level builder's picks, coin balance, the speed ramp, the
/// achievement flags.
public class RulesTests : GameTest
{
    /// <summary>
    /// For example, EasyContainer(Clone) gives Easy; a name without Container makes IndexOf return
    /// -1, and Substring then throws.
    /// </summary>
    static string Kind(Transform container) { return container.name.Substring(0, container.name.IndexOf("Container")); }

    [Fact]
    public void ContainerIdSnapsPropsToTheLanesOfTheirSideAndGivesCoinsTheOtherColour()
    {
        Launch();
        // A break prefab is edited so that one instance shows every snapping case; its coins are
        // cleared first so only the listed ones appear.
        ContainerID prefab = LevelBuilder.instance_.breakContainerList[0].GetComponent<ContainerID>();
        prefab.CoinPosList.Clear();
        // Spikes at y 3 and 2 become red spikes at local y 4, flipped, and y 1, upright; those at
        // -2 and -3 become blue spikes at -1, flipped, and -4, upright.
        prefab.SpikePosList.AddRange(new[] { new Vector3(5f, 3f), new Vector3(10f, 2f), new Vector3(15f, -2f), new Vector3(20f, -3f) });
        prefab.WallPosList.Add(new Vector3(25f, 0f));
        prefab.LStickPosList.Add(new Vector3(26f, 2f));
        prefab.ShortWallWithHolePosList.Add(new Vector3(27f, 3f));
        prefab.SimpleSawPosList.Add(new Vector3(28f, 3f));
        // Coins take the colour of the other side and snap to whole lanes: 2.9 and 3.6 give blue
        // coins at 3 and 4, while -1.5 and -1 give red coins at -2 and -1.
        prefab.CoinPosList.AddRange(new[] { new Vector3(30f, 2.9f), new Vector3(32f, 3.6f), new Vector3(34f, -1.5f), new Vector3(36f, -1f) });
        Transform placed = Object.Instantiate(prefab.gameObject, new Vector3(100f, 0f), Quaternion.identity).transform.Find("Base");
        // Each child of Base becomes a tuple of prefab name, local y and z rotation rounded to
        // whole degrees, in child order, so the assertion also fixes the order in which props are
        // created.
        var props = placed.Cast<Transform>().Select(t => (t.name.Replace("(Clone)", ""), t.localPosition.y, Mathf.Round(t.rotation.eulerAngles.z))).ToArray();
        Assert.Equal(new[] { ("RedSpike", 4f, 180f), ("RedSpike", 1f, 0f), ("BlueSpike", -1f, 180f), ("BlueSpike", -4f, 0f), ("BlueWall", -2.5f, 0f), ("RedLStick", 2.5f, 0f), ("RedShortWall", 4f, 180f), ("SimpleSaw", 4f, 180f),
            ("BlueCoin", 3f, 0f), ("BlueCoin", 4f, 0f), ("RedCoin", -2f, 0f), ("RedCoin", -1f, 0f) }, props);
        ContainerID id = placed.parent.GetComponent<ContainerID>();
        // After the added single spike, ClearLists and CreateProps, the child count must still
        // match; DestroyProps must then leave the container with no children at all.
        id.SingleSpikePosList.Add(new Vector3(38f, 2f));
        id.ClearLists();
        id.CreateProps();
        Assert.Equal(props.Length, placed.childCount);
        id.DestroyProps();
        Assert.Equal(0, id.transform.childCount);
    }

    [Fact]
    public void TheBuilderAvoidsItsLastPickPlacesABreakAfterThreeThenEveryFivePiecesAndAlternatesWhenHard()
    {
        Launch();
        Run("frames 30");
        LevelBuilder builder = LevelBuilder.instance_;
        List<string> placed = new List<string>();
        for (int i = 0; i < 12; i++)
        {
            Transform last = builder.transform.GetChild(builder.transform.childCount - 1);
            // The last container's _AddContainer collider is handed to AddContainer the way its
            // trigger would be, and the new container must sit exactly at _NewContainerPosition.
            builder.AddContainer(last.Find("_AddContainer").GetComponent<Collider2D>());
            Transform added = builder.transform.GetChild(builder.transform.childCount - 1);
            Assert.Equal(last.Find("_NewContainerPosition").position, added.position);
            placed.Add(added.name);
        }
        // At hardness 1, Start comes first, a Break follows three Easy pieces and then five more,
        // no two neighbours share a name, and three different Easy variants appear.
        Assert.Equal(new[] { "Start", "Easy", "Easy", "Easy", "Break", "Easy", "Easy", "Easy", "Easy", "Easy", "Break", "Easy" },
            placed.Select(n => n.Substring(0, n.IndexOf("Container"))).ToArray());
        for (int i = 1; i < placed.Count; i++) Assert.NotEqual(placed[i - 1], placed[i]);
        Assert.Equal(3, placed.Where(n => n.StartsWith("Easy")).Distinct().Count());
        GameManager.Level_Hardness = 3;
        for (int i = 0; i < 4; i++)
        {
            Transform last = builder.transform.GetChild(builder.transform.childCount - 1);
            builder.AddContainer(last.Find("_AddContainer").GetComponent<Collider2D>());
        }
        // Skip(13) passes the very easy start container plus the twelve added above; at hardness 3
        // the picks alternate Hard and Moderate.
        Assert.Equal(new[] { "Hard", "Moderate", "Hard", "Moderate" }, builder.transform.Cast<Transform>().Skip(13).Select(Kind).ToArray());
    }

    [Fact]
    public void HardnessFollowsTheDistanceAtEachContainerTrigger()
    {
        Launch();
        // With blue's hazards cleared, the run survives to x 620: hardness is 1 at 149, 2 by 215
        // and 3 by 620, and each step adds containers of its kind.
        ClearBlueSide();
        Run("click UI_StartGame.StartGame");
        RunTo(149f);
        Assert.Equal(1, GameManager.Level_Hardness);
        RunTo(215f);
        Assert.Equal(2, GameManager.Level_Hardness);
        Assert.Contains("Moderate", LevelBuilder.instance_.transform.Cast<Transform>().Select(Kind));
        RunTo(620f);
        Assert.Equal(3, GameManager.Level_Hardness);
        Assert.Contains("Hard", LevelBuilder.instance_.transform.Cast<Transform>().Select(Kind));
    }

    [Fact]
    public void TheBalanceCheckIncludesTheExactPriceAndAShortDebitChangesNothing()
    {
        PlayerPrefs.SetInt("coin", 25);
        Launch();
        CoinManager coins = CoinManager.istance;
        // The check includes the exact price; a debit of 26 fails and leaves all 25 coins, while a
        // debit of 25 brings the balance to 0.
        Assert.True(coins.hasCoin(25));
        Assert.False(coins.debitCoin(26));
        Assert.Equal(25, coins.getCoinCount());
        Assert.True(coins.debitCoin(25));
        Assert.Equal(0, coins.getCoinCount());
    }

    [Fact]
    public void SpeedHoldsItsStartValueThenRampsAndAContinueResumesTheLastValues()
    {
        Launch();
        ClearBlueSide();
        GameDynamicsManager dynamics = Players.dynamicManager;
        // Speed holds at 5 through 290 frames; 130 more frames raise it to about 5 + 2·5/60,
        // matched to one decimal place.
        Run("click UI_StartGame.StartGame", "frames 290");
        Assert.Equal(5f, dynamics.speedOfGame);
        Run("frames 130");
        Assert.Equal(5f + 2f * 5f / 60f, dynamics.speedOfGame, 1);
        // The last speed and jump values are taken before death; with 25 coins, Continue restores
        // both after the spike two units ahead has set speed to 0.
        float speed = dynamics.lastSpeedValue, jump = dynamics.lastJumpForceValue;
        PlayerPrefs.SetInt("coin", 25);
        SpikeAhead(2f, 1f);
        RunUntil(GameManager.GameStateManager.WAITFORCONTINUE);
        Assert.Equal(0f, dynamics.speedOfGame);
        Run("click ContinueButton.Continue", "frames 1");
        Assert.Equal(speed, dynamics.speedOfGame, 1);
        Assert.Equal(jump, dynamics.jumpForceOfGame, 0);
    }

    [Fact]
    public void AnAchievementFlagStoredBeforeKeepsItFromBeingReportedAgain()
    {
        Launch();
        // A score of 600 passes the 500 target, and the achievement is reported at 100 within 15
        // frames; after a relaunch over the same prefs the stored flag keeps the key out of the
        // recorded achievements.
        GameManager.Game_Score = 600f;
        Run("frames 15");
        Assert.Equal(100.0, Social.Achievements["reachhighscore500"]);
        Launch();
        GameManager.Game_Score = 600f;
        Run("frames 15");
        Assert.False(Social.Achievements.ContainsKey("reachhighscore500"));
    }
}
