using UnityEngine;

public class adTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
}
