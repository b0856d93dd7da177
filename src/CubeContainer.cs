/*
 * Holds editable cube, sphere and capsule positions; its Unity callbacks are empty.
 */
using UnityEngine;

public class CubeContainer : MonoBehaviour
{
    public Vector3[] CubePos;
    public Vector3[] SpherePos;
    public Vector3[] CapsulePos;

    void OnEnable()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
