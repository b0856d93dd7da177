using UnityEngine;

public class UnibillTestNeon : MonoBehaviour
{

    public int CoinPack;

    // Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void PurchaseCoinz()
    {
        
    }

    /// <summary>
    /// Only writes a marker line to the log; changes no coin count.
    /// </summary>
    public void DebitCoinz()
    {
        Debug.Log("-------debit coinz-----------");
    }
}
