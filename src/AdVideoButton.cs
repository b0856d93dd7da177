/*
 * Greys out a video-ad button and restores it. Awake records each graphic's starting colour.
 * DisableButton turns off the Button component and paints the camera, text, background and dollar
 * images half-transparent grey, and ActiveButton re-enables it and puts the recorded colours back.
 */
using UnityEngine;
using UnityEngine.UI;



public class AdVideoButton : MonoBehaviour 
{

	public Button videoButton;
	public Image cam;
	public Text adText;
	public Image button;
	public Image dolarImage;

	Color grayedout;
	Color camKeepColor;
	Color adTextKeepColor;
	Color buttonKeepColor;
	Color dolarImageKeepColor;


	void Awake()
		{	grayedout = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			
			camKeepColor = cam.color;
			adTextKeepColor = adText.color;
			buttonKeepColor = button.color;
			dolarImageKeepColor = dolarImage.color;


		}

	public void DisableButton()
	{
		videoButton.enabled = false;
		
		cam.color = grayedout;
		adText.color = grayedout;
		button.color = grayedout;
		dolarImage.color = grayedout;
		
		
	}
	
	
	public void ActiveButton()
	{
		videoButton.enabled =true;
		
		cam.color = camKeepColor;
		adText.color = adTextKeepColor;
		button.color = buttonKeepColor;
		dolarImage.color = dolarImageKeepColor;
	}
	
	

}
