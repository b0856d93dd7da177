/*
 * Latches presses from a UI button into static flags. Each instance is tagged blue or red, and
 * TouchDownInput sets the matching shared flag once per press. The per-instance offTriggered
 * blocks repeats until TouchUPInput re-arms it.
 */
using UnityEngine;

public class TouchDown : MonoBehaviour
{
    public  enum ButtonState {blue = 0,red = 1 }
    public ButtonState state;
    public static bool BlueButtonPressed;
    public static bool RedButtonPressed;
    public static bool _swapUp;
    public static bool _swapDown;
    public static bool _touchJump;
    public bool onTriggered = false;
    public bool offTriggered = true;
    public static int swipeUpID;
    public static int swipeDownID;

    void OnEnable()
    {

    }
    void OnDisable()
    {

    }
    // Use this for initialization
    void Start()
    {
        // Static fields persist across scene loads, so Start clears them. This class does not
        // clear the pressed flags anywhere else.
        BlueButtonPressed = false;
        RedButtonPressed = false;
        _swapUp = false;
        _swapDown = false;

        _touchJump = false;
    }
    public void TouchDownInput()
    {
        if (state == ButtonState.blue)
        {
            if (!BlueButtonPressed&&offTriggered)
            {
                BlueButtonPressed = true;
                offTriggered = false;
            }
        }
        else if (state == ButtonState.red)
        {
            if (!RedButtonPressed && offTriggered)
            {
                RedButtonPressed = true;
                offTriggered = false;
            }
        }
            

    }
    public void TouchUPInput()
    {
        offTriggered = true;
    }
}
