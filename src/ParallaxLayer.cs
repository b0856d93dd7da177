using UnityEngine;

/// <summary>
/// Holds a layer's swap and connection points; it has no logic.
/// </summary>
public class ParallaxLayer : MonoBehaviour {

	public Transform _swapPoint;
	public Transform _connectionPoint;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	
}
