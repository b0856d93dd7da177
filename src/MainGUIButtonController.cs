/*
 * Main menu controller: it restores the saved sound setting, starts the settings panel shifted
 * down, and toggles animator flags for the play button, settings panel and gear. Loading the next
 * scene waits 1.22 seconds, which lets the play animation run before the scene changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class MainGUIButtonController : GUIButtonControllerSimple
{
	public Animator contentPanel;
	public Animator gearImage;
	public Animator playImage;

	public GameObject playObject;

	public Button musicButton;
	public Sprite musicOn;
	public Sprite musicOff;

	void Awake()
	{
		// Writes the default of 1 when the key is missing, so the reads below find a value. A
		// stored value other than 0 or 1 leaves the listener and the sprite untouched.
		PlayerPrefs.SetInt("Sound", PlayerPrefs.GetInt("Sound",1));
		
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			AudioListener.pause= true;
			musicButton.image.overrideSprite = musicOff;
			
		}
		else if (PlayerPrefs.GetInt("Sound") == 1)
		{
			AudioListener.pause = false;
			musicButton.image.overrideSprite  =  musicOn;
		}
	}

	void Start()
	{
		RectTransform rt = contentPanel.gameObject.transform as RectTransform;
		Vector2 pos = rt.anchoredPosition;
		// Shifts the panel down by its own height. ToggleSettings later enables its animator and
		// flips isHidden.
		pos.y -= rt.rect.height;
		rt.anchoredPosition = pos;
	}

	public override void GetNextLevel(int nextScene)
	{
		bool pressed = playImage.GetBool("Pressed");
		playImage.SetBool("Pressed", !pressed);
		StartCoroutine(WaitABitAndLoadLevel(nextScene));
	}
	public void ToggleSettings()
	{
		contentPanel.enabled = true;
		bool settingsHidden = contentPanel.GetBool("isHidden");
		contentPanel.SetBool("isHidden", !settingsHidden);
		
		gearImage.enabled =true;
		bool gearHidden = gearImage.GetBool("isHidden2");
		gearImage.SetBool("isHidden2", !gearHidden);
	}

	private IEnumerator WaitABitAndLoadLevel(int nextScene)
	{
		yield return new WaitForSeconds(1.22f);
		Application.LoadLevel(nextScene);
	}

	public void ToggleSound()
	{
		AudioListener.pause = !AudioListener.pause;
		if (AudioListener.pause)
		{
			PlayerPrefs.SetInt("Sound", 0);
			musicButton.image.overrideSprite  =  musicOff;
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 1);
			musicButton.image.overrideSprite  =  musicOn;
		}
	}	
}
