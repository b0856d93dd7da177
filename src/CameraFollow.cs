/*
 * Keeps the camera a fixed horizontal offset ahead of the object tagged playerBlue each physics
 * step, leaving its height unchanged and forcing z to camDistance.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public Transform player;
    public float followDistance;
    public float camDistance;

    void Awake()
    {
    }
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("playerBlue").transform;
    }



    void FixedUpdate()
    {
        float camPos = player.position.x;
        transform.position = new Vector3(camPos + followDistance, transform.position.y, camDistance);

    }
}
