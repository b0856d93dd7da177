/*
 * Jitters the main camera by a fresh random offset in each direction every frame for duration
 * seconds, scaled by magnitude. Afterwards it puts the camera back where the shake began, and
 * PlayShake restarts any running shake.
 */
using UnityEngine;
using System.Collections;

public class RandomShake : MonoBehaviour
{
	public bool test;
	public float duration = 0.5f;
	public float magnitude = 0.1f;
	
	
	public void PlayShake ()
	{
		StopAllCoroutines ();
		StartCoroutine ("Shake");
	}
	
	void Update ()
	{
		if (test) {
			test = false;
		}
	}
	
	IEnumerator Shake ()
	{
		float elapsed = 0.0f;
		
		Vector3 originalCamPos = Camera.main.transform.position;
		
		while (elapsed < duration) {
			
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / duration;
			// The damper stays at 1 until 75% complete, then falls linearly to 0 at the end.
			float damper = 1.0f - Mathf.Clamp (4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map value to [-1, 1]
			float x = Random.value * 2.0f - 1.0f;
			float y = Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			Camera.main.transform.position = new Vector3 (originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
			
			yield return null;
		}
		
		Camera.main.transform.position = originalCamPos;
	}
}
