/*
 * Slides a shadow object between offState and onState depending on whether a Light component is on
 * this object, checked each frame. Start picks closingDirection from which state is higher and
 * puts the shadow at offState. LightsOn moves the shadow against closingDirection and LightsOff
 * moves it along closingDirection. Each stops by comparing absolute y values.
 */
using UnityEngine;

public class PlatformLight : MonoBehaviour
{
    public Transform offState;
    public Transform onState;
    public float actionSpeed;
    public int closingDirection;

    public bool light;
    public GameObject shadow;
    public Renderer render;
    // Use this for initialization
    void Start()
    {
        light = false;
        if (offState != null && onState != null)
        {
            // Example: onState at y 3 above offState at y 1 gives -1, so LightsOn moves the shadow
            // up and LightsOff moves it down.
            if (onState.position.y > offState.position.y)
            {
                closingDirection = -1;
            }
            else
                closingDirection = 1;
        }
        else
        {
            Debug.Log("offstate or onstate is null.");
        }
        shadow.transform.position = offState.position;
    }

    // Update is called once per frame
    void Update()
    {
        //light ON
        if (GetComponent<Light>())
        {
            LightsOn();
        }
        else
        {
            LightsOff();
        }
    }

    public void LightsOn()
    {
        // Compares distances from y = 0, not signed heights.
        if (Mathf.Abs(shadow.transform.position.y) < Mathf.Abs(onState.position.y))
        {
            shadow.transform.Translate
            (Vector3.up * actionSpeed * closingDirection * -1 * Time.deltaTime);
            print(transform.name + " is on Fire " + Mathf.Abs(transform.position.y) + "    " + Mathf.Abs(onState.position.y));

        }
    }

    public void LightsOff()
    {
        if (Mathf.Abs(shadow.transform.position.y) > Mathf.Abs(offState.position.y))
        {
            shadow.transform.Translate
       (Vector3.up * actionSpeed * closingDirection * Time.deltaTime);
        }
    }
}
