/*
 * Gates continuing with coins. Continue asks CoinManager whether manager.requiredCoinForContinue
 * coins are held and, if so, sets manager.isCoinUsed. DisableButton and EnableContinuehButton
 * switch the button's click handling and tint its images between white and half-transparent gray.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueButton : MonoBehaviour {

    public GameManager manager;

    public Button coinButton;
    public Image coinIcon;
    public Text coinText;
    public Image button;
    public Image multiply;

    Color grayedout;

    void Awake()
    {
        // Set in Awake so it is ready before any DisableButton call.
        grayedout = new Color(0.5f,0.5f,0.5f,0.5f);
    }
    public void Continue()
    {
        if (CoinManager.istance.hasCoin(manager.requiredCoinForContinue))
        {
            manager.isCoinUsed = true;
        }
        else
        {
            Debug.Log(1111111111);
        }
    }

    public void DisableButton()
    {
        coinButton.enabled = false;

        coinIcon.color = grayedout;
        coinText.color = grayedout;
        button.color = grayedout;
    }
    public void EnableContinuehButton()
    {
        coinButton.enabled = true;

        coinIcon.color = Color.white;
        coinText.color = Color.white;
        button.color = Color.white;
    }

}
