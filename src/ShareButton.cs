/*
 * Button handler that calls UM_ShareUtility.ShareMedia when pressed.
 */
using UnityEngine;
public class ShareButton : MonoBehaviour {

	public void ButtonDown()
	{

		UM_ShareUtility.ShareMedia(string.Empty,string.Empty);
	}
}
