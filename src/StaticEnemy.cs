/*
 * Drives hazard movement each frame. A saw spins and, when dynamicSaw is set, patrols between its
 * min and max bounds on either x or y. An apkant object bobs vertically, either between the up and
 * down transforms (apkantUst) or within one unit of its Awake position (apkantAlt). The saw and
 * apkant flags are checked separately, so both kinds of movement can run on one object, and
 * restarting gates only the saw branch.
 */
using UnityEngine;

public class StaticEnemy : MonoBehaviour {

    public bool stake;
    public bool saw;
    public bool goLeft = true;
    public bool goDown = true;
    public bool dynamicSaw;
    public float sawVelocity = 3f;
    public float sawRotationSpeed = 600f;

    private bool initCurrent = true;

    public float maxX;
    public float minX;

    public float maxY;
    public float minY;

    public Transform up;
    public Transform down;

    public bool onXdirection;

    public bool apkant;
    public float apkantSpeed;

    /// <summary>
    /// Captured in Awake, so the apkantAlt band stays centred on that spot even if the object is
    /// moved later.
    /// </summary>
    private Vector3 currentApkantPosition;

    /// <summary>
    /// Signs of travel for the two apkant modes: the upper mode starts moving down and the lower
    /// mode starts moving up.
    /// </summary>
    private float directionOfApkantUst = -1f;
    private float directionOfApkantAlt = 1f;

    public bool apkantUst;
    public bool apkantAlt;

    public GameObject blockBreakingParticle;

    private bool restarting;

    private GameManager gameManager;

    void Awake() {
    currentApkantPosition = transform.position;
    }

	void Update ()
	{
        if (saw && !restarting) {

            // The spin does not depend on frame rate: 600 degrees per second around z by default.
            transform.Rotate(Vector3.forward * sawRotationSpeed * Time.deltaTime);
            if (dynamicSaw)
            {
                if (onXdirection)
                {

                    // The 0.1 margin turns the saw just before the bound, because MoveTowards
                    // stops exactly on it; for example, with maxX 4 a saw at 3.95 moving right
                    // turns left.
                    if (transform.position.x > maxX-0.1)
                    {
                        goLeft = true;
                    }
                    else if (transform.position.x < minX+0.1)
                    {
                        goLeft = false;
                    }

                    if (goLeft)
                    {
                        // A Vector2 is assigned to a 3D position, so z is reset to 0.
                        transform.position = new Vector2(Mathf.MoveTowards(transform.position.x, minX, Time.deltaTime * sawVelocity), transform.position.y);
                    }
                    else
                    {
                        transform.position = new Vector2(Mathf.MoveTowards(transform.position.x, maxX, Time.deltaTime * sawVelocity), transform.position.y);
                    }
                }
                else
                {
                    if (transform.position.y > maxY-0.1)
                    {
                        goDown = true;
                    }
                    else if (transform.position.y < minY+0.1)
                    {
                        goDown = false;
                    }

                    if (goDown)
                    {
                        transform.position = new Vector2(transform.position.x, Mathf.MoveTowards(transform.position.y, minY, Time.deltaTime * sawVelocity));
                    }
                    else
                    {
                        transform.position = new Vector2(transform.position.x, Mathf.MoveTowards(transform.position.y, maxY, Time.deltaTime * sawVelocity));
                    }
                }
            }
        } 
        if (apkant) {
            if (apkantUst) {
                // Translate works in local space, so a rotated object bobs along its own up axis
                // while the bound checks use world y.
                transform.Translate(Vector3.up * apkantSpeed * directionOfApkantUst * Time.deltaTime);

                // Direction is checked after the move, so the object can pass a bound by one
                // frame's step before it turns.
                if (transform.position.y > up.position.y)
                {
                    directionOfApkantUst = -1;
                }
                else if (transform.position.y < down.position.y) {
                    directionOfApkantUst = 1;
                   
                }
            }
            if (apkantAlt) {
                transform.Translate(Vector3.up * apkantSpeed * directionOfApkantAlt * Time.deltaTime);

                // For example, an Awake y of 2 keeps the object between 1 and 3, apart from a
                // one-frame overshoot.
                if (transform.position.y < currentApkantPosition.y-1)
                {
                    directionOfApkantAlt = 1;
                }
                else if (transform.position.y > currentApkantPosition.y+1)
                {
                    directionOfApkantAlt = -1;

                }
            }
        }
	}


    /// <summary>
    /// Hands the saw's back-and-forth movement over to the physics push it is about to get; the
    /// spin goes on.
    /// </summary>
    public void WarmUpPhysic() {
        dynamicSaw = false;
    }

    /// <summary>
    /// This is a 3D trigger callback, so it fires only with 3D colliders, unlike the 2D callbacks
    /// used elsewhere.
    /// </summary>
    void OnTriggerStay(Collider otherObject)
    {
		if (otherObject.GetComponent<Collider>().tag == "Player")
        {
            Debug.Log("ezme olmalı");
            restarting = true;
            restarting = false;
        }
    }
}
