/*
 * Checks the visual side of a run through the same GameTest harness: parallax layers, glows, dust,
 * camera follow and shakes while the runner moves, keyboard and mouse touch effects, saws, swaying
 * walls and pooled effects, and the designer helpers that list scene objects, draw gizmo lines and
 * report what a click hits. The last test skips Launch and builds its own scene with
 * Engine.RegisterScene to check the older score labels against PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// The screen effects, the designer tools, the old score labels.
public class EffectsTests : GameTest
{
    [Fact]
    public void DuringARunTheBackgroundMovesAndWrapsAndTheGlowsDustAndCameraFollow()
    {
        Launch();
        ClearBlueSide();
        SimpleParallaxController parallax = Find<SimpleParallaxController>();
        Run("frames 30");
        Assert.False(parallax._parallaxFx);
        Assert.Equal(new Vector3(30f, 0f, 0f), Find<ParallaxManager>().layerPos[1]);
        Run("click UI_StartGame.StartGame", "frames 2");
        Assert.True(parallax._parallaxFx);
        RunTo(60f);
        float x = Players.blueTransform.position.x;
        Assert.True(parallax._parallaxLayers[0].transform.position.x > 45f);
        Assert.Equal(60f, Find<GameManager>().gridManager.transform.position.x);
        Assert.True(Find<GameManager>().DustFxManager.transform.position.x > 30f);
        // The camera sits 5 units ahead of the runner, compared to one decimal; CameraFollow
        // itself may be half a unit either way.
        Assert.Equal(x + 5f, Camera.main.transform.position.x, 1);
        Assert.InRange(Find<CameraFollow>().transform.position.x, x + 4.5f, x + 5.5f);
        LightImpact glow = Players.blueGlow;
        // The right glow is kept 4 units ahead of the left.
        Assert.Equal(4f, glow.rightGlow.transform.position.x - glow.leftGlow.transform.position.x, 1);
        Assert.True(Find<PlatformLight>().shadow.transform.position.y >= 1f);
        ChangeParticle dust = Find<ChangeParticle>();
        Assert.True(dust.blueType.enableEmission && !dust.redType.enableEmission);
        // Pressing down switches the dust emission from the blue type to the red one.
        Run("key DownArrow", "frames 2");
        Assert.True(dust.redType.enableEmission && !dust.blueType.enableEmission);
        Assert.NotEqual(0f, Find<PerlinShake>().xShakeAmount);
        ParallaxManager layers = Find<ParallaxManager>();
        // Re-initialising the layers and waiting 19 frames must put layer 1 and the last parallax
        // object back at their recorded positions.
        layers.InvokeInitLayer();
        Run("frames 19");
        Assert.Equal(layers.layerPos[1], layers.ParallaxLayers[1].transform.position);
        Assert.Equal(layers.AllObjPos.Last(), layers.AllParallaxObjs.Last().position);
    }

    [Fact]
    public void KeysAndButtonsZoomTouchFxShakeAndToggleColoursGridAndLink()
    {
        Launch();
        Assert.Equal(5f, Camera.main.orthographicSize);
        Run("key C", "frames 10");
        // C zooms the camera out above its size of 5 for a while; 60 frames later it is back to
        // exactly 5.
        Assert.True(Camera.main.orthographicSize > 5f);
        Run("frames 60");
        Assert.Equal(5f, Camera.main.orthographicSize);
        KeyboardTouch keys = Find<KeyboardTouch>();
        Run("click UI_StartGame.StartGame", "key UpArrow", "frames 1", "key Mouse0", "frames 1");
        Assert.True(keys.blueVirtual.touchParticle.isPlaying && !keys.redVirtual.touchParticle.isPlaying);
        // The blue touch particle must land between its virtual area's top corners, and the mouse
        // one near the camera's x at depth -9.
        Assert.InRange(keys.blueVirtual.touchParticle.transform.position.x, keys.blueVirtual.topLeft.position.x, keys.blueVirtual.topRight.position.x);
        Vector3 touched = Find<MouseTouch>().mouseVirtual.touchParticle.transform.position;
        Assert.Equal(-9f, touched.z);
        Assert.InRange(touched.x, Camera.main.transform.position.x - 0.5f, Camera.main.transform.position.x + 0.5f);

        // The Perlin shake is switched off so only the shake under test moves the camera; each
        // must stay within 0.1 of the rest position and return to it, within Vector3 ==, after 40
        // frames.
        Find<PerlinShake>().enabled = false;
        Vector3 still = Camera.main.transform.position;
        foreach (System.Action shake in new System.Action[] { Find<RandomShake>().PlayShake, Find<PeriodicShake>().PlayShake })
        {
            shake();
            Run("frames 3");
            Assert.NotEqual(still, Camera.main.transform.position);
            Assert.InRange(Camera.main.transform.position.x, still.x - 0.1f, still.x + 0.1f);
            Run("frames 40");
            Assert.Equal(still, Camera.main.transform.position);
        }

        Run("click EverPlayManager.ToggleEverPlay");
        Assert.All(MenuButtonManager.instance_.everplayButtons, i => Assert.Equal(Color.red, i.color));
        Run("click UI_GridToggle.GridToggle");
        Assert.False(Find<UI_GridToggle>().gridObj.activeSelf);
        Run("click UI_facebook.GotoURL");
        Assert.Contains("Application.OpenURL: https://www.facebook.com/examplegamepage/", log.ToString());
    }

    [Fact]
    public void SawsSpinAndMoveWallsSwayAndSpentEffectsGoAway()
    {
        Launch();
        Run("click UI_StartGame.StartGame");
        Transform saw = Object.Instantiate(Template.zigZagSawPrefab, new Vector3(40f, 0f), Quaternion.identity).transform.GetChild(0);
        Transform wall = Template.blueDyamicWallPrefab.Spawn(new Vector3(40f, -2.5f), Quaternion.identity).transform.GetChild(0);
        Run("frames 30", "key DownArrow", "frames 1");
        Assert.NotEqual(0f, saw.rotation.eulerAngles.z);
        Assert.True(saw.position.y < 0f);
        Assert.NotEqual(-2.5f, wall.position.y);
        // The wall starts at y -2.5 and must have swayed but stay within 1.1 of it.
        Assert.InRange(wall.position.y, -3.6f, -1.4f);
        Assert.True(GameObject.Find("RedSwapFx(Clone)"));
        Run("frames 150");
        // The red swap effect is gone after 150 frames, and one jump sparkle is back in the pool.
        Assert.False(GameObject.Find("RedSwapFx(Clone)"));
        Assert.Equal(1, ObjectPool.CountPooled(Players.playerRed.jumpSparkle.gameObject));
    }

    [Fact]
    public void DesignerToolsFindAndMakeObjectsRegisterItemsDrawTheGridAndProbeTheUi()
    {
        Launch();
        Run("click UI_StartGame.StartGame");
        RunTo(20f);
        ContainerManager containers = Find<ContainerManager>();
        containers.GetProps();
        Assert.NotEmpty(containers.CoinList);
        Assert.All(containers.CoinList, c => Assert.Equal("coin", c.tag));
        CubeManager cubes = Find<CubeManager>();
        cubes.MakeCube();
        cubes.FindCubes();
        Assert.Single(cubes.cubes);
        Assert.Contains(NeonJumpController.ContainerItems[ContainerType.Red], i => i && i.name == "RedContainerItem");
        Engine.DrawGizmos();
        Assert.Equal(50 + 75, Gizmos.Lines.Count);

        Run("key Mouse0", "frames 1");
        Assert.Contains("Clicked Object : BlueTouch", log.ToString());
        Assert.DoesNotContain("Clicked Object : MaskedImage", log.ToString());
        // Until that pixel of the masked image's sprite is white, clicks pass it by; afterwards
        // the masked image is reported, so its hit test reads that texture.
        GameObject.Find("MaskedImage").GetComponent<Image>().sprite.texture.SetPixel(100, 50, Color.white);
        Run("key Mouse0", "frames 1");
        Assert.Contains("Clicked Object : MaskedImage -->0", log.ToString());
    }

    [Fact]
    public void OldLabelsShowTheFloatScoreAndStoreTheRunnersScoreAtDeath()
    {
        PlayerPrefs.SetFloat("Score", 12.5f);
        Engine.RegisterScene(0, "Labels", () =>
        {
            new GameObject("BestLabel", typeof(Text), typeof(ScoreLoader));
            new GameObject("ScoreLabel", typeof(Text), typeof(ScoreChanger));
        });
        Engine.LoadFirstScene();
        Run("frames 2");
        // The stored float best 12.5 is shown as is, and the score label uses two decimals.
        Assert.Equal("Jordan: 12.5", GameObject.Find("BestLabel").GetComponent<Text>().text);
        Assert.Equal("Score: 0.00", GameObject.Find("ScoreLabel").GetComponent<Text>().text);
        PlayerID.score = 20f;
        GameManager.GameState = GameManager.GameStateManager.DEATH;
        Run("frames 2");
        // Setting the DEATH state makes the score changer store the runner's 20 as the float Score
        // and show it.
        Assert.Equal(20f, PlayerPrefs.GetFloat("Score"));
        Assert.Equal("Score: 20.00", GameObject.Find("ScoreLabel").GetComponent<Text>().text);
    }
}
