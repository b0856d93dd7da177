/*
 * Closes the store by passing "exit" to the shared menu manager's store handler.
 */
using UnityEngine;

public class UI_StoreExit : MonoBehaviour
{
	public Animator storeAnim;
    // Use this for initialization
    void Start()
    {
		
    }
	
    public void ExitStore()
    {
        MenuButtonManager.instance_.StoreMenu("exit");
    }
}
