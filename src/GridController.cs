using UnityEngine;

/// <summary>
/// Holds grid and colour settings for the inspector; it has no per-frame logic.
/// </summary>
public class GridController : MonoBehaviour {

	public VectorGrid[] grid;
	public Transform screenLeft;
	public Transform screenRight;
	public float gridLength;
	public bool canShift;
	public Color thickLineBlue;
	public Color thinLineRed;

    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

	

}
