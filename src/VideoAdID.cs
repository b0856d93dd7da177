/*
 * Manages the watch-video-to-continue button. ContinueWithVideo sets watchingAd and grays the
 * button out, and InitWatchButton restores the white tint, re-enables clicks and clears the flag.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class VideoAdID : MonoBehaviour {
    public adController adcontrol;
    public bool watchingAd;
    public Button videoButton;
    public Image cam,adText,button;

    Color grayedout;
    void Awake()
    {
        grayedout = new Color(0.5f,0.5f,0.5f,0.5f);
    }

    public void ContinueWithVideo()
    {
        watchingAd = true;
        // Disabled right away so the button cannot be pressed again while the ad is pending.
        DisableButton();
        Debug.Log("continue with video");
    }

    public void DisableButton()
    {
        videoButton.enabled = false;

        cam.color = grayedout;
        adText.color = grayedout;
        button.color = grayedout;
    }
    public void InitWatchButton()
    {
        videoButton.enabled = true;

        cam.color = Color.white;
        adText.color = Color.white;
        button.color = Color.white;

        watchingAd = false;
    }

 
}
