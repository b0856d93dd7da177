/*
 * Debug helper that runs each frame while the left mouse button is held. It raycasts the UI under
 * the cursor, logs every hit in order, and moves the topmost hit to the cursor when it is tagged
 * InventoryItem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MouseDebug : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
    void OnMouseDown() {
        Application.LoadLevel("SomeLevel");
    }
	// Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            PointerEventData pointerData = new PointerEventData(EventSystem.current)
            {
                position = Input.mousePosition
            };


            List<RaycastResult> results = new List<RaycastResult>();
            // RaycastAll returns results sorted front to back, so index 0 is the topmost element.
            EventSystem.current.RaycastAll(pointerData, results);

            if (results.Count > 0)
            {

                if (results[0].gameObject.tag == "InventoryItem")
                    results[0].gameObject.transform.position = Input.mousePosition;

                for (int i = 0; i < results.Count; i++)
                {
                    Debug.Log("Clicked Object : " + results[i].gameObject.name + " -->" + i);
                }
            }

        }

    }
}
