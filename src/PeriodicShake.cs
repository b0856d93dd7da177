/*
 * Shakes the main camera along smooth sine and cosine offsets that start from random phases. The
 * shake holds full strength for the first three quarters of duration, then fades to zero and
 * restores the starting position. PlayShake, or ticking test in the inspector, restarts it.
 */
using UnityEngine;
using System.Collections;

public class PeriodicShake : MonoBehaviour
{
	
	public bool test;
	public float duration = 0.5f;
	public float speed = 3f;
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
			PlayShake ();
		}
	}
	IEnumerator Shake ()
	{
		float elapsed = 0.0f;
		
		float randomStartX = Random.Range (-1000.0f, 1000.0f);
		float randomStartY = Random.Range (-1000.0f, 1000.0f);
		Vector3 originalCamPos = Camera.main.transform.position;
		while (elapsed < duration) {
		
			
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / duration;
			// For example, at 87.5% complete, 4*0.875-3 = 0.5, so the offset is half of magnitude.
			float damper = 1.0f - Mathf.Clamp (4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			
			// map value to [-1, 1]
			float x = Mathf.Sin (randomStartX + percentComplete * speed);
			float y = Mathf.Cos (randomStartY + percentComplete * speed);
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			Camera.main.transform.position = new Vector3 (originalCamPos.x + x, originalCamPos.y + y, originalCamPos.z);
			
			yield return null;
		}
		
		Camera.main.transform.position = originalCamPos;
	}
}
