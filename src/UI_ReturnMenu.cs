/*
 * Returns from the continue screen to the main menu. It sets the game state, plays the continue
 * panel's exit animation, calls showBannerWait with 0.7 and refreshes the ads coin button.
 */
using UnityEngine;

public class UI_ReturnMenu : MonoBehaviour {
    public Animator anim;
    public Animator endAnim;
    public Animator animContinue;
    public GameManager manager;

    public void ReturnMainMenu()
    {
        GameManager.GameState = GameManager.GameStateManager.MAINMENU;

        animContinue.SetTrigger("exit");

        animContinue.SetBool("menuon", false);
        animContinue.SetBool("exit", true);

        adController.Instance.showBannerWait(0.7f);

        
        UnityAdsCoinButton.Instance.buttonControle();
    }
}
