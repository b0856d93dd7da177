/*
 * Moves this object forward by shiftAmount on x whenever it is more than width behind the target;
 * InitObjPos restores the position recorded in Start.
 */
using UnityEngine;

public class SimpleShift : MonoBehaviour {

    public Transform target;
    public Vector3 initialPos;

    public float shiftAmount;

    public float width;

    void Start() {
        initialPos = transform.position;
    }
    void Update()
    {
        // At most one shift happens per frame, so a large gap closes over several frames.
        if (transform.position.x + width < target.position.x)
        {
            Vector3 position = transform.position;
            position.x += shiftAmount;
            transform.position = position;
        }
    }
    public void InitObjPos() {
        transform.position = initialPos;
    }


}
