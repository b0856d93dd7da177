/*
 * Purchase button that registers itself with CoinManager by buttonID half a second after Start.
 * When pressed, it enables the touch blocker through MenuButtonManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PurchaseButton : MonoBehaviour
{
    public string buttonID;
    public Text _priceLabel;
    public Text _amountLabel;
    public int _itemIndex;
    public string _itemId; 
    
    void Start()
    {
        // An empty buttonID skips registration and only logs a reminder.
        if (buttonID != string.Empty)
        {
            Invoke("SetProperties", 0.5f);
        }
        else
        {
            Debug.Log(" >>> Enter Button ID !!!");
        }
    }

    public void Purchase()
    {
        MenuButtonManager.instance_.TouchBlock(true);
    }

    void SetProperties()
    {
        CoinManager.istance.SetButtonProperties(buttonID,this);
    }

    


}
