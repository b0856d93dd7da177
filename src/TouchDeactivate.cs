/*
 * When either player enters this trigger, shows the touch blocker images again and turns off the
 * tutorial's free run.
 */
using UnityEngine;

public class TouchDeactivate : MonoBehaviour {


    void OnTriggerEnter2D(Collider2D col) {
        if (col.CompareTag("playerRed") || col.CompareTag("playerBlue")) {
            MenuButtonManager.instance_.EnabledTouchBlockImages();
            TutorialManager.instance.freeRun = false;
        }
    }
}
