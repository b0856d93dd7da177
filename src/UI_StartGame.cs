/*
 * Starts a run. StartGame sets the global game state to START, plays the end-game animator's exit
 * trigger, removes the start menu a second later when startMenu is set, and hides the banner ad.
 * Start begins analytics tracking and plays the end-game panel's "start" trigger.
 */
using UnityEngine;
using SA.Analytics.Google;

public class UI_StartGame : MonoBehaviour {

    public Animator anim;
    public Animator endGameAnim;
    public string playButtonPhase;
    public GameObject startMenuObj;
    public bool startMenu = false;
    public float disableButtonTime;

    private void Start()
    {
        SA.Analytics.Google.Manager.StartTracking();
        endGameAnim.SetTrigger("start");
    }

    // Start game
    public void StartGame()
    {
        GameManager.GameState = GameManager.GameStateManager.START;
        // A high score plays "hs_exit" instead of "exit" and clears madeHighScore, so the next run
        // uses the plain exit.
        if(!ScoreManager.instance_.madeHighScore)
            endGameAnim.SetTrigger("exit");
        else
        {
            endGameAnim.SetTrigger("hs_exit");
            ScoreManager.instance_.madeHighScore = false;
        }

        if (playButtonPhase == "start")
        {

        }

        if (playButtonPhase == "end")
        {

        }

        if (startMenu)
        {
            // Invoke calls the method by name, so renaming DestroyStartMenu breaks this without a
            // compile error.
            Invoke("DestroyStartMenu", 1f);
        }

        adController.Instance.hideBanner();
    }

    public void DisableButton()
    {
        gameObject.SetActive(false);
    }

    void DisableJumpWithTime()
    {

        // disable up button 
        MenuButtonManager.instance_.DisableUpButton();
        // disable down button
        MenuButtonManager.instance_.DiasbleDownButton();
    }

    void DestroyStartMenu()
    {
        Destroy(startMenuObj.gameObject);
    }
}
