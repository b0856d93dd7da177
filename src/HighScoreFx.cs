/*
 * When a collider enters this trigger, its parent object is moved under destroyerParent and given
 * a gravity-free Rigidbody2D with a random torque and force. The vertical part of the force points
 * up or down according to which side of y = 0 the collider was on.
 */
using UnityEngine;

public class HighScoreFx : MonoBehaviour {

	public float minTorque;
	public float maxTorque;
	public float minVerticalForce;
	public float maxVerticalForce;
	public float minHorizonalForce;
	public float maxHorizonalForce;
	public GameObject destroyerParent;

	private void OnTriggerEnter2D(Collider2D col){

		// Disabling the collider stops the same object from triggering again.
		col.enabled = false;
		int verticalDir;

		int oneDir=1;
		
		


		if(col.transform.position.y > 0)
		verticalDir=1;
		else
		verticalDir=-1;

		// A saw is warmed up through StaticEnemy and gets no spin, because oneDir set to 0 cancels
		// the torque.
		if(col.gameObject.name == "saw"){
			col.gameObject.GetComponent<StaticEnemy>().WarmUpPhysic();
			oneDir=0;

		}

		float tempTorque = Random.Range(minTorque,maxTorque);
		Vector2 force;
		float tempHori = Random.Range(minHorizonalForce,maxHorizonalForce);
		float tempVert =  Random.Range(minVerticalForce,maxVerticalForce) * verticalDir;
		force = new Vector2(tempHori,tempVert);

		// The parent is launched, not the collider's own object.
		GameObject obstacle = col.transform.parent.gameObject;

		obstacle.transform.parent = destroyerParent.transform;

		obstacle.AddComponent<Rigidbody2D>();
		obstacle.GetComponent<Rigidbody2D>().gravityScale=0;
		obstacle.GetComponent<Rigidbody2D>().AddTorque(tempTorque * oneDir);
		obstacle.GetComponent<Rigidbody2D>().AddForce(force);

	}
}
