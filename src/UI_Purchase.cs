using UnityEngine;

public class UI_Purchase : MonoBehaviour {


    public float _purchaseAmount; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PurchaseCoinn(float _coinAmount)
    {
        
    }
}
