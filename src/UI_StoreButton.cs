/*
 * Opens the store by firing the "start" trigger on the assigned store Animator.
 */
using UnityEngine;

public class UI_StoreButton : MonoBehaviour {

    public CoinManager _coinManager;
    public Animator storeAnim;

    // Use this for initialization
    void Start () {
	
	}

    public void OpenStore()
    {
        storeAnim.SetTrigger("start");
    }
}
