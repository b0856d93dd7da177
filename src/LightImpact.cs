/*
 * Moves two glow objects along a horizontal line at height yDifference around an intersection
 * point. Each frame, Update recomputes targets offDistance to either side of that point. While
 * close is true, the glows slide out to those targets and flatten. Otherwise they regain full
 * scale and slide back to the intersection x at half speed. stopMove freezes them in place.
 */
using UnityEngine;

public class LightImpact : MonoBehaviour {
	
	public GameObject leftGlow;
	public GameObject rightGlow;
	public Transform player;
    public Transform intersectionPoint;

	private Vector3 leftDistanceVector;
	private Vector3 rightDistanceVector;

	public float step;
	public float smoothFactor;
	public float offDistance;


	public bool glowOff;
	public bool stopMove;
	public int direction;
	public float yDifference;
	public bool close;
	public bool inGame;
	
	void Start () {
		
		glowOff = false;
		inGame = true;
	}
	
	
	void Update () {

		// Example: an intersection at x = 5 with offDistance 2 gives targets at x = 3 and x = 7.
		DefineVectors(offDistance, intersectionPoint.position);
		// direction is 1 only when close and inGame are both true, and -1 otherwise.
		if(close && inGame)
			direction = 1;
		else if(!close || !inGame)
			direction = -1;

		if(!stopMove)
			SetPosition(close);
	}


	void SetPosition(bool off){
		if(off){
			
			leftGlow.transform.position = Vector3.MoveTowards(leftGlow.transform.position,leftDistanceVector,step*Time.deltaTime);
			rightGlow.transform.position = Vector3.MoveTowards(rightGlow.transform.position,rightDistanceVector,step*Time.deltaTime);

			// Height shrinks toward 0.1 at 2 units per second.
			rightGlow.transform.localScale = Vector3.MoveTowards(rightGlow.transform.localScale,new Vector3(1f,.1f,1),2*Time.deltaTime);
			leftGlow.transform.localScale = Vector3.MoveTowards(leftGlow.transform.localScale,new Vector3(1f,.1f,1),2*Time.deltaTime);

		}else{
			
			rightGlow.transform.localScale = Vector3.MoveTowards(rightGlow.transform.localScale,Vector3.one,2*Time.deltaTime);
			leftGlow.transform.localScale = Vector3.MoveTowards(leftGlow.transform.localScale,Vector3.one,2*Time.deltaTime);

			// Both glows head for the same point, so they meet.
			Vector3 temp = new Vector3(intersectionPoint.position.x,yDifference,intersectionPoint.position.z);

			leftGlow.transform.position = Vector3.MoveTowards(leftGlow.transform.position,temp,step*.5f*Time.deltaTime);
			rightGlow.transform.position = Vector3.MoveTowards(rightGlow.transform.position,temp,step*.5f*Time.deltaTime);
		

		}
	}

	
	/// <summary>
	/// Returns true in two cases. Moving inward (dirx -1), either glow is within 0.03 of the
	/// intersection x. Moving outward (dirx 1), either glow is farther than offDistance from it.
	/// </summary>
	bool CheckMove(int dirx){
		bool move;
		if((Mathf.Abs(intersectionPoint.position.x - leftGlow.transform.position.x) < 0.03 || Mathf.Abs(intersectionPoint.position.x - rightGlow.transform.position.x) < 0.03) && dirx == -1){
			move = true;
		}else if((Mathf.Abs(intersectionPoint.position.x - leftGlow.transform.position.x) > offDistance || Mathf.Abs(intersectionPoint.position.x - rightGlow.transform.position.x) > offDistance) && dirx == 1){
			move = true;
		}else
			move = false;
			
		return move;
	}

	

	void DefineVectors(float dis, Vector3 intersectionVector ){

		leftDistanceVector = new Vector3(intersectionVector.x - dis,yDifference,intersectionVector.z);
		rightDistanceVector = new Vector3(intersectionVector.x + dis,yDifference,intersectionVector.z);
	}

	
}
