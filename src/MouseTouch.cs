using UnityEngine;

public class MouseTouch : MonoBehaviour {
    public VirtualTouch mouseVirtual;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Fires once per click, not while the button is held.
        if (Input.GetMouseButtonDown(0))
        {
            mouseVirtual.MakeMouseTouchEffect();
        }
	}
}
