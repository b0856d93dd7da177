/*
 * Runs the game as a state machine on the static GameState, which Update dispatches on every
 * frame; GameDynamicsManager reads the same static state, Season_Time and Show_Tutorial. Awake
 * enters MAINMENU, or START in the Tutorial scene, and START sets up both players and switches to
 * PLAYING. When the state becomes DEATHACTION, a coroutine halts the players and moves on to
 * DEATH. DEATH fills the end screen and enables the continue options, then WAITFORCONTINUE
 * rebuilds the level once and waits for either a coin payment or a rewarded ad. Paying or
 * finishing the ad leads to CONTINUE, which resumes play, while an unfinished ad returns to
 * MAINMENU.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public enum GameStateManager{PLAYING, DEATH, DEATHACTION, RESTART ,WAITFORCONTINUE,WaitTest ,CONTINUE, IAPSTATE, MAINMENU, START,TUTORIAL,TUTORIALDEATH};
	/// <summary>
	/// This is static, so every script shares one current state; stateOfGame mirrors it each frame.
	/// </summary>
	public static GameStateManager GameState;

    public GameStateManager stateOfGame;
    public float gameSpeed;
    public static int Level_Hardness;
	public static float Game_Time;
	public static float Season_Time;
	public static float Game_Distance;
    public static float Game_Score;
    public float Game_Total_Score;
    public static float High_Score;
    public static bool Show_Tutorial;
    public static float speedOfPlayer;

    public LevelBuilder builder;
    private bool jobsDone;
    public bool tutorialActive;
    Vector3 lastDeadPos;
    public int easyContainers;
    public int moderateContainers;
    public int hardContainers;
	public bool inContinueMenu;

	/// <summary>
	/// Counts the containers added through the trigger.
	/// </summary>
	int addNum;

	public PlayerState playerState;
    public PlayerBlue playerBlue;
	public PlayerRed playerRed;

    public ScoreManager scoreManager;
    public CoinManager coinManager;
    public MenuButtonManager menuManager;	
	public ParallaxManager parallaxManager;
	public ParallaxFXManager parallaxFxManager;
    public HighScoreFxManager hsManager;
    public GridBehaviour gridManager;
    public GridBehaviour gridManagerS;
    public SimpleShift DustFxManager;
    public SimpleShift DustFxManagerS;

    public adController adManager;
    public PlatformController bluePlatformController;
    public PlatformController redPlatformController;
    public LightImpact blueLight;
	public LightImpact redLight;
	public AudioSource musicloop;
	
	public bool buttonsDisabled;
	public float disableButtonImageTime;

    //continue menu
    public  Animator continueMenuAnim;
    public  int CoinAmount;
    /// <summary>
    /// Doubles after each coin continue and goes back to 25 on main menu setup, so a run costs 25,
    /// then 50, then 100.
    /// </summary>
    public  int requiredCoinForContinue;
    public  bool isCoinUsed;
    public  bool startWatch;
    /// <summary>
    /// Once set, the video continue button stays off for later deaths until the main menu is set up
    /// again.
    /// </summary>
    public  bool watcheAtThisSession;
    public  bool onMainMenu;
    /// <summary>
    /// Stays true until the first death is handled, which decides whether the end menu, the start
    /// container and level cleanup run.
    /// </summary>
    private bool firstGame;
    public  bool deathAction;
    public  bool mainMenuintilazied;
    public  bool continueMenuInitilazied;
    public  float temptime;
    public  bool temshow;
    public  bool deletePrefs;
    public  float interAdTime;
    public  float interAdCycle;
    public  bool interAdShowed;
    public  bool canShowInterAD;



	void Awake()
	{
         Application.targetFrameRate = 60;
        Level_Hardness = 1;
        
        // The tutorial shows unless the stored "tutorial" pref is exactly "dontshow".
        if (PlayerPrefs.GetString("tutorial") != "dontshow")
        {
            GameManager.Show_Tutorial = true;
            playerBlue._showTutorial = true;
            playerRed._showTutorial = true;
            menuManager.DisableTouchBlockImages();
        }
        else
        {
            GameManager.Show_Tutorial = false;
            menuManager.DisableTouchBlockImages();
            playerBlue._showTutorial = false;
            playerRed._showTutorial = false;
        }
        lastDeadPos = Vector3.zero;
           
		GameState = GameStateManager.MAINMENU;
		easyContainers = builder.easyContainerList.Capacity;
		moderateContainers = builder.moderateContainerList.Capacity;
		hardContainers = builder.hardContainerList.Capacity;
		Game_Time = 0;
		Game_Distance = 0;
        requiredCoinForContinue = 25;
        firstGame = true;
		inContinueMenu = false;
		menuManager.DisableJumpButtons();
        onMainMenu = true;
        deathAction = false;
        // onMainMenu is true here, so InitGame takes its first-game branch.
        InitGame(onMainMenu);
        if (Application.loadedLevelName == "Tutorial")
        {
            tutorialActive = true;
            GameState = GameManager.GameStateManager.START;
        }
        else
            tutorialActive = false;
        gameSpeed = 7f;
        speedOfPlayer = gameSpeed;
       
	}

	void Update()
	{
		Game_Time = Time.time;
        stateOfGame = GameState;
        if (GameState == GameStateManager.PLAYING)
        {
            Game_Score = Game_Distance;
            Season_Time += Time.deltaTime;
            temptime = Season_Time;
            // This runs once per run after disableButtonImageTime seconds of play, but not in the
            // tutorial; buttonsDisabled is cleared again by main menu setup.
            if (!buttonsDisabled && Season_Time > disableButtonImageTime && !Show_Tutorial)
            {
                buttonsDisabled = true;
                MenuButtonManager.instance_.DisableUpButton();
                MenuButtonManager.instance_.DiasbleDownButton();
            }
          
        }

		else if (GameState == GameStateManager.DEATHACTION)
		{
            // The deathAction flag keeps the death handling from restarting on each frame that the
            // state stays DEATHACTION; it is cleared on the next WAITFORCONTINUE frame.
            if (!deathAction)
            {
                firstGame = false;
                deathAction = true;
                AchievmentManager.instance_.dieCount++;
                StartCoroutine(DeathAction());
                adController.Instance.endGameShowInterstitial();               
            }         
		}

		else if (GameState == GameStateManager.DEATH)
		{
            
            // This runs for exactly one frame, because the block ends by switching to
            // WAITFORCONTINUE.
            InitStart("death");
            bool hasCoinAmount = false;
            bool isThereVideo = false;
            
            if (CheckCoinAmount())
            {
                hasCoinAmount = true;
                menuManager.continueCoin.EnableContinuehButton();                
            }                
            else
                menuManager.continueCoin.DisableButton();


           // The video button stays available only if an ad is ready and no rewarded ad was used
           // since the main menu was last set up.
           if (CheckAvailableVideoAd() && !watcheAtThisSession)
            {
                isThereVideo = true;
            }
            else
                menuManager.videoButtonID.DisableButton();

            GameState = GameStateManager.WAITFORCONTINUE;
		}

        else if (GameState == GameStateManager.WAITFORCONTINUE)
        {
            musicloop.Pause();
            deathAction = false;
           
            
            // jobsDone makes the rebuild happen once per death, while the rest of this block
            // repeats every frame.
            if (!jobsDone)
            {
                DoWaitJobs();
            }
           
            // continue stuff
            if (!startWatch)
            {
                // DebitCoin switches the state to CONTINUE, so the payment happens on a single
                // frame.
                if (isCoinUsed && !startWatch)
                {                  
                    DebitCoin();                    
                }
                // After the ad starts, startWatch sends later frames to WatchAd, which polls the
                // ad state until it resolves.
                if (menuManager.videoButtonID.watchingAd && !startWatch)
                {
                    adManager.ShowIncentivizedAd();
                    startWatch = true;
                }
            }           
            else
            {
                WatchAd(adManager.AdState);
            }
           

        }

		else if (GameState == GameStateManager.CONTINUE)
		{
			Debug.Log("continue bitch");
            InitContinue();
            musicloop.UnPause();
		}

        else if (GameState == GameStateManager.START)
        {
            // Clears the exit flag left by the previous continue or ad, so the continue menu can
            // open again.
            continueMenuAnim.SetBool("exit", false);
            GameManager.Level_Hardness = 1;

            if (GameManager.Show_Tutorial)
            {
                Debug.Log("show tutorial " + GameManager.Show_Tutorial);
                InitFxs();
                menuManager.EnabledTouchBlockImages();
            }
            else
                menuManager.DisableTouchBlockImages();
            
            menuManager.EnableJumpButtons();
            menuManager.EnableScoreCoin();
            adManager.FetchIncentivizedAd();
            // The state changes before the setup below finishes, so the next frame already runs
            // the PLAYING block.
            GameState = GameStateManager.PLAYING;
            blueLight.close = true;
            redLight.close = false;
            blueLight.inGame = true;
            redLight.inGame = true;
            playerState.currentState = PlayerState.State.Blue;
            playerBlue.Init();
            playerRed.Init();
            SetXPos();
            // starter apartment container
            Debug.Log("Add very Easy Container");
            // The first game gets no starting container.
            if(!firstGame)
                builder.AddStartContainer("veryEasyStart");
            bluePlatformController.active = true;
            redPlatformController.active = true;
            redPlatformController.ActiveGlow();
            
        }
        else if (GameState == GameStateManager.MAINMENU)
		{
            menuManager.videoAdButton.enabled = true;
            

            // mainMenuintilazied makes the setup run once per visit; death setup clears it so the
            // next return to the menu runs it again.
            if (!mainMenuintilazied)
            {
                InitStart("mainmenu");
                // Leftover level pieces are destroyed only after a real game, and only if the
                // builder has children.
                if (builder.transform.childCount > 0 && !firstGame)
                {
                    builder.DestroyChildren();
                }
            }
            speedOfPlayer = gameSpeed;
        }
                
        if (Input.GetKeyUp (KeyCode.Escape))
		{
			// Escape quits from the main menu; from any other state it reloads scene 0.
			if (GameState == GameStateManager.MAINMENU)
			{
				Application.Quit();

			}
			else
				Application.LoadLevel (0);

			return;
		}

	}

	
	/// <summary>
	/// Each container trigger the manager touches adds the next container and rates difficulty by
	/// distance: under 150 gives 1, 150 to 550 gives 2, and above 550 gives 3, so a distance of 300
	/// gives level 2.
	/// </summary>
	void OnTriggerEnter2D(Collider2D triggerObj)
	{
		if (triggerObj.gameObject.tag == "addContainer")
		{
			builder.AddContainer(triggerObj);
			addNum += 1;

			if (Game_Distance < 150)
				Level_Hardness = 1;
			else if (Game_Distance <= 550)
				Level_Hardness = 2;
			else if (Game_Distance > 550)
				Level_Hardness = 3;
		}
	}

	
	/// <summary>
	/// Both branches kill the players and switch off the platforms and lights. Only the first game
	/// places them at the start, while a later call records a respawn point 15 units past blue and
	/// chooses WAITFORCONTINUE or RESTART by whether the continue cost is affordable.
	/// </summary>
	void InitGame(bool firstGame)
	{
		
        if (firstGame)
        {
            requiredCoinForContinue = 25;

			playerBlue.Dead();
			playerRed.Dead();

			bluePlatformController.active = false;
			blueLight.inGame = false;
			redLight.inGame = false;
			redPlatformController.active = false;

			inContinueMenu = false;
			SetInitialPos();
        }
        else
        {

            playerBlue.Dead();
            playerRed.Dead();

            bluePlatformController.active = false;
            blueLight.inGame = false;
            redLight.inGame = false;
            redPlatformController.active = false;

            lastDeadPos.x = playerBlue.transform.position.x+15;

            if (CoinManager.istance.hasCoin(requiredCoinForContinue))
            {
                GameState = GameStateManager.WAITFORCONTINUE;
            }
            else
            {
                GameState = GameStateManager.RESTART;
                Debug.Log("----restartininit--------");
            }
        }
	}

    /// <summary>
    /// Clears the level and rebuilds it from lastDeadPos, so a continue respawns past the death
    /// point; for a death at x = 120, the rebuild starts at 135.
    /// </summary>
    void DoWaitJobs()
    {
        bluePlatformController.active = false;
        redPlatformController.active = false;
        blueLight.close = true;
        redLight.close = true;
        continueMenuAnim.SetBool("menuon", true);
        continueMenuAnim.SetBool("exit", false);

        builder.DestroyChildren();
        builder.AddFromPoint(lastDeadPos);

        jobsDone = true;
    }

	IEnumerator Wait()
	{
		yield return new WaitForSeconds(2);
	}

	/// <summary>
	/// The players stop at once, and DEATH follows one frame later.
	/// </summary>
	IEnumerator DeathAction()
	{
		playerBlue.speed = 0;
		playerRed.speed = 0;

		yield return null;

		GameState = GameStateManager.DEATH;
	}

	/// <summary>
	/// Polls every frame until a coin payment, an ad-continue flag or a return to the main menu,
	/// then resumes play in the first two cases and resets all the continue flags.
	/// </summary>
	IEnumerator WaitForContinue()
	{
		while(!isCoinUsed && !adManager.continueWithAd && GameState != GameStateManager.MAINMENU)
		{
			yield return null;
		}

		if (isCoinUsed)
		{
            GameState = GameStateManager.CONTINUE;
			CoinManager.istance.debitCoin(requiredCoinForContinue);
            requiredCoinForContinue *= 2;
		}
		else if (adManager.videocomplete)
		{
			GameState = GameStateManager.CONTINUE;
			adManager.canWatch = false;
		}
		adManager.continueWithAd = false;
        isCoinUsed = false;
		inContinueMenu = false;
        jobsDone = false;
	}

	public void RefreshMenuInfo()
	{
	}

	/// <summary>
	/// Aligns red's x with blue's so both lanes restart side by side; the y values are left alone.
	/// </summary>
	void SetXPos()
	{
		Vector3 playerBluePos = playerBlue.transform.position;
		Vector3 playerRedPos  = playerRed.transform.position;

		playerRedPos.x = playerBluePos.x;
		playerRed.transform.position = playerRedPos;
	}

	/// <summary>
	/// Blue is placed at y = 1 and red at y = -1. The x is -190 when the tutorial will show and 0
	/// otherwise, which gives (-190, 1) and (-190, -1) for a tutorial run.
	/// </summary>
	void SetInitialPos()
	{
		Vector3 initialPos = Vector3.zero;
		if (PlayerPrefs.GetString("tutorial") != "dontshow")
		{
			initialPos.x = -190;
		}
		else
		{
			initialPos.x = 0;
		}
		initialPos.y = 1;
		playerBlue.transform.position = initialPos;

		initialPos.y = -1;
		playerRed.transform.position = initialPos;

	}

    /// <summary>
    /// The parallax shift waits 0.2 seconds in a coroutine, while the grid, dust and high-score
    /// effects reset at once.
    /// </summary>
    public void InitFxs()
    {

        if (Show_Tutorial)
        {
            StartCoroutine(InitParallaxLayers(0f));
        }
        else
        {
            StartCoroutine(InitParallaxLayers(0f));
        }
        gridManager.InitGridPos();
        DustFxManager.InitObjPos();
        gridManagerS.InitGridPos();
        DustFxManagerS.InitObjPos();
        hsManager.InitHsFX();
    }
    void InitGroundNeons()
    {
        bluePlatformController.active = false;
        blueLight.inGame = false;
        redLight.inGame = false;
        redPlatformController.active = false;
        inContinueMenu = false;      
    }

    IEnumerator InitParallaxLayers(float shift)
    {
        yield return new WaitForSeconds(0.2f);
        parallaxFxManager.ShiftController(shift);
    }

    /// <summary>
    /// Setting MAINMENU lets the next Update run the one-time menu setup if mainMenuintilazied is
    /// false.
    /// </summary>
    public void ReturnMainMenu()
    {
        GameState = GameStateManager.MAINMENU;
        adManager.continueWithAd = false;
        InitFxs();
        builder.DestroyChildren();
        menuManager.EndMenu(false);
        Debug.Log("direkct to mainmane");
    }

    /// <summary>
    /// This resets the continue flags and the ad state to Wait before resuming. Play then restarts
    /// like START, but without fetching an ad or adding a starting container.
    /// </summary>
    void InitContinue()
    {
        isCoinUsed = false;
        jobsDone = false;
        adManager.AdState = adController.VideoAdState.Wait;
        startWatch = false;
        continueMenuAnim.SetBool("menuon", false);
        continueMenuAnim.SetBool("exit", true);
        menuManager.EnableJumpButtons();
        GameState = GameStateManager.PLAYING;
        blueLight.close = true;
        redLight.close = false;
        blueLight.inGame = true;
        redLight.inGame = true;
        playerState.currentState = PlayerState.State.Blue;
        playerBlue.Init();
        playerRed.Init();
        SetXPos();
        bluePlatformController.active = true;
        redPlatformController.active = true;
        redPlatformController.ActiveGlow();
    }

    /// <summary>
    /// Both states end by killing the players and switching off the platforms and lights. In
    /// "death", the recorded respawn point is blue's x plus 15.
    /// </summary>
    void InitStart(string state)
    {
        if (state == "mainmenu")
        {

            requiredCoinForContinue = 25;

            GameManager.Level_Hardness = 1;
            InitFxs();
            SetInitialPos();

            scoreManager.UpdateHsText();
            scoreManager.SetTotalScore();
            menuManager.videoButtonID.InitWatchButton();
            buttonsDisabled = false;
            if (!GameManager.Show_Tutorial)
            {
                // Outside the tutorial, the dynamics switch to normal-game timing, since
                // GameDynamicsManager reads these values every frame.
                PlayerState.instance_.dynamicManager.tutorialModeOn = false;
                PlayerState.instance_.dynamicManager.timeForAcceleration = PlayerState.instance_.dynamicManager.timeForAccelerationGame;
                PlayerState.instance_.dynamicManager.timeForMaxValues = PlayerState.instance_.dynamicManager.timeForMaxValuesGame;
            }
            deathAction = false;
            // Season_Time goes back to 0 here and nowhere else, so a continued run keeps its
            // elapsed time and its ramp progress.
            Season_Time = 0;
            if (!firstGame)
            {
                Debug.Log("endmenu");
                if (!ScoreManager.instance_.madeHighScore)
                {
                    menuManager.EndMenu(false);
                    ScoreManager.instance_.madeHighScore = false;
                }
                else
                {
                    menuManager.EndMenu(true);
                }
                

            }

            if (!musicloop.isPlaying)
                musicloop.UnPause();

            mainMenuintilazied = true;
            watcheAtThisSession = false;
            menuManager.DisableScoreCoin();


        }
        else if (state == "death")
        {
            scoreManager.SetHighScore();
            menuManager.DisableJumpButtons();
       
            menuManager.endCurrentScore.text = scoreManager.GetCurrentScore().ToString();
            menuManager.endHighScore.text = scoreManager.GetHighScore().ToString();

            menuManager.endCoinText.text = coinManager.getCoinCount().ToString();
            coinManager.CoinText(requiredCoinForContinue);
            jobsDone = false;
            mainMenuintilazied = false;
            lastDeadPos.x = playerBlue.transform.position.x + 15;

        }
        playerBlue.Dead();
        playerRed.Dead();
        InitGroundNeons();
    }

    bool CheckAvailableVideoAd()
    {
        return adManager.CheckAd();
    }

    /// <summary>
    /// hasCoin is called twice, once for the log and once for the result, and both read the same
    /// stored balance.
    /// </summary>
    bool CheckCoinAmount()
    {
        Debug.Log("coin amount " + CoinManager.istance.hasCoin(requiredCoinForContinue));
        return CoinManager.istance.hasCoin(requiredCoinForContinue);
    }

    /// <summary>
    /// The state changes before the debit, and the cost doubles whether or not the debit succeeds.
    /// </summary>
    void DebitCoin()
    {
        GameState = GameStateManager.CONTINUE;
        CoinManager.istance.debitCoin(requiredCoinForContinue);
        requiredCoinForContinue *= 2;
        Debug.Log("debit coin");
    }

    /// <summary>
    /// Watching returns early so the ad keeps being polled. Incomplete goes back to the main menu
    /// and Complete continues, and every state except Watching runs the shared tail below.
    /// </summary>
    void WatchAd(adController.VideoAdState state)
    {
        musicloop.Pause();
        watcheAtThisSession = true;
        if (state == adController.VideoAdState.Watching)
        {
            return;
        }

        else if (state == adController.VideoAdState.Incomplete)
        {
            GameState = GameStateManager.MAINMENU;
            continueMenuAnim.SetBool("exit", true);
            startWatch = false;
        }

        else if (state == adController.VideoAdState.Complete)
        {
            GameState = GameStateManager.CONTINUE;
        }
        // Setting interAdTime back by 20 seconds delays the next interstitial, since
        // SetInterstitialAD counts up to interAdCycle.
        interAdTime -= 20f;
        canShowInterAD = false;
        menuManager.videoButtonID.watchingAd = false;
    }

    /// <summary>
    /// Accumulates frame time until interAdCycle is reached, then flags an interstitial as allowed;
    /// ShowInterAd resets both.
    /// </summary>
    void SetInterstitialAD()
    {
        if (interAdTime < interAdCycle)
        {
            interAdTime += Time.deltaTime;
        }
        else
            canShowInterAD = true;
    }

    void ShowInterAd(bool canShow)
    {
        if (canShow)
        {
           
            musicloop.Pause();
            interAdTime = 0;
            canShowInterAD = false;
        }
    }

    void DeleteScreenCapture()
    {
    }
}
