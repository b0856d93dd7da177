/*
 * Plays a touch particle effect either at a random point in the box spanned by topLeft and
 * topRight or at the mouse position converted to world space.
 */
using UnityEngine;

public class VirtualTouch : MonoBehaviour {

    public Transform topLeft;
    public Transform topRight;
    public ParticleSystem touchParticle;
    public void MakeTouchEffect()
    {
        Vector3 pos = Vector3.zero;
        pos.x =Random.RandomRange(topLeft.position.x,topRight.position.x);
        pos.y = Random.RandomRange(topRight.position.y, topLeft.position.y);
        Debug.Log("taç partikıl" );
        touchParticle.transform.position = pos;
        touchParticle.Play();

    }
    public void MakeMouseTouchEffect()
    {
        Vector3 pos = Input.mousePosition;
        pos = Camera.main.ScreenToWorldPoint(pos);
        // Forces depth to -9, replacing whatever z ScreenToWorldPoint produced.
        pos.z = -9;
        Debug.Log("taç partikıl : " + pos);
        touchParticle.transform.position = pos;
        touchParticle.Play();

    }

}
