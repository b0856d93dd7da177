/*
 * Drives a settings panel and two toggles. SetState flips the active flag, while EnableSettings
 * and DisableSettings force it. Each then plays the Animator's "start" trigger when active and
 * "exit" otherwise. Mute and HideButtons each flip their own flag, pass the new value to the
 * SoundManager or MenuButtonManager singleton, and recolor an image between onColor and offColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SettingsButton : MonoBehaviour {

    public bool active;
    public Animator settingsAnim;

    public bool settingHide = false;
    public bool settingMute = false;
    public bool settingShowTut = false;

    public Color offColor;
    public Color onColor;

    public Image audioImage;
    public Image buttonImage;

    private void Start()
    {
        // Replaces any Animator assigned in the Inspector with the one on this GameObject, so the
        // triggers drive this object's own animation.
        settingsAnim = GetComponent<Animator>();
        active = false;
        buttonImage.color = offColor;
    }

    /// <summary>
    /// Chooses the trigger from the active field, not from _active; every caller sets active just
    /// before calling, so the two agree.
    /// </summary>
    void ChangeButtonState(bool _active)
    {
        Debug.Log("settigd button pressed");
        if(active)
        {
            settingsAnim.SetTrigger("start");
        }
        else
        {
            settingsAnim.SetTrigger("exit");
        }

    }

    public void SetState()
    {
        if(active)
        {
            active = false;
        }
        else
        {
            active = true;
        }
        ChangeButtonState(active);
    }

    public void EnableSettings()
    {
        active = true;
        ChangeButtonState(active);
    }

    public void DisableSettings()
    {
        active = false;
        ChangeButtonState(active);
    }

    public void Mute()
    {
        // settingMute true means muted, so a call while muted turns sound back on and shows
        // onColor.
        if(settingMute == true)
        {
            settingMute = false;
            SoundManager.instance_.SoundSwitch(true);
            audioImage.color = onColor;
        }
        else
        {
            settingMute = true;
            SoundManager.instance_.SoundSwitch(false);
            audioImage.color = offColor;
        }
        
    }

    public void HideButtons()
    {
        if(settingHide == false)
        {
            settingHide = true;
            MenuButtonManager.instance_.showButton_ = true;
            buttonImage.color = onColor;
        }
        else
        {
            settingHide = false;
            MenuButtonManager.instance_.showButton_ = false;
            buttonImage.color = offColor;
        }
    }

    public void ShowTutorial()
    {

    }
}
