// The start's scenes: builds scene 0 (the game) and scene 1 ("Tutorial", the same scene) as the
// engine would load them from the scene files, with the project settings they rest on. The objects are the ones
// the code fixes (see DESIGN.md, "The scene facts"), each public field the scripts read wired; art is blank.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds everything a loaded scene holds from code instead of scene files. Settings must run
/// before any Build, because Obj assigns tags and looks up layers by name, and those only resolve
/// once Settings has defined them. Build fills the scene root by root and wires the public fields
/// that scripts read. It creates each object before another field refers to it, and it wires
/// GameManager last, once every object it points to exists.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The distance from a container's root to its "_NewContainerPosition" child. Every layout x
    /// value, from 8 to 34, stays inside this span, so a container's props end before the next
    /// container begins.
    /// </summary>
    const float ContainerLength = 40f;
    /// <summary>
    /// Settings assigns these to layers 8 upward in this order: "collisiOn" becomes layer 8,
    /// "sensor" layer 13 and "fx" layer 16. Every name is later resolved through L, so a misspelled
    /// name here or at a use site yields -1 instead of a layer.
    /// </summary>
    static readonly string[] layers = { "collisiOn", "collisiOff", "ground", "hazard", "container", "sensor", "hsFx", "recycle", "fx" };
    /// <summary>
    /// Each entry is two layer names separated by one space. After Settings has turned off every
    /// layer pair, only these pairs collide again. "Default" is the built-in layer 0, so objects
    /// left on it meet only "collisiOn" and "sensor".
    /// </summary>
    static readonly string[] meet = { "collisiOn ground", "collisiOn hazard", "collisiOn Default", "collisiOff ground", "sensor container",
        "sensor hazard", "sensor Default", "hsFx hazard", "recycle hazard", "fx fx" };

    /// The project settings: tags, layers, which layers meet, gravity.
    public static void Settings()
    {
        // Tags have to exist before Build runs, because Obj and Hazard set GameObject.tag
        // directly. Both the props' root tags and their collider tags are defined here.
        Engine.DefineTag("playerBlue", "playerRed", "tutorial", "addContainer", "spike", "wall", "wallSpike", "killer", "forceright",
            "singlespike", "dynamicWall", "longSpike", "IStick", "LStick", "shortWallHole", "simplesaw", "zigzagsaw", "upsidedown",
            "wallinho", "coin", "cube", "sphere", "capsule", "InventoryItem");
        // For example, i = 0 defines layer 8 as "collisiOn" and i = 8 defines layer 16 as "fx".
        // All nine names fit below the 32-layer limit.
        for (int i = 0; i < layers.Length; i++) Engine.DefineLayer(8 + i, layers[i]);
        // Starts from no collisions at all: 32 × 32 calls cover every ordered pair, including each
        // layer with itself. This step must come before the meet loop, or that loop's re-enabling
        // would be overwritten.
        for (int a = 0; a < 32; a++) for (int b = 0; b < 32; b++) Physics2D.IgnoreLayerCollision(a, b, true);
        // Each entry is split into its two names, and both are resolved to layer indices. For
        // example, "sensor container" lets GameManager's and LaneChanger's triggers touch each
        // container's "_AddContainer" child.
        foreach (string pair in meet) Physics2D.IgnoreLayerCollision(L(pair.Split(' ')[0]), L(pair.Split(' ')[1]), false);
        // Gravity points down the y axis. Because the red runner's body gets gravityScale -1, the
        // same gravity pulls red upward while blue falls downward.
        Physics2D.gravity = new Vector2(0f, -30f);
    }

    /// <summary>
    /// Both build indices run the same Build with the same app-list URL, so "Tutorial" differs from
    /// "Game" only in its name and index. Each one is registered as a lambda, so every load of
    /// either scene builds a new set of objects.
    /// </summary>
    public static void Register(string appListUrl)
    {
        Engine.RegisterScene(0, "Game", () => Build(appListUrl));
        Engine.RegisterScene(1, "Tutorial", () => Build(appListUrl));
    }

    /// <summary>
    /// Resolves a layer name defined in Settings, or a built-in name such as "Default", to its
    /// index through LayerMask.NameToLayer. An unknown name gives -1.
    /// </summary>
    static int L(string name) { return LayerMask.NameToLayer(name); }

    /// <summary>
    /// Creates a named object with its layer and tag already set, and places it relative to parent.
    /// With a null parent it sits at the scene root, so the given x and y are world coordinates.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, string layer = "Default", string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { layer = L(layer), tag = tag };
        // Passing false keeps the transform's local values as they are instead of preserving the
        // world position. Because of this, the localPosition set next is measured from the parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// Adds a box collider of width w and height h around the object's pivot. Callers that need the
    /// box off-centre set its offset on the returned collider.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A kinematic body ignores forces and gravity and moves only when it is set directly.
    /// gravityScale multiplies Physics2D.gravity, so -1 reverses the pull on that body.
    /// </summary>
    static Rigidbody2D Body(GameObject go, bool kinematic, float gravityScale = 1f)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.isKinematic = kinematic;
        body.gravityScale = gravityScale;
        return body;
    }

    /// <summary>
    /// A sprite child on the Default layer with no tag. Its renderer is returned so the caller can
    /// assign it to a script field.
    /// </summary>
    static SpriteRenderer Sprite(string name, Transform parent, float x = 0f, float y = 0f)
    {
        return Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Nothing starts by default. Only callers that pass true get effects that play at once and
    /// loop, such as RunFx, BlueDust, RedDust and the high-score ZoneFx.
    /// </summary>
    static ParticleSystem Particles(string name, Transform parent, bool playOnAwake = false, bool loop = false)
    {
        ParticleSystem p = Obj(name, parent).AddComponent<ParticleSystem>();
        p.playOnAwake = playOnAwake;
        p.loop = loop;
        return p;
    }

    /// A particle effect prefab that recycles itself once it has played.
    static ParticleSystem Effect(string name)
    {
        // Created without Obj, so the effect has no parent and keeps the Default layer. The value
        // returned is the object's own ParticleSystem, which the runners receive as their blood,
        // spark, dust and sparkle fields.
        GameObject go = new GameObject(name);
        ParticleSystem p = go.AddComponent<ParticleSystem>();
        go.AddComponent<CFX_AutoDestructShuriken>();
        Engine.MakePrefab(go);
        return p;
    }

    /// <summary>
    /// Every sound gets its own child object carrying an AudioSource and a half-second clip named
    /// after it.
    /// </summary>
    static AudioSource Sound(string name, Transform parent, bool loop)
    {
        AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = name, length = 0.5f };
        source.loop = loop;
        // Only looping sources start when their object wakes. Of the SoundManager's four sounds,
        // that means only "MusicLoop" plays without being asked, while jump, change and death wait
        // to be played.
        source.playOnAwake = loop;
        return source;
    }

    /// <summary>
    /// The object is created with a RectTransform, so it can be sized. Positions and sizes are in
    /// canvas units, with 100 × 100 as the default size. Every UI child here has to go through this
    /// helper or its wrappers.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 100f)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        RectTransform rt = (RectTransform)go.transform;
        rt.localPosition = new Vector3(x, y, 0f);
        rt.sizeDelta = new Vector2(w, h);
        return go;
    }

    static Text Txt(string name, Transform parent) { return Ui(name, parent).AddComponent<Text>(); }
    static Image Img(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 100f) { return Ui(name, parent, x, y, w, h).AddComponent<Image>(); }
    static Animator Anim(string name, Transform parent) { return Ui(name, parent).AddComponent<Animator>(); }

    /// A button named after what it calls, as the start clicks it.
    static Button Btn(string name, Transform parent, UnityEngine.Events.UnityAction call = null)
    {
        // The button's name is what Game.Click passes to GameObject.Find, so each name has to be
        // unique in the scene. The Image gives the button a graphic of its own.
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        // With no call given, the caller adds the listener afterwards. This happens when the
        // handler is a component that On first attaches to this same button.
        if (call != null) b.onClick.AddListener(call);
        return b;
    }

    /// <summary>
    /// The handler component lives on the button's own object, next to the Button that invokes it.
    /// </summary>
    static T On<T>(Button b) where T : Component { return b.gameObject.AddComponent<T>(); }

    /// <summary>
    /// Bundles the three per-runner objects that MakeRunner creates, so Build can hand them to
    /// PlayerState, GameManager, the lights and the tutorial track.
    /// </summary>
    class Runner
    {
        public PlayerID player;
        public PlatformController platform;
        public LightImpact light;
    }

    /// <summary>
    /// The order of the sections matters. BuildContainers must fill the builder's lists before the
    /// final tutorial step reads startContainerList[0]. Every GameManager field is assigned at the
    /// very end, after the objects it points to exist.
    /// </summary>
    static void Build(string appListUrl)
    {
        // Camera, with the recycler and the grid pusher behind it.
        GameObject cam = Obj("Main Camera", null, 5f, 0f, tag: "MainCamera");
        // Obj always sets z to 0. Moving the camera to z -10 puts it in front of the plane where
        // everything else sits.
        cam.transform.position = new Vector3(5f, 0f, -10f);
        cam.AddComponent<Camera>();
        PerlinShake shake = cam.AddComponent<PerlinShake>();
        shake.duration = 0.3f; shake.speed = 5f; shake.magnitude = 0.2f;
        CamZoomFx zoom = cam.AddComponent<CamZoomFx>();
        zoom.zoomSpeed = 4f; zoom.zoomAmount = 6f;
        cam.AddComponent<SetCamSize>();
        cam.AddComponent<PeriodicShake>();
        cam.AddComponent<RandomShake>();
        // This child follows the camera 25 units behind it. Its "recycle" layer meets only
        // "hazard", so its 1 × 20 trigger touches only the props the camera has left behind.
        GameObject recycler = Obj("Recycler", cam.transform, -25f, 0f, "recycle");
        Body(recycler, true); Box(recycler, 1f, 20f, true);
        recycler.AddComponent<RecycleID>();
        // On layer "fx", which meets only "fx". The pusher, 12 units behind the camera, therefore
        // touches only the grid tiles and the parallax layers.
        GameObject pusher = Obj("GridPusher", cam.transform, -12f, 0f, "fx");
        Body(pusher, true); Box(pusher, 1f, 20f, true);

        // UI: the touch areas with their blockers on top, menus, texts and buttons.
        Transform ui = Ui("Canvas", null, 0f, 0f, 1280f, 720f).transform;
        // The blue area covers the top half of the canvas: centred on y 540 with height 360, it
        // spans y 360 to 720. The red area spans y 0 to 360.
        Image blueArea = Img("BlueTouch", ui, 640f, 540f, 1280f, 360f);
        blueArea.gameObject.AddComponent<TouchDown>().state = TouchDown.ButtonState.blue;
        Image redArea = Img("RedTouch", ui, 640f, 180f, 1280f, 360f);
        redArea.gameObject.AddComponent<TouchDown>().state = TouchDown.ButtonState.red;
        // The blockers have the same rectangles as the touch areas and are created after them, so
        // they lie on top. A click on BlueTouch or RedTouch hits a blocker first while the blocker
        // catches raycasts.
        Image blueBlock = Img("BlueBlock", ui, 640f, 540f, 1280f, 360f);
        Image redBlock = Img("RedBlock", ui, 640f, 180f, 1280f, 360f);

        // Tagged "tutorial", a tag defined in Settings.
        GameObject tutorialObj = Obj("Tutorial", ui, tag: "tutorial");
        Tutorial tut = tutorialObj.AddComponent<Tutorial>();
        tut.upButtonAnim = Anim("UpPrompt", ui); tut.downButtonAnim = Anim("DownPrompt", ui);
        // The touch zones that appear with a prompt lie above the touch blockers; the tutorial's own blockers lie
        // on the zones, so they block nothing while their zone is hidden.
        tut.upZone = Img("UpZone", ui, 640f, 540f, 1280f, 360f).gameObject;
        // UpZone drives the same blue input as BlueTouch, and DownZone drives the red input, but a
        // zone can be clicked only while it is active.
        tut.upZone.AddComponent<TouchDown>().state = TouchDown.ButtonState.blue;
        tut.downZone = Img("DownZone", ui, 640f, 180f, 1280f, 360f).gameObject;
        tut.downZone.AddComponent<TouchDown>().state = TouchDown.ButtonState.red;
        // As children at local (0, 0) with their zone's size, these blockers cover exactly their
        // zone and come after it in the hierarchy.
        tut.blueButtonBlocker = Img("TutorialBlueBlocker", tut.upZone.transform, 0f, 0f, 1280f, 360f);
        tut.redButtonBlocker = Img("TutorialRedBlocker", tut.downZone.transform, 0f, 0f, 1280f, 360f);
        // The zones start inactive, so until something shows them, clicks reach only the base
        // touch areas and their blockers.
        tut.upZone.SetActive(false); tut.downZone.SetActive(false);
        // A full-screen blocker created after both touch areas and both tutorial zones, so it lies
        // above all of them. It starts disabled and stays out of the way until MenuButtonManager,
        // which receives it next, enables it.
        Image touchBlocker = Img("TouchBlocker", ui, 640f, 360f, 1280f, 720f);
        touchBlocker.enabled = false;

        MenuButtonManager menu = Obj("MenuButtonManager", ui).AddComponent<MenuButtonManager>();
        menu.blueButtonArea = blueArea; menu.redButtonArea = redArea;
        menu.blueBlock = blueBlock; menu.redBlock = redBlock; menu.touchBlocker = touchBlocker;
        menu.blueButtonImage = Img("BlueButtonImage", ui).gameObject; menu.redButtonImage = Img("RedButtonImage", ui).gameObject;
        menu.gameScore = Txt("GameScore", ui); menu.gameCoinText = Txt("GameCoinText", ui); menu.gameCoinImage = Img("GameCoinImage", ui);
        menu.startMenueAnim = Anim("StartMenu", ui); menu.continueMenuAnim = Anim("ContinueMenu", ui);
        menu.endMenuAnim = Anim("EndMenu", ui); menu.storeMenuAnim = Anim("StoreMenu", ui);
        menu.endHighScore = Txt("EndHighScore", ui); menu.endCurrentScore = Txt("EndCurrentScore", ui);
        menu.endCoinText = Txt("EndCoinText", ui); menu.continueCoinText = Txt("ContinueCoinText", ui);
        menu.continueButton = Ui("ContinuePanel", ui);
        // Makes one button for each MenuButtonManager method. Text in brackets becomes a single
        // string argument.
        foreach (string name in new[] { "Restart", "loadGame", "Return", "ShowTutorial", "StoreMenu(start)", "StoreMenu(exit)" })
        {
            // For example, "StoreMenu(start)" gives method "StoreMenu", and splitting on both
            // brackets yields "StoreMenu", "start" and "", so arg is "start". For "Restart",
            // method is "Restart" and arg is null.
            string method = name.Split('(')[0], arg = name.Contains("(") ? name.Split('(', ')')[1] : null;
            // The method is looked up and invoked only at click time. An exception thrown inside
            // it arrives wrapped in TargetInvocationException, which Game.Click unwraps before
            // logging. method and arg are declared inside the loop, so each lambda captures its
            // own pair.
            Btn("MenuButtonManager." + name, ui, () => typeof(MenuButtonManager).GetMethod(method).Invoke(menu, arg == null ? null : new object[] { arg }));
        }

        // The listener is added only after On has created the ContinueButton component it calls.
        Button continueButton = Btn("ContinueButton.Continue", ui);
        ContinueButton continueCoin = On<ContinueButton>(continueButton);
        continueButton.onClick.AddListener(continueCoin.Continue);
        continueCoin.coinButton = continueButton; continueCoin.button = continueButton.image;
        continueCoin.coinIcon = Img("ContinueCoinIcon", ui); continueCoin.coinText = Txt("ContinueCoinLabel", ui); continueCoin.multiply = Img("ContinueMultiply", ui);
        menu.continueCoin = continueCoin;
        // The three graphics of the continue button that MenuButtonManager receives as one array.
        menu.continueHide = new[] { continueCoin.coinIcon, continueCoin.button, continueCoin.multiply };

        // Built the same way as the continue button, with the handler attached as a component on
        // the clicked object.
        Button videoButton = Btn("VideoAdID.ContinueWithVideo", ui);
        VideoAdID videoAd = On<VideoAdID>(videoButton);
        videoButton.onClick.AddListener(videoAd.ContinueWithVideo);
        videoAd.videoButton = videoButton; videoAd.button = videoButton.image;
        videoAd.cam = Img("VideoCam", ui); videoAd.adText = Img("VideoText", ui);
        menu.videoAdButton = videoButton; menu.videoButtonID = videoAd;

        EverPlayManager everPlay = Obj("EverPlayManager", ui).AddComponent<EverPlayManager>();
        Button everPlayButton = Btn("EverPlayManager.ToggleEverPlay", ui, everPlay.ToggleEverPlay);
        // The toggle button's own image and a separate icon, both handed to MenuButtonManager.
        menu.everplayButtons = new[] { everPlayButton.image, Img("EverPlayIcon", ui) };

        // Social, scores, coins, sound, ads.
        social socialObj = Obj("Social").AddComponent<social>();
        // The achievements, the leaderboard and ScoreManager all share the single social object
        // created here.
        AchievmentManager achievements = Obj("AchievmentManager").AddComponent<AchievmentManager>();
        achievements.social_ = socialObj;
        UI_LeaderBoard board = Obj("UI_LeaderBoard", ui).AddComponent<UI_LeaderBoard>();
        board.social_leader = socialObj;
        Btn("UI_LeaderBoard.LeaderBoard", ui, board.LeaderBoard);
        Btn("UI_LeaderBoard.Achievments", ui, board.Achievments);

        ScoreManager scores = Obj("ScoreManager").AddComponent<ScoreManager>();
        // scoreBoard is the same Text as menu.gameScore, so both scripts write to one label.
        scores.scoreBoard = menu.gameScore; scores.menuScore = Txt("MenuHighScore", ui); scores.captureScoreText = Txt("CaptureScore", ui);
        scores.socialScore = socialObj;

        CoinManager coins = Obj("CoinManager").AddComponent<CoinManager>();
        coins.coinBoard = Txt("CoinBoard", ui); coins.totalCoinText = Txt("TotalCoinText", ui); coins.continueAmount = Txt("ContinueAmount", ui);
        // The coin icon that shakes is the same Image as the menu's game coin image.
        coins.coinShakeIcon = menu.gameCoinImage; coins.shakeDuration = 0.3f; coins.magnitude = 5f; coins.speed = 10f;
        coins.coin100 = Txt("Coin100", ui); coins.coin200 = Txt("Coin200", ui);

        SoundManager sound = Obj("SoundManager").AddComponent<SoundManager>();
        sound.jumpSFx = Sound("Jump", sound.transform, false); sound.platformChangeSFx = Sound("Change", sound.transform, false);
        // The sounds are children of SoundManager. MusicLoop also becomes GameManager's musicloop.
        sound.deathSFx = Sound("Death", sound.transform, false); sound.mainLoop = Sound("MusicLoop", sound.transform, true);
        SoundUnitySingleton background = Obj("SoundUnitySingleton").AddComponent<SoundUnitySingleton>();
        // The background clip is given directly, not through an AudioSource.
        background.backClip = new AudioClip { name = "BackgroundLoop", length = 60f };

        // The ad controller and GameManager point at each other: the back reference is set at the
        // end of Build, with GameManager's other fields.
        adController ads = Obj("adController").AddComponent<adController>();
        Button adsCoinButton = Btn("UnityAdsCoinButton.buttonDown", ui);
        UnityAdsCoinButton adsCoin = On<UnityAdsCoinButton>(adsCoinButton);
        adsCoinButton.onClick.AddListener(adsCoin.buttonDown);
        // One button carries two scripts. A click calls only UnityAdsCoinButton.buttonDown, and
        // AdVideoButton is reached through adVideoButtonScript.
        AdVideoButton adVideo = On<AdVideoButton>(adsCoinButton);
        adVideo.videoButton = adsCoinButton; adVideo.button = adsCoinButton.image;
        adVideo.cam = Img("AdCam", ui); adVideo.adText = Txt("AdText", ui); adVideo.dolarImage = Img("AdDollar", ui);
        adsCoin.adVideoButtonScript = adVideo;

        // The lanes: a middle platform at y 0, a ceiling and a floor; each runner's straight and reverse platform
        // surfaces.
        GameObject ground = Obj("Ground");
        // Three 1-unit-thick strips on the "ground" layer, which meets both runner layers. Each
        // box is 100000 wide and offset by 49000, so it spans x -1000 to 99000. That covers the
        // tutorial track, which starts at x -190.
        foreach (float y in new[] { 0f, 5f, -5f })
            Box(Obj(y == 0f ? "MiddlePlatform" : y > 0f ? "Ceiling" : "Floor", ground.transform, 0f, y, "ground"), 100000f, 1f, false).offset = new Vector2(49000f, 0f);
        // Plain markers with no colliders, each half a unit inside a strip face. Blue's straight
        // marker at 0.5 is the top face of the middle strip, and its reverse marker at 4.5 is the
        // underside of the ceiling at 5. Red mirrors this at -0.5 and -4.5.
        Transform blueStraight = Obj("BlueStraightPlatform", ground.transform, 0f, 0.5f).transform;
        Transform blueReverse = Obj("BlueReversePlatform", ground.transform, 0f, 4.5f).transform;
        Transform redStraight = Obj("RedStraightPlatform", ground.transform, 0f, -0.5f).transform;
        Transform redReverse = Obj("RedReversePlatform", ground.transform, 0f, -4.5f).transform;

        // The runners; GameManager and the lane changer ride on blue.
        GameData data = Obj("GameData").AddComponent<GameData>();
        // Blue is built first and red second. Both runners share the camera zoom.
        Runner blue = MakeRunner(true, blueStraight, blueReverse, zoom, data);
        Runner red = MakeRunner(false, redStraight, redReverse, zoom, data);
        data.blueplayer = blue.player.gameObject; data.redPlayer = red.player.gameObject;
        // Parented to blue at its origin, so GameManager travels with the blue runner. Its
        // "sensor" layer meets "container", "hazard" and "Default", which lets its trigger reach
        // each container's "_AddContainer" and the track triggers.
        GameObject managerObj = Obj("GameManager", blue.player.transform, 0f, 0f, "sensor");
        Box(managerObj, 1f, 1f, true);
        GameManager manager = managerObj.AddComponent<GameManager>();
        GameObject laneChangerObj = Obj("LaneChanger", blue.player.transform, 0f, 0f, "sensor");
        // The 12-unit height centred on blue, which starts at y 1, reaches from y -5 to 7, across
        // every strip.
        Box(laneChangerObj, 0.8f, 12f, true);
        CollisionTest laneChanger = laneChangerObj.AddComponent<CollisionTest>();

        PlayerState state = Obj("PlayerState").AddComponent<PlayerState>();
        // BlueRedTransform shares the PlayerState object and is given both runners.
        BlueRedTransform platformPoints = state.gameObject.AddComponent<BlueRedTransform>();
        platformPoints.bluePlayer = blue.player; platformPoints.redPlayer = red.player;
        state.blueRedPos = platformPoints; state.laneChanger = laneChanger;
        state.blueTransform = blue.player.transform; state.redTransform = red.player.transform;
        state.playerBlue = (PlayerBlue)blue.player; state.playerRed = (PlayerRed)red.player;
        // Each call builds a separate two-level prefab, one for each colour.
        state.blueParticle = SwapEffect("BlueSwapFx"); state.redParticle = SwapEffect("RedSwapFx");
        state.blueGlow = blue.light; state.redGlow = red.light;
        state.impactForce = 40f; state.impactRadius = 3f; state.impactColor = Color.white;
        state.force = Obj("GridForce").transform;
        // Both runners point at the same PlayerState.
        blue.player.pState = red.player.pState = state;

        GameDynamicsManager dynamics = Obj("GameDynamicsManager").AddComponent<GameDynamicsManager>();
        dynamics.timeForAccelerationGame = 5f; dynamics.timeForMaxValuesGame = 60f;
        // The tutorial's timings differ from the game's only in acceleration time: 2 seconds
        // instead of 5. Both take 60 seconds to reach the maximum values.
        dynamics.timeForAccelerationTutorial = 2f; dynamics.timeForMaxValuesTutorial = 60f;
        // The speed ranges from 5 to 10 and the jump force from 550 to 750.
        dynamics.minSpeed = 5f; dynamics.maxSpeed = 10f; dynamics.minJumpForce = 550f; dynamics.maxJumpForce = 750f; dynamics.maxGravity = 55f;
        state.dynamicManager = dynamics;

        // The level: LevelBuilder sits under a root of its own, so its DontDestroyOnLoad leaves it in the scene.
        LevelBuilder builder = Obj("LevelBuilder", Obj("Level").transform).AddComponent<LevelBuilder>();
        // StartPoint is at world x 10. The very-easy start containers are placed at its position,
        // while all other containers sit at the origin.
        builder.startPoint = Obj("StartPoint", null, 10f).transform;
        builder.breakFrequencyStart = 3; builder.breakFrequencyGame = 5;
        // This fills all six container lists before anything below reads them.
        BuildContainers(builder);

        // High score marker: its trigger fires the moving collider, which scatters what it meets into the destroyer.
        GameObject destroyer = Obj("Destroyer");
        // A trigger 20 units above the lanes on the Default layer. Its moving child sits on
        // "hsFx", which meets only "hazard".
        GameObject hsObj = Obj("HighScoreFxManager", null, 0f, 20f);
        Box(hsObj, 1f, 10f, true);
        HighScoreFxManager hs = hsObj.AddComponent<HighScoreFxManager>();
        GameObject hsBody = Obj("HsCollider", hsObj.transform, 0f, 0f, "hsFx");
        // A dynamic body with gravity scale 0, so it moves only when something pushes or drives
        // it.
        hs.hsRigidBody2D = Body(hsBody, false, 0f);
        hs.hsCollider = Box(hsBody, 1f, 10f, true);
        HighScoreFx scatter = hsBody.AddComponent<HighScoreFx>();
        // The random ranges HighScoreFx draws its torque and forces from. The minimums are half or
        // one third of the maximums.
        scatter.minTorque = 100f; scatter.maxTorque = 300f; scatter.minVerticalForce = 200f; scatter.maxVerticalForce = 400f;
        scatter.minHorizonalForce = 300f; scatter.maxHorizonalForce = 600f; scatter.destroyerParent = destroyer;
        hs.bestSprite = Sprite("Best", hsObj.transform);
        // The only looping particle effect under the marker.
        hs.zoneParticle = new[] { Particles("ZoneFx", hsObj.transform, false, true) };
        // The marker refers to the blue runner only, not red.
        hs._player = blue.player.transform; hs._Destroyer = destroyer; hs.bestFxTime = 3f; hs.hsColSpeed = 15f;

        // Screen effects.
        ParallaxManager parallaxManager = Obj("Parallax").AddComponent<ParallaxManager>();
        ParallaxFXManager parallaxFx = parallaxManager.gameObject.AddComponent<ParallaxFXManager>();
        parallaxFx._dynamicsManager = dynamics;
        SimpleParallaxController parallax = parallaxManager.gameObject.AddComponent<SimpleParallaxController>();
        parallax._parallaxDepth = 3f;
        // All four arrays hold two entries, one for each layer the loop builds.
        parallax._parallaxLayers = new GameObject[2]; parallax._parallaxRigid = new Rigidbody2D[2];
        parallax._LayerConnection = new Transform[2]; parallax._layerSwap = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // The layers sit 30 apart at x 0 and 30, on "fx" so the GridPusher meets them.
            GameObject layer = Obj("ParallaxLayer" + i, parallaxManager.transform, 30f * i, 0f, "fx");
            parallax._parallaxLayers[i] = layer;
            parallax._parallaxRigid[i] = Body(layer, true);
            // Within each layer, Swap sits at local x 15 and Connection at 30. Layer 0's
            // Connection therefore falls at world x 30, where layer 1 begins.
            parallax._layerSwap[i] = Obj("Swap", layer.transform, 15f).transform;
            parallax._LayerConnection[i] = Obj("Connection", layer.transform, 30f).transform;
            Sprite("Hills", layer.transform);
        }
        parallaxFx._parallaxController = new[] { parallax };

        GameObject grids = Obj("Grids");
        GridController gridController = grids.AddComponent<GridController>();
        GridBehaviour[] gridTiles = new GridBehaviour[2];
        for (int i = 0; i < 2; i++)
        {
            // The tiles sit 30 apart at x 0 and 30, each holding its own VectorGrid.
            GameObject tile = Obj(i == 0 ? "Grid" : "GridS", grids.transform, 30f * i, 0f, "fx");
            // The offset moves the 1 × 20 trigger to the middle of the tile's first 30 units,
            // local x 15.
            Box(tile, 1f, 20f, true).offset = new Vector2(15f, 0f);
            gridTiles[i] = tile.AddComponent<GridBehaviour>();
            gridTiles[i].gridLength = 60f;
            tile.AddComponent<VectorGrid>();
        }
        // The same two VectorGrid components go to both PlayerState and GridController.
        state.firstGrid = gridTiles[0].GetComponent<VectorGrid>(); state.secondGrid = gridTiles[1].GetComponent<VectorGrid>();
        gridController.grid = new[] { state.firstGrid, state.secondGrid };
        gridController.gridLength = 60f;
        UI_GridToggle gridToggle = Obj("UI_GridToggle", ui).AddComponent<UI_GridToggle>();
        // The toggle is handed the whole "Grids" root, not a single tile.
        gridToggle.gridObj = grids;
        Btn("UI_GridToggle.GridToggle", ui, gridToggle.GridToggle);

        SimpleShift[] dust = new SimpleShift[2];
        for (int i = 0; i < 2; i++)
        {
            // Two dust panels sit at x 0 and 20, each 20 wide, and follow the camera. Both panels
            // together span 40, the shift amount.
            dust[i] = Obj(i == 0 ? "Dust" : "DustS", null, 20f * i, 0f).AddComponent<SimpleShift>();
            dust[i].target = cam.transform; dust[i].width = 20f; dust[i].shiftAmount = 40f;
        }

        PlatformLight platformLight = Obj("PlatformLight", null, 0f, 0f).AddComponent<PlatformLight>();
        platformLight.gameObject.AddComponent<Light>();
        // The shadow starts at the "Off" height, 0.5, while "On" sits at 1. The script's renderer
        // is the shadow's SpriteRenderer added below.
        platformLight.offState = Obj("Off", platformLight.transform, 0f, 0.5f).transform;
        platformLight.onState = Obj("On", platformLight.transform, 0f, 1f).transform;
        platformLight.shadow = Obj("Shadow", platformLight.transform, 0f, 0.5f);
        platformLight.actionSpeed = 5f;
        platformLight.render = platformLight.shadow.AddComponent<SpriteRenderer>();

        // The running dust rides on the blue runner and holds one looping effect for each colour.
        ChangeParticle changeParticle = Obj("RunDust", blue.player.transform).AddComponent<ChangeParticle>();
        changeParticle.blueType = Particles("BlueDust", changeParticle.transform, true, true);
        changeParticle.redType = Particles("RedDust", changeParticle.transform, true, true);
        changeParticle.playerState = state;

        CameraFollow follow = Obj("Background", null, 5f, 0f).AddComponent<CameraFollow>();
        follow.followDistance = 5f; follow.camDistance = 10f;

        GameObject touchFx = Obj("TouchFx");
        // Blue's virtual touch is centred at y 3, red's at -3 and the mouse's at 0. VirtualTouchAt
        // places their corners from that centre.
        VirtualTouch blueVirtual = VirtualTouchAt("BlueVirtual", touchFx.transform, 3f), redVirtual = VirtualTouchAt("RedVirtual", touchFx.transform, -3f);
        VirtualTouch mouseVirtual = VirtualTouchAt("MouseVirtual", touchFx.transform, 0f);
        KeyboardTouch keyboardTouch = touchFx.AddComponent<KeyboardTouch>();
        keyboardTouch.blueVirtual = blueVirtual; keyboardTouch.redVirtual = redVirtual;
        touchFx.AddComponent<MouseTouch>().mouseVirtual = mouseVirtual;

        // Settings, sound and store buttons.
        Button settingsButton = Btn("UI_SettingsButton.SetState", ui);
        // The settings button carries its own Animator next to the handler that On adds.
        settingsButton.gameObject.AddComponent<Animator>();
        UI_SettingsButton settings = On<UI_SettingsButton>(settingsButton);
        settingsButton.onClick.AddListener(settings.SetState);
        settings.onColor = Color.white; settings.offColor = Color.gray;
        settings.audioImage = Btn("UI_SettingsButton.Mute", ui, settings.Mute).image;
        settings.buttonImage = Btn("UI_SettingsButton.HideButtons", ui, settings.HideButtons).image;

        MainGUIButtonController mainGui = Obj("MainGUIButtonController", ui).AddComponent<MainGUIButtonController>();
        mainGui.contentPanel = Anim("SettingsContent", ui); mainGui.gearImage = Anim("Gear", ui); mainGui.playImage = Anim("PlayImage", ui);
        mainGui.playObject = mainGui.playImage.gameObject;
        // Both music sprites come from blank 4 × 4 textures with the pivot at the bottom-left.
        mainGui.musicOn = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero);
        mainGui.musicOff = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), Vector2.zero);
        mainGui.musicButton = Btn("MainGUIButtonController.ToggleSound", ui, mainGui.ToggleSound);
        Btn("MainGUIButtonController.ToggleSettings", ui, mainGui.ToggleSettings);
        // The argument is fixed in the lambda and in the button's name, so Click can reach this
        // call only with 0.
        Btn("MainGUIButtonController.GetNextLevel(0)", ui, () => mainGui.GetNextLevel(0));
        GUIButtonControllerSimple simpleGui = Obj("GUIButtonControllerSimple", ui).AddComponent<GUIButtonControllerSimple>();
        Btn("GUIButtonControllerSimple.Restart", ui, simpleGui.Restart);

        TimeManager time = Obj("TimeManager").AddComponent<TimeManager>();
        // Two buttons, one passing 0 and one passing 1 to TimeScale.
        Btn("TimeManager.TimeScale(0)", ui, () => time.TimeScale(0));
        Btn("TimeManager.TimeScale(1)", ui, () => time.TimeScale(1));

        Obj("StoreManager").AddComponent<StoreManager>();
        UI_StoreButton storeButton = Obj("UI_StoreButton", ui).AddComponent<UI_StoreButton>();
        // All three store scripts animate the same store menu Animator as MenuButtonManager.
        storeButton._coinManager = coins; storeButton.storeAnim = menu.storeMenuAnim;
        Btn("UI_StoreButton.OpenStore", ui, storeButton.OpenStore);
        UI_StoreButton1 storeButton1 = Obj("UI_StoreButton1", ui).AddComponent<UI_StoreButton1>();
        storeButton1.storeAnim = menu.storeMenuAnim;
        Btn("UI_StoreButton1.OpenStore", ui, storeButton1.OpenStore);
        UI_StoreExit storeExit = Obj("UI_StoreExit", ui).AddComponent<UI_StoreExit>();
        storeExit.storeAnim = menu.storeMenuAnim;
        Btn("UI_StoreExit.ExitStore", ui, storeExit.ExitStore);
        Button purchaseButton = Btn("UI_PurchaseButton.Purchase", ui);
        UI_PurchaseButton purchase = On<UI_PurchaseButton>(purchaseButton);
        purchaseButton.onClick.AddListener(purchase.Purchase);
        // The purchase is keyed by the string "coin_xsmall". The price and amount labels are
        // separate Text objects.
        purchase.buttonID = "coin_xsmall"; purchase._priceLabel = Txt("PriceLabel", ui); purchase._amountLabel = Txt("AmountLabel", ui);
        UI_DebitItem debit = Obj("UI_DebitItem", ui).AddComponent<UI_DebitItem>();
        // Always debits 25.
        Btn("UI_DebitItem.DebitButtonTest(25)", ui, () => debit.DebitButtonTest(25));

        // Start and end of a run.
        GameObject startMenuObj = Ui("StartMenuPanel", ui);
        Button startButton = Btn("UI_StartGame.StartGame", ui);
        UI_StartGame startGame = On<UI_StartGame>(startButton);
        startButton.onClick.AddListener(startGame.StartGame);
        startGame.anim = menu.startMenueAnim; startGame.endGameAnim = menu.endMenuAnim;
        // The start button and the return button drive the same start and end menu Animators as
        // MenuButtonManager.
        startGame.playButtonPhase = "start"; startGame.startMenuObj = startMenuObj;
        Button returnButton = Btn("UI_ReturnMenu.ReturnMainMenu", ui);
        UI_ReturnMenu returnMenu = On<UI_ReturnMenu>(returnButton);
        returnButton.onClick.AddListener(returnMenu.ReturnMainMenu);
        returnMenu.anim = menu.startMenueAnim; returnMenu.endAnim = menu.endMenuAnim;
        // Return also reaches GameManager directly, not only through the menus.
        returnMenu.animContinue = menu.continueMenuAnim; returnMenu.manager = manager;

        // Share and the other games list.
        Share share = Obj("Share", ui).AddComponent<Share>();
        // Share receives the start menu to disable and the capture score label to enable.
        share.objectsToDisable = new[] { menu.startMenueAnim.gameObject };
        share.objectsToEnable = new[] { scores.captureScoreText.gameObject };
        Btn("Share.share", ui, share.share);
        ShareButton shareButton = Obj("ShareButton", ui).AddComponent<ShareButton>();
        Btn("ShareButton.ButtonDown", ui, shareButton.ButtonDown);
        AppListUI appListUi = Obj("AppListUI", ui).AddComponent<AppListUI>();
        appListUi.appNameText = Txt("AppName", ui);
        appListUi.iconImage = Ui("AppIcon", ui).AddComponent<RawImage>();
        Btn("AppListUI.onClick", ui, appListUi.onClick);
        Obj("ConnectApi").AddComponent<ConnectApi>();
        // The app-list URL is the one Boot was given, passed on unchanged.
        Obj("AppList").AddComponent<AppList>().url = appListUrl;
        UI_facebook facebook = Obj("UI_facebook", ui).AddComponent<UI_facebook>();
        Btn("UI_facebook.GotoURL", ui, facebook.GotoURL);

        // Designer tools, as they sit in the editor.
        GameObject designer = Obj("Designer");
        designer.AddComponent<Grid>();
        designer.AddComponent<MouseDebug>();
        // The container tool is limited to "spike", "wall" and "coin", and the cube tool to
        // "cube", "sphere" and "capsule". Every one of these tags is defined in Settings.
        designer.AddComponent<ContainerManager>().TagsOfProps = new[] { "spike", "wall", "coin" };
        CubeManager cubes = designer.AddComponent<CubeManager>();
        cubes.tagsOfProps = new[] { "cube", "sphere", "capsule" };
        // A bare tagged object turned into the cube template, with no renderer or collider.
        cubes.cubePrefab = Engine.MakePrefab(new GameObject("Cube") { tag = "cube" });
        Obj("BlueContainerItem", designer.transform).AddComponent<ContainerItem>().ContainerType = ContainerType.Blue;
        Obj("RedContainerItem", designer.transform).AddComponent<ContainerItem>().ContainerType = ContainerType.Red;
        // Its rectangle covers x 540 to 740 and y 310 to 410. It does not contain (640, 540) or
        // (640, 180), the points where Click aims at the touch areas.
        Image masked = Img("MaskedImage", ui, 640f, 360f, 200f, 100f);
        // The sprite's texture matches the image's 200 × 100 size, with its pivot at the centre.
        masked.sprite = UnityEngine.Sprite.Create(new Texture2D(200, 100), new Rect(0f, 0f, 200f, 100f), new Vector2(0.5f, 0.5f));
        masked.gameObject.AddComponent<RaycastMask>();

        // GameManager's wiring.
        manager.builder = builder; manager.playerState = state;
        manager.playerBlue = (PlayerBlue)blue.player; manager.playerRed = (PlayerRed)red.player;
        manager.scoreManager = scores; manager.coinManager = coins; manager.menuManager = menu;
        manager.parallaxManager = parallaxManager; manager.parallaxFxManager = parallaxFx; manager.hsManager = hs;
        // Both grid tiles and both dust panels reach GameManager as separate first and second
        // fields.
        manager.gridManager = gridTiles[0]; manager.gridManagerS = gridTiles[1];
        manager.DustFxManager = dust[0]; manager.DustFxManagerS = dust[1];
        manager.adManager = ads; manager.bluePlatformController = blue.platform; manager.redPlatformController = red.platform;
        manager.blueLight = blue.light; manager.redLight = red.light; manager.musicloop = sound.mainLoop;
        manager.continueMenuAnim = menu.continueMenuAnim; manager.disableButtonImageTime = 5f; manager.interAdCycle = 60f;
        // This closes the loops back to GameManager and the ad controller for scripts that were
        // created before them.
        ads.gmanager = manager; continueCoin.manager = manager; videoAd.adcontrol = ads;

        // The spike passed to the tutorial track is the SingleRedSpike prefab, which each
        // container copied from the template, so this needs BuildContainers to have run.
        BuildTutorialTrack(menu, blue, red, dynamics, builder.startContainerList[0].GetComponent<ContainerID>().singleRedSpikePrefab);
    }

    static Runner MakeRunner(bool isBlue, Transform straight, Transform reverse, CamZoomFx zoom, GameData data)
    {
        string color = isBlue ? "Blue" : "Red";
        // Blue starts at y 1 on "collisiOn", which meets "ground", "hazard" and "Default". Red
        // starts at y -1 on "collisiOff", which meets only "ground". Each runner gets its own tag.
        GameObject go = Obj("Player" + color, null, 0f, isBlue ? 1f : -1f, isBlue ? "collisiOn" : "collisiOff", isBlue ? "playerBlue" : "playerRed");
        // Worked through: blue feels -30 × 1 and falls onto the middle strip's top face at 0.5.
        // Red feels -30 × -1 = +30 and rises onto its underside at -0.5.
        Body(go, false, isBlue ? 1f : -1f);
        Runner r = new Runner();
        Box(go, 1f, 1f, false);
        go.AddComponent<Animator>();
        PlayerID p = r.player = isBlue ? (PlayerID)go.AddComponent<PlayerBlue>() : go.AddComponent<PlayerRed>();
        p.playerID = isBlue ? PlayerID.IDofPlayer.blue : PlayerID.IDofPlayer.red;
        // At the lower edge of the 1 × 1 box, in the runner's own local space.
        p.groundCheck = Obj("groundCheck", go.transform, 0f, -0.5f).transform;
        // Only the "ground" layer counts for the ground check.
        p.groundLayer = LayerMask.GetMask("ground");
        p.squareRenderer = Sprite("Square", go.transform);
        // The square's Animator shares the Square sprite's object.
        p.SquareAnim = p.squareRenderer.gameObject.AddComponent<Animator>();
        p.glowRenderer = Sprite("Glow", go.transform);
        p.straightPLatform = straight; p.reversePlatform = reverse;
        p.zoom = zoom; p.gameData = data;
        p.deathSquares = Particles("DeathSquares", go.transform);
        p.changeGravityParticle = Particles("ChangeGravityFx", go.transform);
        p.runParticle = Particles("RunFx", go.transform, true, true);
        // Each runner gets its own set of prefabs, named after its colour, for example
        // "BlueBloodFx".
        p.bloodParticle = Effect(color + "BloodFx"); p.triangleSpark = Effect(color + "TriangleSparkFx");
        p.jumpDust = Effect(color + "JumpDustFx"); p.jumpSparkle = Effect(color + "JumpSparkleFx");
        p.gravityChangeDust = Effect(color + "GravityDustFx");

        PlatformController platform = r.platform = Obj(color + "Platform").AddComponent<PlatformController>();
        // The glows are placed at the heights of the runner's two surface markers, 0.5 and 4.5 for
        // blue, and start fully transparent.
        platform.straightGlow = Sprite("StraightGlow", platform.transform, 0f, straight.position.y);
        platform.reverseGlow = Sprite("ReverseGlow", platform.transform, 0f, reverse.position.y);
        platform.straightGlow.color = platform.reverseGlow.color = Color.clear;
        platform.glowColor = isBlue ? Color.blue : Color.red; platform.flashColor = Color.white; platform.flashTime = 0.1f;
        p._platform = platform;

        LightImpact light = r.light = Obj(color + "Light").AddComponent<LightImpact>();
        light.leftGlow = Obj("LeftGlow", light.transform); light.rightGlow = Obj("RightGlow", light.transform);
        light.player = go.transform; light.intersectionPoint = go.transform;
        // The light's vertical offset follows the runner's side of the middle strip.
        light.step = 10f; light.offDistance = 2f; light.yDifference = isBlue ? 0.5f : -0.5f;
        return r;
    }

    static ParticleSystem SwapEffect(string name)
    {
        // A two-level effect. The root carries CFX_AutodestructWhenNoChildren, and the child
        // "Sparks" carries the same CFX_AutoDestructShuriken that Effect uses.
        GameObject go = new GameObject(name);
        ParticleSystem p = go.AddComponent<ParticleSystem>();
        go.AddComponent<CFX_AutodestructWhenNoChildren>();
        GameObject sparks = new GameObject("Sparks");
        sparks.transform.SetParent(go.transform, false);
        sparks.AddComponent<ParticleSystem>();
        sparks.AddComponent<CFX_AutoDestructShuriken>();
        Engine.MakePrefab(go);
        return p;
    }

    static VirtualTouch VirtualTouchAt(string name, Transform parent, float y)
    {
        VirtualTouch v = Obj(name, parent).AddComponent<VirtualTouch>();
        // For example, the blue touch at y 3 has TopLeft at (-2, 4) and TopRight at (2, 2).
        v.topLeft = Obj("TopLeft", v.transform, -2f, y + 1f).transform;
        v.topRight = Obj("TopRight", v.transform, 2f, y - 1f).transform;
        v.touchParticle = Particles("TouchFx", v.transform);
        return v;
    }

    // ---- The level's containers and their hazards (pooled prefabs: a root with a child collider). ----

    static GameObject Hazard(string name, string rootTag, string colliderTag, float w, float h, bool circle = false, string colliderName = null)
    {
        // The root carries the prop tag that the level code sorts by. The child on "hazard"
        // carries the collider tag, so the recycler and the runners meet the child.
        GameObject root = new GameObject(name) { tag = rootTag };
        GameObject col = new GameObject(colliderName ?? name + "Collider") { tag = colliderTag, layer = L("hazard") };
        col.transform.SetParent(root.transform, false);
        // A circle's diameter is w, so the saws, built with w 1, get radius 0.5. h is used only
        // for boxes.
        if (circle) col.AddComponent<CircleCollider2D>().radius = w / 2f;
        else col.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        col.AddComponent<SpriteRenderer>();
        return Engine.MakePrefab(root);
    }

    /// <summary>
    /// The StaticEnemy goes on the first child, the collider object that Hazard made, not on the
    /// root.
    /// </summary>
    static StaticEnemy Saw(GameObject hazard) { StaticEnemy s = hazard.transform.GetChild(0).gameObject.AddComponent<StaticEnemy>(); s.saw = true; return s; }

    static GameObject Coin(string name)
    {
        // A single object with no child collider and the Default layer.
        GameObject go = new GameObject(name) { tag = "coin" };
        go.AddComponent<SpriteRenderer>();
        CoinID coin = go.AddComponent<CoinID>();
        coin.circleRadius = 0.6f;
        // Both masks hold only "collisiOn", blue's layer.
        coin.layerMask_player = coin.layerMask_hsPlayer = LayerMask.GetMask("collisiOn");
        coin.DestroyEffect = Effect(name + "Fx");
        return Engine.MakePrefab(go);
    }

    /// <summary>
    /// One row per container kind, in the same order as the kinds in BuildContainers. Each entry is
    /// "kind x y", with entries separated by ";" and words by single spaces: a double space gives
    /// an empty word that float.Parse rejects. For example, "single 20 1" adds (20, 1, 0) to
    /// SingleSpikePosList.
    /// </summary>
    static readonly string[][] layouts =
    {
        // very easy start
        new[] { "coin 8 1; coin 12 1; coin 16 2; coin 20 1; coin 24 -1; coin 28 1; coin 32 3", "coin 10 1; coin 14 1; coin 18 2; coin 26 1; coin 30 -3" },
        // start
        new[] { "single 20 1; coin 8 1; coin 12 3; coin 28 -1", "single 16 -1; single 30 1; coin 10 2; coin 22 -2", "spike 24 1; coin 8 1; coin 14 -1; coin 32 2" },
        // easy
        new[] { "spike 12 1; single 24 -1; wall 34 -1; coin 8 3; coin 18 -2; coin 28 1", "single 10 1; spike 20 -1; wall 30 1; coin 14 2; coin 26 -1",
            "spike 14 -1; single 22 1; coin 10 1; coin 18 3; coin 30 -3" },
        // moderate
        new[] { "istick 12 1; air 20 -1; wallinho 28 1; dynwall 34 -1; coin 8 1; coin 24 -2", "lstick 14 -1; short 22 1; spike 30 -1; coin 10 -1; coin 26 2",
            "wallinho 10 -1; istick 20 1; wall 30 -1; coin 16 1; coin 34 3" },
        // hard
        new[] { "saw 12 1; long 22 -1; zigzag 32 0; coin 8 2; coin 18 -3", "upside 14 0; saw 24 -4; long 32 1; coin 10 1; coin 28 -1",
            "zigzag 12 0; spike 22 1; saw 30 -1; coin 16 -2; coin 34 3" },
        // break
        new[] { "coin 10 1; coin 14 1; coin 18 1; coin 22 -1", "coin 12 2; coin 16 3; coin 20 2", "coin 8 -1; coin 16 1; coin 24 -1; coin 32 1" },
    };

    static void BuildContainers(LevelBuilder builder)
    {
        // The template holds the prefab references and lane values that every container copies. It
        // is never added to a list.
        ContainerID template = new GameObject("Template").AddComponent<ContainerID>();
        Engine.MakePrefab(template.gameObject);
        // spikePrefab and redSpikePrefab refer to the same prefab.
        template.spikePrefab = template.redSpikePrefab = Hazard("RedSpike", "spike", "spike", 1.5f, 1f);
        template.blueSpikePrefab = Hazard("BlueSpike", "spike", "spike", 1.5f, 1f);
        template.singleRedSpikePrefab = Hazard("SingleRedSpike", "singlespike", "spike", 0.6f, 1f);
        template.singleBlueSpikePrefab = Hazard("SingleBlueSpike", "singlespike", "spike", 0.6f, 1f);
        template.redLongSpikePrefab = Hazard("RedLongSpike", "longSpike", "spike", 3f, 1f);
        template.blueLongSpikePrefab = Hazard("BlueLongSpike", "longSpike", "spike", 3f, 1f);
        template.redWallPrefab = Hazard("RedWall", "wall", "wall", 0.8f, 4f);
        template.blueWallPrefab = Hazard("BlueWall", "wall", "wall", 0.8f, 4f);
        template.redDyamicWallPrefab = Hazard("RedDynamicWall", "dynamicWall", "wall", 0.8f, 2f);
        template.blueDyamicWallPrefab = Hazard("BlueDynamicWall", "dynamicWall", "wall", 0.8f, 2f);
        foreach (GameObject wall in new[] { template.redDyamicWallPrefab, template.blueDyamicWallPrefab })
        {
            // On each dynamic wall, the moving script sits on the collider child and moves at
            // speed 1.5.
            StaticEnemy moving = wall.transform.GetChild(0).gameObject.AddComponent<StaticEnemy>();
            moving.apkant = moving.apkantAlt = true; moving.apkantSpeed = 1.5f;
        }
        template.redLStickPrefab = Hazard("RedLStick", "LStick", "killer", 1.2f, 1.2f);
        template.blueLStickPrefab = Hazard("BlueLStick", "LStick", "killer", 1.2f, 1.2f);
        template.redIstickPrefab = Hazard("RedIStick", "IStick", "killer", 0.4f, 1.6f);
        template.blueIStickPrefab = Hazard("BlueIStick", "IStick", "killer", 0.4f, 1.6f);
        template.redAirWallPrefab = Hazard("RedAirWall", "wall", "wall", 0.6f, 1.2f);
        template.blueAirWallPrefab = Hazard("BlueAirWall", "wall", "wall", 0.6f, 1.2f);
        template.redShortWallPrefab = Hazard("RedShortWall", "shortWallHole", "wall", 0.6f, 1f);
        template.blueShortWallPrefab = Hazard("BlueShortWall", "shortWallHole", "wall", 0.6f, 1f);
        template.redWallinhoPrefab = Hazard("RedWallinho", "wallinho", "wallSpike", 0.5f, 0.6f);
        template.blueWallinhoPrefab = Hazard("BlueWallinho", "wallinho", "wallSpike", 0.5f, 0.6f);
        template.simpleSawPrefab = Hazard("SimpleSaw", "simplesaw", "killer", 1f, 1f, true, "saw");
        Saw(template.simpleSawPrefab);
        template.zigZagSawPrefab = Hazard("ZigZagSaw", "zigzagsaw", "killer", 1f, 1f, true, "saw");
        StaticEnemy zigzag = Saw(template.zigZagSawPrefab);
        // The zigzag saw's range, -4 to 4, matches the top and bottom lane positions set below.
        zigzag.dynamicSaw = true; zigzag.minY = -4f; zigzag.maxY = 4f;
        // All three saw fields point at one simple-saw prefab.
        template.redSawPrefab = template.blueSawPrefab = template.simpleSawPrefab;
        template.upSideDownPrefab = Hazard("UpSideDown", "upsidedown", "spike", 0.6f, 3f);
        template.blueCoinPrefab = Coin("BlueCoin");
        template.redCoinPrefab = Coin("RedCoin");
        // The lanes, from top to bottom, are 4, 1, -1 and -4.
        template.topYPos = 4f; template.topMiddleYPos = 1f; template.bottomMiddleYPOs = -1f; template.bottomYPos = -4f;
        template.wallPosition = 2.5f; template.dynamicWallPosition = 2.5f; template.longSpikePosition = 1f;

        List<GameObject>[] lists = { builder.veryEasyStartContainerList, builder.startContainerList, builder.easyContainerList,
            builder.moderateContainerList, builder.hardContainerList, builder.breakContainerList };
        string[] kinds = { "VeryEasyStart", "Start", "Easy", "Moderate", "Hard", "Break" };
        // With two to three layouts per kind, this builds 17 containers. Only the very-easy start
        // kind (k 0) takes StartPoint's position, and only it and the break kind (k 5) set
        // createAllCoins.
        for (int k = 0; k < kinds.Length; k++)
            for (int i = 0; i < layouts[k].Length; i++)
                lists[k].Add(Container(kinds[k] + "Container" + i, template, k == 0 ? builder.startPoint.position : Vector3.zero, layouts[k][i], k == 0 || k == 5));
        // Each of these four lists starts with one entry, -1. The very-easy start list and the
        // start list get none.
        foreach (List<int> used in new[] { builder.easyContainerListUsed, builder.moderateContainerListUsed, builder.hardContainerListUsed, builder.breakContainerListUsed })
            used.Add(-1);
    }

    /// A container prefab: ContainerID with the template's prefabs and lanes, the layout's position lists, and the
    /// children "Base", "_NewContainerPosition" (where the next one goes) and "_AddContainer" (the trigger).
    static GameObject Container(string name, ContainerID template, Vector3 at, string layout, bool allCoins)
    {
        GameObject root = new GameObject(name);
        root.transform.position = at;
        new GameObject("Base").transform.SetParent(root.transform, false);
        // At local x 40, one ContainerLength from the root.
        Obj("_NewContainerPosition", root.transform, ContainerLength);
        // At the container's start, on "container", so only "sensor" objects such as GameManager
        // and LaneChanger meet it.
        GameObject add = Obj("_AddContainer", root.transform, 0f, 0f, "container", "addContainer");
        Box(add, 1f, 10f, true);
        ContainerID id = root.AddComponent<ContainerID>();
        // Copies every public field from the template except the position lists, GameObject arrays
        // and PropList. Each container therefore shares the template's prefabs and lane values but
        // keeps lists of its own. Those lists must already exist on a new ContainerID for the Add
        // calls below.
        foreach (FieldInfo f in typeof(ContainerID).GetFields())
            if (f.FieldType != typeof(List<Vector3>) && f.FieldType != typeof(GameObject[]) && f.Name != "PropList") f.SetValue(id, f.GetValue(template));
        // Set after the copy, so the template's value does not replace it.
        id.createAllCoins = allCoins;
        foreach (string item in layout.Split(';'))
        {
            string[] p = item.Trim().Split(' ');
            // The numbers are parsed with the invariant culture, so "-1" and "0.5" read the same
            // whatever the machine's locale.
            Vector3 pos = new Vector3(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture), 0f);
            // A kind not listed here is skipped without error.
            switch (p[0])
            {
                case "spike": id.SpikePosList.Add(pos); break;
                case "single": id.SingleSpikePosList.Add(pos); break;
                case "wall": id.WallPosList.Add(pos); break;
                case "dynwall": id.DynamicWallPosList.Add(pos); break;
                case "long": id.LongSpikePosList.Add(pos); break;
                case "lstick": id.LStickPosList.Add(pos); break;
                case "istick": id.IStickPosList.Add(pos); break;
                case "air": id.AirWallPosList.Add(pos); break;
                case "short": id.ShortWallWithHolePosList.Add(pos); break;
                case "wallinho": id.WallinhoPosList.Add(pos); break;
                case "zigzag": id.ZigZagSawPosList.Add(pos); break;
                case "upside": id.UpSideDownPosList.Add(pos); break;
                case "saw": id.SimpleSawPosList.Add(pos); break;
                case "coin": id.CoinPosList.Add(pos); break;
            }
        }
        return Engine.MakePrefab(root);
    }

    // ---- The tutorial track, in both scenes: from x -190, where a first launch puts the runners, to 0. ----

    static void BuildTutorialTrack(MenuButtonManager menu, Runner blue, Runner red, GameDynamicsManager dynamics, GameObject spike)
    {
        // The tutorial manager shares the game's dynamics manager.
        TutorialManager tutorialManager = Obj("TutorialManager").AddComponent<TutorialManager>();
        tutorialManager.gameDynamics = dynamics;
        Transform track = Obj("TutorialTrack").transform;
        // A jump prompt, a spike its jump clears, then a spike to jump alone: a death there goes back before the prompt.
        Prompt(track, "JumpPrompt", -180f, TutorialID._Direction._Up);
        foreach (float x in new[] { -179f, -165f })
            Object.Instantiate(spike, new Vector3(x, 1f, 0f), Quaternion.identity).transform.SetParent(track, true);
        Prompt(track, "SwapPrompt", -150f, TutorialID._Direction._Down);
        Trigger(track, "TouchButtonActivate", -130f).AddComponent<TouchButtonActivate>();
        // These two triggers are 50 apart. Their order along x is the order in which the runner
        // reaches them.
        Trigger(track, "TouchDeactivate", -80f).AddComponent<TouchDeactivate>();
        SceneManager end = Trigger(track, "TutorialEnd", -20f).AddComponent<SceneManager>();
        // The end trigger at -20 loads the scene named "Game" and is handed the menu and both
        // runners.
        end.loadScene = "Game"; end.menu = menu; end.pblue = (PlayerBlue)blue.player; end.rplayer = (PlayerRed)red.player;
        end.startSignAnim = Anim("StartSign", menu.transform);
    }

    static GameObject Trigger(Transform track, string name, float x)
    {
        // A trigger 10 units high on the Default layer. Blue's layer and GameManager's "sensor"
        // meet it, while red's "collisiOff" does not.
        GameObject go = Obj(name, track, x);
        Box(go, 1f, 10f, true);
        return go;
    }

    /// A critical stop that halts blue and shows the prompt of its direction.
    static void Prompt(Transform track, string name, float x, TutorialID._Direction direction)
    {
        TutorialID prompt = Trigger(track, name, x).AddComponent<TutorialID>();
        // Both flags are set on every prompt. Only the direction differs between the jump prompt
        // and the swap prompt.
        prompt.stopblue = true; prompt.critcalStop = true; prompt.direction = direction;
    }
}
