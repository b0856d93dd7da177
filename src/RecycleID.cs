/*
 * Calls Recycle on the parent transform of any collider entering this trigger.
 */
using UnityEngine;

public class RecycleID : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D obj)
    {
        obj.transform.parent.Recycle();
    }
}
