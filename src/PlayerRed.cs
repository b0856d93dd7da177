/*
 * Handles the red runner's input and height reporting. Elevation stores its y in PlayerState for
 * the swap check. GetInput turns a key press or touch flag into a jump request, reading the down
 * control on normal gravity and the up control once flipped.
 */
using UnityEngine;

public class PlayerRed : PlayerID
{
    /// <summary>
    /// Hold the swipe ID copied from TouchDown when a press is consumed.
    /// </summary>
    int tempSwapUpID = 123;
    int tempSwapDownID = 565;

    public override void Elevation()
    {
        pState.redPlayerElevation = transform.position.y;
    }
    public override void GetInput()
    {
        if (!changeGravity)
        {
            if (Input.GetKeyDown(KeyCode.DownArrow) || TouchDown.RedButtonPressed)
            {
                if (playing)
                {
                    canJump = true;
                    tempSwapDownID = TouchDown.swipeDownID;
                    // The touch flag is cleared on use, so one tap yields one request.
                    TouchDown.RedButtonPressed = false;

                    if (_showTutorial && !TutorialManager.instance.freeRun)
                    {
                        // During a guided tutorial step a press sets timeScale back to 1 and hides
                        // the prompt animations.
                        Time.timeScale = 1;
                        _tutorial.AnimsOff();
                        Debug.Log("Red Down");
                    }
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || TouchDown.BlueButtonPressed)
            {
                if (playing)
                {
                    canJump = true;
                    tempSwapUpID = TouchDown.swipeUpID;
                    TouchDown.BlueButtonPressed = false;

                    if (_showTutorial && !TutorialManager.instance.freeRun)
                    {
                        Time.timeScale = 1;
                        _tutorial.AnimsOff();
                    }
                }
            }
        }

        // While red is the active state, a blue press with CollisionTest.canChangePlatform set
        // asks PlayerState to swap to blue. Then all four touch flags are cleared so none carries
        // into the next frame.
        if (playing)
            if (pState.currentState == mainState)
            {
                if (TouchDown.BlueButtonPressed && mainState == pState.currentState)
                {
                    if (CollisionTest.canChangePlatform)
                    {
                        pState.bluestatechange = true;
                    }
                }
                TouchDown.RedButtonPressed = false;
                TouchDown.BlueButtonPressed = false;
                TouchDown._swapDown = false;
                TouchDown._swapUp = false;

            }
    }

}
