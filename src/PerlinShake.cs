/*
 * Keeps the main camera following the object tagged playerBlue at a fixed x lead, y 0 and z -10,
 * with a noise offset added. LateUpdate applies xShakeAmount and yShakeAmount each frame, while
 * the Shake coroutine only writes those two fields, fading them over duration and zeroing them at
 * the end. Coroutines resume before LateUpdate, so each new offset shows in the same frame.
 */
using UnityEngine;
using System.Collections;
using Util;

public class PerlinShake : MonoBehaviour
{
	
	public float xShakeAmount;
	public float yShakeAmount;
	public bool test;
	public float duration = 0.5f;
	public float speed = 1f;
	public float magnitude = 0.1f;
	private Vector3 tempPosition;
	private Vector3 currentCamPosition;
	public Transform player;
	public float camXPosition = 5f;


	void Start ()
	{
		player = GameObject.FindWithTag("playerBlue").GetComponent<Transform>();
		xShakeAmount = 0;
		yShakeAmount = 0;
	}
	
	public void PlayShake ()
	{
		StopAllCoroutines ();
		StartCoroutine ("Shake");
	}
	
	void LateUpdate ()
	{
		if(test)
		{
			test = false;
		}

		tempPosition = new Vector3 (player.position.x + camXPosition + xShakeAmount, 0 + yShakeAmount, -10);
		Camera.main.transform.position = tempPosition;
		
		if (Input.GetKeyDown(KeyCode.LeftControl))
		{
		}

		
	}
	
	IEnumerator Shake ()
	{
		float elapsed = 0.0f;
		
		Vector3 originalCamPos = Camera.main.transform.position ;
		currentCamPosition = originalCamPos;
		float randomStart = Random.Range (-1000.0f, 1000.0f);
		
		
		
		while (elapsed < duration) {
			Camera.main.transform.position = tempPosition;
			originalCamPos = tempPosition;
			elapsed += Time.deltaTime;
			
			float percentComplete = elapsed / duration;
			// Holds full strength for the first half, then fades linearly: at 75% complete,
			// 2*0.75-1 = 0.5 gives half of magnitude.
			float damper = 1.0f - Mathf.Clamp (2.0f * percentComplete - 1.0f, 0.0f, 1.0f);
			
			// map noise to [-1, 1]
			float alpha = randomStart + speed * percentComplete;
			float x = Noise.GetNoise (alpha, 0.0, 0.0) * 2.0f - 1.0f;
			float y = Noise.GetNoise (0.0, alpha, 0.0) * 2.0f - 1.0f;
			
			x *= magnitude * damper;
			
			
			xShakeAmount = x;
			
			y *= magnitude * damper;
			
			yShakeAmount = y;
			
			yield return null;
		}
		
		xShakeAmount = 0;
		yShakeAmount = 0;
	}
}
