using UnityEngine;

/// <summary>
/// Blue's controls mirror red's. Under normal gravity it jumps on Up or the blue button. Reversed,
/// it jumps on Down or the red button.
/// </summary>
public class PlayerBlue : PlayerID
{
    public override void Elevation()
    {
        // Published so PlayerState can decide whether a lane swap is allowed.
        pState.bluePlayerElevation = transform.position.y;
    }
    public override void GetInput()
    {
        if (!changeGravity)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || TouchDown.BlueButtonPressed)
            {
                if (playing)
                {
                    canJump = true;
                    // Consumes the press so it triggers one jump only.
                    TouchDown.BlueButtonPressed = false;

                    if (_showTutorial && !TutorialManager.instance.freeRun)
                    {
                        Time.timeScale = 1;
                        _tutorial.AnimsOff();
                    }
                }
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.DownArrow) || TouchDown.RedButtonPressed)
            {
                if (playing)
                {
                    canJump = true;
                    TouchDown.RedButtonPressed = false;

                    if (_showTutorial && !TutorialManager.instance.freeRun)
                    {
                        Time.timeScale = 1;
                        _tutorial.AnimsOff();
                    }
                }
            }
        }

        // While blue is active in normal gravity, the red button asks for a swap if the lane
        // changer allows it. All touch flags are then cleared so none carries into the next frame.
        if (playing)
            if (pState.currentState == mainState)
            {
                if (TouchDown.RedButtonPressed && mainState == pState.currentState)
                {
                    if (CollisionTest.canChangePlatform)
                    {
                        pState.redstatechange = true;
                    }
                }
                TouchDown.RedButtonPressed = false;
                TouchDown.BlueButtonPressed = false;
                TouchDown._swapDown = false;
                TouchDown._swapUp = false;
            }
    }

}
