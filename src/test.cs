using UnityEngine;

public class test : MonoBehaviour {
    public ParticleSystem par;
    public bool on;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Emission is reapplied every frame, so toggling on in the Inspector takes effect straight
        // away.
        par.enableEmission = on;
	}
}
