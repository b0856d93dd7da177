/*
 * Switches emission between a blue and a red particle system each frame to match the player's
 * state. It also lets callers move the object to a given height.
 */
using UnityEngine;

public class ChangeParticle : MonoBehaviour {

	public ParticleSystem blueType;
    public ParticleSystem redType;
    public PlayerState playerState;
    public float verticalPos;

    // Use this for initialization
    void Start () {
		blueType.enableEmission=true;
        redType.enableEmission=false;
	}

    // Update is called once per frame
    void Update()
    {
        Change();
    }

    public void Change()
    {
        // Red and RedGravityEffect select red, and Blue and BlueGravityEffect select blue. Any
        // other state leaves the last setting in place.
        if(playerState.currentState == PlayerState.State.Red || playerState.currentState == PlayerState.State.RedGravityEffect){
            blueType.enableEmission=false;
            redType.enableEmission=true;
        }else
        if(playerState.currentState == PlayerState.State.Blue || playerState.currentState == PlayerState.State.BlueGravityEffect){
            blueType.enableEmission=true;
            redType.enableEmission=false;
        }
    }

    public void VerticalShift(float y)
    {
        // Only y changes; x and z are kept.
        Vector3 temp = transform.position;
        temp.y = y;
        transform.position = temp;
    }
}
