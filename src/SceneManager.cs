/*
 * Ends the tutorial when either player's collider enters this trigger: it clears the tutorial
 * flags on the game manager and both players, removes the touch blockers, stores the choice in
 * PlayerPrefs and blinks the start sign.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

    public string loadScene;

    public MenuButtonManager menu;
    public PlayerBlue pblue;
    public PlayerRed rplayer;
    public Animator startSignAnim;

	void Start () {

	}

    void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("playerBlue") || col.CompareTag("playerRed")) {
            Debug.Log("end tutorial");

            GameManager.Show_Tutorial = false;
            pblue._showTutorial = false;
            rplayer._showTutorial = false;
            menu.DisableTouchBlockImages();
            PlayerPrefs.SetString("tutorial","dontshow");
            startSignAnim.SetTrigger("blink");

        }
    }
}
