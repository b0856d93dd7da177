/*
 * Drives tutorial prompts. Each show method clears the Animator's "off" bool, fires "on" and
 * activates its zone, while each off method sets "off" and hides the zone.
 */
using UnityEngine;
using UnityEngine.UI;


public class Tutorial : MonoBehaviour {
    public Animator upButtonAnim;
    public Animator downButtonAnim;
    public GameObject upZone,downZone;

    public Image blueButtonBlocker;
    public Image redButtonBlocker;
    // Use this for initialization
    void Start () {
	
	}
	
    public void UpAnim()
    {
        upButtonAnim.SetBool("off",false);
        upButtonAnim.SetTrigger("on");
        upZone.SetActive(true);
    }
    public void UpAnimOff()
    {
        upButtonAnim.SetBool("off",true);
        upZone.SetActive(false);
    }
    public void DownAnim()
    {
        downButtonAnim.SetBool("off", false);
        downButtonAnim.SetTrigger("on");
        downZone.SetActive(true);
    }
    public void DownAnimOff()
    {
        downButtonAnim.SetBool("off", true);
        downZone.SetActive(false);
    }
    public void AnimsOff()
    {
        UpAnimOff();

        // AnimsOff also enables both blocker images while it hides the two prompts.
        blueButtonBlocker.enabled = true;
        redButtonBlocker.enabled = true;

        DownAnimOff();
    }
}
