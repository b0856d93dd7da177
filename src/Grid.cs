/*
 * Draws editor gizmo grid lines in the XY plane around the current camera, spaced by width and
 * height.
 */
using UnityEngine;

public class Grid : MonoBehaviour
{
    public float width = 32f;

    public float height = 32f;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnDrawGizmos()
    {
        Vector3 position = Camera.current.transform.position;
        for (float i = position.y - 800f; i < position.y + 800f; i += height)
        {
            // Flooring snaps each line to a multiple of height. For example, i = 50 with height 32
            // gives y = 32, so lines stay world-aligned as the camera moves.
            Gizmos.DrawLine(new Vector3(-1000f, Mathf.Floor(i / height) * height, 0f), new Vector3(1000f, Mathf.Floor(i / height) * height, 0f));
        }
        for (float j = position.x - 1200f; j < position.x + 1200f; j += width)
        {
            Gizmos.DrawLine(new Vector3(Mathf.Floor(j / width) * width, -1000f, 0f), new Vector3(Mathf.Floor(j / width) * width, 1000f, 0f));
        }
    }
}
