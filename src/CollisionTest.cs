/*
 * Keeps one shared flag that is cleared while a trigger overlaps an object tagged spike and set
 * again once that object leaves.
 */
using UnityEngine;

public class CollisionTest : MonoBehaviour {

    /// <summary>
    /// Static, so every instance reads and writes the same value, and the most recent trigger event
    /// from any instance decides it.
    /// </summary>
    public static bool canChangePlatform;
	void Start () {
        canChangePlatform = true;
    }
	
	void OnTriggerStay2D (Collider2D obj) {
	
        if (obj.gameObject.tag == "spike") {
            canChangePlatform = false;
        }
    }

    void OnTriggerExit2D(Collider2D obj) {
        
        if (obj.gameObject.tag == "spike")
        {
            canChangePlatform = true;
            Debug.Log("oyuncu platform degistirebilir");
        }
    }
}
