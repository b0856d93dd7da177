/*
 * Sets the main camera's orthographic size from its aspect ratio in Awake: 5 at 1.7 or wider, 5.2
 * from 1.5, otherwise 5.6; for example, 16:9 (about 1.78) gives 5.
 */
using UnityEngine;

public class SetCamSize : MonoBehaviour
{
    private float w;
    private float h;

    void Awake()
    {
        if (Camera.main.aspect >= 1.7)
        {
            Camera.main.orthographicSize = 5;
        }
        else if (Camera.main.aspect >= 1.5)
        {
            Camera.main.orthographicSize = 5.2f;
        }
        else
        {
            Camera.main.orthographicSize = 5.6f;
        }
    }

    void Update()
    {
    }
}
