/*
 * Plain data holder for per-object flags, a target object and a scale factor.
 */
using UnityEngine;

public class DupeChainHandle
{
    public bool hasBeenMoved;

    public bool hasMotorShifted;
    
    public bool motorIsPaused;

    public bool scaleUpdated;

    public GameObject targetGameObject;

    public float macroScale = 1f;
}
