/*
 * Toggles a recording flag on and off, and after each flip hands the new value to the menu button
 * manager so it can recolor its recording buttons.
 */
using UnityEngine;

public class EverPlayManager : MonoBehaviour {


    public bool isRecording = false;
    // Use this for initialization
    void Start () {

    }

    public void ToggleEverPlay()
    {
        if (isRecording)
        {
            isRecording = false;
            MenuButtonManager.instance_.ChangeEverPlayButtonsColor(isRecording);
            Debug.Log("stop recording");
        }
        else
        {
            Debug.Log("start recording");
            isRecording = true;
            MenuButtonManager.instance_.ChangeEverPlayButtonsColor(isRecording);
        }
    }
}
