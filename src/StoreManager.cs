/*
 * Exposes itself through a static instance set in Awake, and SetButtonProperties takes a coin id
 * together with a purchase button.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreManager : MonoBehaviour
{
    public static StoreManager instanceSM;


    void Awake()
    {
        instanceSM = this;
    }

    public void SetButtonProperties(string _coinID, UI_PurchaseButton targetButton)
    {
        switch (_coinID)
        {
            case "coin_xsmall":
                break;
        }

    }

}
