using UnityEngine;

/// <summary>
/// This matches UI_StoreButton without the CoinManager field and fires the store's "start" trigger.
/// </summary>
public class UI_StoreButton1: MonoBehaviour
{

    public Animator storeAnim;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenStore()
    {
        storeAnim.SetTrigger("start");
    }
}
