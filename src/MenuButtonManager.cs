/*
 * Central hub for the game's UI, reached by other scripts through the static instance_. Its small
 * methods toggle HUD elements, jump-button images and touch areas, fire Animator triggers on the
 * start, continue, end and store menus, and reset Time.timeScale around scene loads. Apart from
 * showButton_ and the inspector references it keeps no state, so each method acts directly on the
 * objects it names.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it is usable only after this component has woken, and it points at the
    /// last instance to wake.
    /// </summary>
    public static MenuButtonManager instance_;

    public GameObject continueButton;
    public GameObject blueButtonImage;
    public GameObject redButtonImage;
    public Image blueButtonArea;
    public Image redButtonArea;
    public bool showButton_ = false;
    public Text gameScore;
    public Text gameCoinText;
    public Image gameCoinImage;
    public ContinueButton continueCoin;

    public Animator startMenueAnim,continueMenuAnim,endMenuAnim,storeMenuAnim;

    public Image blueBlock;
    public Image redBlock;
    public Image touchBlocker;

    public Text endHighScore;
    public Text endCurrentScore;
    public Text endCoinText;
    

    public Text continueCoinText;

    public Button videoAdButton;

    public VideoAdID videoButtonID;

    public Image[] continueHide;

    public Image[] everplayButtons;

    void Awake()
    {
        instance_ = this;
    }
    void Start()
    {
        // Shows the saved coin total. GetInt returns 0 when the "coin" key has never been saved.
        endCoinText.text = PlayerPrefs.GetInt("coin").ToString();
    }
    public void ContinueBttn()
    {
        continueButton.SetActive(true);
    }
    public void ContinueBttnOff()
    {
        continueButton.SetActive(false);
    }

    public void Pause()
    {
       
    }
    public void DisableJumpButtons()
    {
        blueButtonImage.SetActive(false);
        redButtonImage.SetActive(false);

        blueButtonArea.enabled = false;
        redButtonArea.enabled = false;
    }
    /// <summary>
    /// The touch areas always come back. The visible button images return only when showButton_ is
    /// true, so input still works while the images stay hidden.
    /// </summary>
    public void EnableJumpButtons()
    {
        if (showButton_)
        {
            blueButtonImage.SetActive(true);
            redButtonImage.SetActive(true);
        }

        blueButtonArea.enabled = true;
        redButtonArea.enabled = true;
    }
    public void EnableScoreCoin()
    {
        gameScore.color = new Color(1,1,1,1 );
        gameCoinImage.color = new Color(1, 1, 1, 1);
        gameCoinText.color = new Color(1, 1, 1, 1);
    }
    public void DisableScoreCoin()
    {
        // Fades these to zero alpha instead of deactivating them, so the objects stay active.
        gameScore.color = new Color(1, 1, 1, 0);
        gameCoinImage.color = new Color(1, 1, 1, 0);
        gameCoinText.color = new Color(1, 1, 1, 0);
    }
    public void DiasbleHUD()
    {

    }
    /// <summary>
    /// UI_PurchaseButton.Purchase calls this with true.
    /// </summary>
    public void TouchBlock(bool active_)
    {
        touchBlocker.enabled = active_;
        Debug.Log("touch block : " + active_);
    }
    /// <summary>
    /// Only the exact strings "show" and "hide" do anything; any other value leaves everything
    /// unchanged. Null slots in continueHide are skipped.
    /// </summary>
    public void HideShowContinue(string action)
    {
        if (action == "show")
        {
            foreach (Image i in continueHide)
            {
                if(i != null)
                {
                    i.enabled = true;
                }
            }
            continueCoinText.enabled = true;
        }
        else if(action == "hide")
        {
            foreach (Image i in continueHide)
            {
                if (i != null)
                {
                    i.enabled = false;
                }
            }
            continueCoinText.enabled = false;
        }
    }

    public void DirectMainMenu()
    {
        startMenueAnim.SetTrigger("start");
    }
    public void ConToMainMenu()
    {
        startMenueAnim.SetTrigger("start");
        continueMenuAnim.SetTrigger("exit");
    }
    public void EndMenu(bool hs)
    {
        // hs picks the animation: false fires "start" and true fires "hs_start".
        if (!hs)
        {
            endMenuAnim.SetTrigger("start");
        }
        else
        {
            endMenuAnim.SetTrigger("hs_start");
        }
    }

    /// <summary>
    /// Opening the store hides the continue elements and closing it shows them again. Any other
    /// action does nothing.
    /// </summary>
    public void StoreMenu(string action)
    {
        if (action == "start")
        {
            storeMenuAnim.SetTrigger(action);
            HideShowContinue("hide");
        }
        else if (action == "exit")
        {
            storeMenuAnim.SetTrigger(action);
            HideShowContinue("show");
        }
           
    }

    public void Return()
    {
        Time.timeScale = 1;
    }
    public void ShowTutorial()
    {
        // timeScale is not reset by a scene load, so it is set to 1 here to keep a paused game
        // from staying frozen in the loaded scene.
        Time.timeScale = 1;
        Application.LoadLevel(1);
    }
    public void Restart()
    {
        Application.LoadLevel(0);
        Time.timeScale = 1;
    }
    public void loadGame()
    {
        Time.timeScale = 1;
        Application.LoadLevel(0);
    }


    public void DisableTouchBlockImages()
    {
        blueBlock.enabled = false;
        redBlock.enabled = false;
    }
    public void EnabledTouchBlockImages()
    {
        blueBlock.enabled = true;
        redBlock.enabled = true;
    }

    public void ChangeEverPlayButtonsColor(bool _isRecording)
    {
        // Every image turns red while recording and white otherwise.
        foreach (Image i in everplayButtons)
        {
            if (_isRecording)
            {
                i.color = Color.red;
            }
            else
            {
                i.color = Color.white;
            }
        }
    }

    public void DisableUpButton()
    {
        blueButtonImage.SetActive(false);
    }
    public void DiasbleDownButton()
    {
        redButtonImage.SetActive(false);
    }

   
}
