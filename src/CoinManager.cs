/*
 * Keeps the player's spendable coin balance in PlayerPrefs under the "coin" key and shows it on
 * the UI. Awake publishes the instance through the static field, and Start polls the stored
 * balance every 0.2 seconds to refresh the board text. Adding coins also shakes the coin icon with
 * a coroutine, and a separate lifetime counter tracks collected coins for an achievement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class CoinManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake so other classes, such as GameManager, can reach the balance without a
    /// reference; the last instance to wake replaces any earlier one.
    /// </summary>
    public static CoinManager istance;
    /// <summary>
    /// Starts at -1 so the first poll replaces it with the stored balance.
    /// </summary>
    private int coinOnUI = -1;
    private int selectedItemIndex;


    public string boardText;
    public Text coinBoard;
    public int beforePurchaseAmount;
    public int unibillCoinAmount;
    public int gameCoinAmount;
    public Text totalCoinText;


    public Text continueAmount;
    public Image coinShakeIcon;
    public bool coinIconShaking;
    public float shakeDuration;
    public float magnitude;
    public float speed;
    private const string DLC_ID = "episode2";
    public Text coin100;
    public Text coin200;

    void Awake()
    {
        istance = this;
    }

    void Start()
    {
        // Polling rather than pushing means the label also catches balance changes written
        // straight to PlayerPrefs.
        InvokeRepeating("UpdateUICoin", 0f, 0.2f);
        boardText = "Coins : ";
        SetButtonLabels();
    }

    public void SetButtonProperties(string _coinID, UI_PurchaseButton targetButton)
    {
        switch (_coinID)
        {
        }
    }

    private void SetButtonLabels()
    {
    }


    void UpdateUICoin()
    {
        if (coinOnUI != this.getCoinCount())
        {
            coinOnUI = this.getCoinCount();
        }
        coinBoard.text = "Total Coins : " + this.getCoinCount();
        gameCoinAmount = PlayerPrefs.GetInt("coin");

    }


    /// <summary>
    /// Example: with a balance of 30, hasCoin(25) is true and hasCoin(31) is false.
    /// </summary>
    public bool hasCoin(int value)
    {
        if (this.getCoinCount() >= value)
            return true;
        return false;
    }

    /// <summary>
    /// The check comes before the write, so a short balance is left untouched and false is
    /// returned; with 30 stored, debitCoin(25) leaves 5.
    /// </summary>
    public bool debitCoin(int value)
    {
        if (this.hasCoin(value))
        {
            this.setCoinCount(this.getCoinCount() - value);
            return true;

        }
        else
            return false;

    }



    public void DebitTest(int coinamount)
    {

    }
    /// <summary>
    /// The coin is added every time, but a new shake starts only when none is running, so repeated
    /// adds never stack coroutines on the icon.
    /// </summary>
    public void AddCoin(int value)
    {
        if (!coinIconShaking)
        {
            coinIconShaking = true;
            StartCoroutine(CoinIconShake());
        }
       
        this.setCoinCount(this.getCoinCount() + value);
    }

    public int getCoinCount()
    {
        return PlayerPrefs.GetInt("coin");
    }

    public void setCoinCount(int value)
    {
        PlayerPrefs.SetInt("coin", value);
    }

    /// <summary>
    /// This lifetime count is kept apart from the spendable balance, so spending never lowers it;
    /// the achievement fires only on the exact step to 1000.
    /// </summary>
    public void CollectedCoins()
    {
        int collectedCoinNumber = PlayerPrefs.GetInt("CollectedCoins");
        collectedCoinNumber++;
        PlayerPrefs.SetInt("CollectedCoins", collectedCoinNumber);
        if (collectedCoinNumber == 1000)
            AchievmentManager.instance_.SetTotalCoinAchv("1000");
    }



    public void CoinText(int amount)
    {
        totalCoinText.text = "You have " +  getCoinCount().ToString() + " Coins";
        continueAmount.text = amount.ToString();
    }

    /// <summary>
    /// The icon moves by noise around its start position and is put back there when elapsed passes
    /// shakeDuration, which also clears the flag for the next shake.
    /// </summary>
    IEnumerator CoinIconShake()
    {
        coinIconShaking = true;
        Vector3 originalPos = coinShakeIcon.rectTransform.position;
        float elapsed = 0f;
        // A random offset makes each shake sample a different stretch of the noise.
        float randomStart = UnityEngine.Random.Range(-1000f, 1000f);
        while (elapsed < shakeDuration)
        {
            elapsed += Time.deltaTime;
            float percentComplete = elapsed / shakeDuration;
            // The damper stays at 1 for the first half of the shake and then falls linearly to 0;
            // at 75% complete it is 1 - clamp(0.5) = 0.5.
            float damper = 1f - Mathf.Clamp(2f * percentComplete - 1f, 0f, 1f);
            float alpha = randomStart + speed * percentComplete;
            // map noise to [-1, 1]
            float x = Util.Noise.GetNoise(alpha, 0, 0) * 2f - 1f;
            float y = Util.Noise.GetNoise(0, alpha, 0) * 2f - 1f;
            x *= magnitude * damper;
            y *= magnitude * damper;
            Vector2 temp = new Vector2(originalPos.x + x, originalPos.y + y);
            coinShakeIcon.rectTransform.position = temp;
         
            yield return null;
        }
        coinShakeIcon.rectTransform.position = originalPos;
        coinIconShaking = false;
    }
    

}
