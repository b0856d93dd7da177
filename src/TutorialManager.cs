/*
 * Holds tutorial state shared through a static instance: the last critical checkpoint, whether to
 * restart in reverse, and whether free run is on. DeadActionInTutorial, run as a coroutine,
 * freezes physics, blocks touch, moves both players back to two units before the checkpoint at
 * heights 1 and -1, reinitialises them and sets the game back to playing.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour {

    public static TutorialManager instance;

    public GameDynamicsManager gameDynamics;

    public Vector3 LastCriticalPosition;

    public bool reverseStart;

    public bool freeRun;
    void Awake() {
        instance = this;
    }

    void Start() {
        
    }

    public IEnumerator DeadActionInTutorial() {
        gameDynamics.KinematicValues();
        MenuButtonManager.instance_.EnabledTouchBlockImages();
        Vector3 targetPos = LastCriticalPosition;
        // For example, a checkpoint at x 10 puts both players back at x 8.
        targetPos.x = targetPos.x - 2f;

        Vector3 blueTargetPos = targetPos;
        blueTargetPos.y = 1;

        Vector3 redTargetPos = targetPos;
        redTargetPos.y = -1;

        yield return new WaitForSeconds(0.5f);
        Debug.Log("****** Return The Last Critical");
        // MoveTowards lands exactly on its target, so the exact comparison ends once both players
        // arrive; each step moves up to 1.5 units per frame, not per second, so the return speed
        // depends on frame rate.
        while (PlayerState.instance_.blueTransform.position != blueTargetPos || PlayerState.instance_.redTransform.position != redTargetPos)
        {
            PlayerState.instance_.blueTransform.position = Vector3.MoveTowards(PlayerState.instance_.blueTransform.position, blueTargetPos, 1.5f);
            PlayerState.instance_.redTransform.position = Vector3.MoveTowards(PlayerState.instance_.redTransform.position, redTargetPos, 1.5f);
            yield return new WaitForEndOfFrame();
        }

        // In reverse mode only the blue player's PlayerID is reinitialised.
        if (reverseStart) {
            PlayerState.instance_.playerBlue.GetComponent<PlayerID>().TutorialReverseStateInit();
        }
        else
        {
            PlayerState.instance_.playerBlue.GetComponent<PlayerID>().Init();
            PlayerState.instance_.playerRed.GetComponent<PlayerID>().Init();
        }
        yield return new WaitForSeconds(0.5f);

        GameManager.GameState = GameManager.GameStateManager.PLAYING;
} }
