/*
 * Plays a camera pulse: CamZoom widens the main camera's orthographic size toward zoomAmount, then
 * narrows it back to camSize, which Start sets to 5. Zoom and the C key both stop any running
 * pulse first, so two never fight.
 */
using UnityEngine;
using System.Collections;

public class CamZoomFx : MonoBehaviour 
{

	public float zoomDuration;
	public float zoomSpeed;
	public float zoomAmount;
	public float camSize;

	// Use this for initialization
	void Start () 
	{
		camSize = 5;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if (Input.GetKeyDown(KeyCode.C))
		{
			StopAllCoroutines();
			StartCoroutine(CamZoom());
		}
	}

	public void Zoom()
	{
		StopAllCoroutines();
		StartCoroutine(CamZoom());
	}

	IEnumerator CamZoom()
	{
		while (Camera.main.orthographicSize < zoomAmount)
		{
			// For example, with size 5, zoomAmount 7 and zoomSpeed 4, the pulse takes about half a
			// second out and half a second back.
			Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, zoomAmount, zoomSpeed * Time.deltaTime);
			Debug.Log("zoom out");
			yield return null;

		}

		while (Camera.main.orthographicSize > camSize)
		{
			Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize, camSize, zoomSpeed * Time.deltaTime);
			Debug.Log("zoom in");
			yield return null;
			
		}
		
	}



}
