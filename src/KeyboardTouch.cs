using UnityEngine;

public class KeyboardTouch : MonoBehaviour {
    public VirtualTouch blueVirtual;
    public VirtualTouch redVirtual;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The arrow keys stand in for the two buttons: up plays the blue effect and down plays the
        // red one.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            blueVirtual.MakeTouchEffect();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            redVirtual.MakeTouchEffect();
        }
	}
}
