/*
 * Button hook that forwards a coin amount to CoinManager.DebitTest.
 */
using UnityEngine;

public class UI_DebitItem : MonoBehaviour 
{
	// Use this for initialization
	void Start () {
	
	}

    public void DebitButtonTest(int value)
    {
        CoinManager.istance.DebitTest(value);
    }
}
