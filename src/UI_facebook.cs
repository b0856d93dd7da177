/*
 * Opens a fixed external web page in the device's browser.
 */
using UnityEngine;

public class UI_facebook : MonoBehaviour
{

    public void GotoURL()
    {
        Application.OpenURL("https://www.facebook.com/examplegamepage/");
    }
}
