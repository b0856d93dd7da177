/*
 * Marks a tutorial checkpoint trigger. When a player of an enabled color enters, it freezes time,
 * plays the up or down hint and unblocks that button, ends free run, and can record this spot as
 * the restart point TutorialManager returns to after a death. Button flags on the same object
 * disable or enable the jump buttons whoever enters. The Tutorial component is found by tag in
 * Awake, so an object tagged tutorial must exist by then.
 */
using UnityEngine;

public class TutorialID : MonoBehaviour {

    public _Direction direction;

    public enum _Direction
    {
        _Up,
        _Down
    }

    public bool critcalStop;
    public bool reverseCriticalStop;
    public bool stopblue;
    public bool stopred;

    public bool disableUp;
    public bool disableDown;

    public bool enableButtons;
    public bool disableButtons;

    public float times;
    public bool collideWithPlayer;

    public Tutorial tut;

    void Awake() {
        tut = GameObject.FindWithTag("tutorial").GetComponent<Tutorial>();
    }

    void Update() {
        // Mirrors the current time scale for viewing in the inspector; Update still runs while
        // timeScale is 0.
        times = Time.timeScale;
    }

    void OnTriggerEnter2D(Collider2D col){
        // Set by any collider, not only by players.
        collideWithPlayer = true;
        if (col.tag == "playerBlue" && stopblue){
            // Scaled time and physics stay stopped until other code restores the time scale; this
            // component never resets it.
            Time.timeScale = 0;
            AnimOn(direction);
            TutorialManager.instance.freeRun = false;
            // If both critical flags are set, the reverse branch runs second and wins, so
            // reverseStart ends up true.
            if (critcalStop) {
                TutorialManager.instance.LastCriticalPosition = transform.position;
                TutorialManager.instance.reverseStart = false;
            }
            if (reverseCriticalStop) {
                TutorialManager.instance.LastCriticalPosition = transform.position;
                TutorialManager.instance.reverseStart = true;
            }
        }
        else if (col.tag == "playerRed" && stopred) {
            Time.timeScale = 0;
            AnimOn(direction);
            TutorialManager.instance.freeRun = false;

            if (critcalStop) {
                TutorialManager.instance.LastCriticalPosition = transform.position;
                TutorialManager.instance.reverseStart = false;
            }
            if (reverseCriticalStop) {
                TutorialManager.instance.LastCriticalPosition = transform.position;
                TutorialManager.instance.reverseStart = true;
                Debug.Log("reverse critical point");
            }
        }
        // These button flags act on any entering collider, whatever its tag and whichever color
        // flags are set.
        if (disableDown)
        {
            MenuButtonManager.instance_.DiasbleDownButton();
        }
        if (disableUp) {
            MenuButtonManager.instance_.DisableUpButton();
        }
        if (enableButtons)
        {
            MenuButtonManager.instance_.showButton_ = true;
            MenuButtonManager.instance_.EnableJumpButtons();
        }
        if (disableButtons)
        {
            MenuButtonManager.instance_.showButton_ = false;
        }   
    }

    /// <summary>
    /// The up direction goes with the blue button blocker and the down direction with the red one.
    /// </summary>
    void AnimOn(_Direction dir) {
        if (dir == _Direction._Up)
        {
            tut.UpAnim();
            tut.blueButtonBlocker.enabled = false;
        }
        else
        {
            tut.DownAnim();
            tut.redButtonBlocker.enabled = false;
        }
    }
    void AnimOff(_Direction dir) {
        if (dir == _Direction._Up)
        {
            tut.UpAnimOff();
            tut.blueButtonBlocker.enabled = true;
        }
        else
        {
            tut.DownAnimOff();
            tut.redButtonBlocker.enabled = true;
        }
    }
}
