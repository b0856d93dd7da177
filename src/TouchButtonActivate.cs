/*
 * When either player enters this trigger, removes the touch blocker images and turns on the
 * tutorial's free run.
 */
using UnityEngine;

public class TouchButtonActivate : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("playerRed") || col.CompareTag("playerBlue")) {
            MenuButtonManager.instance_.DisableTouchBlockImages();
            TutorialManager.instance.freeRun = true;
        }
    }
}
