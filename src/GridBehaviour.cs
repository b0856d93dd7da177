/*
 * Each time any 2D trigger enters, the object steps gridLength along x. InitGridPos returns it to
 * the position recorded in Start.
 */
using UnityEngine;

public class GridBehaviour : MonoBehaviour {

	public float gridLength;
	private Vector3 temp;
	public Vector3 initialPos;
	// Use this for initialization
	void Start () {
		temp = transform.position;
		initialPos = transform.position;
	}
	
	private void OnTriggerEnter2D(Collider2D obj){
		temp = transform.position;
		temp.x += gridLength;
		transform.position = temp;
	}

	public void InitGridPos(){
		Debug.Log("called grid");
		transform.position = initialPos;
	}
}
