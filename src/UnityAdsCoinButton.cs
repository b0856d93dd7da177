/*
 * Drives a rewarded-video button. Two seconds after start, it enables or disables the button
 * according to whether an ad is ready. Pressing the button plays the rewarded video. When the
 * video finishes, it adds 25 coins, updates the end-screen coin text and checks readiness again.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsCoinButton : MonoBehaviour 
{
    public static UnityAdsCoinButton Instance;
    ShowOptions options;
    public AdVideoButton adVideoButtonScript;

	// Use this for initialization
	void Start () 
    {
        Instance = this;
        options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        // Readiness is first checked two seconds after Start rather than at once. Within this
        // class, later checks happen only after a finished ad.
        Invoke("buttonControle", 2f);
	}

    public void buttonControle()
    {
        if (Advertisement.IsReady())
        {
            adVideoButtonScript.ActiveButton();
        }
        else
        {
            adVideoButtonScript.DisableButton();
        }
    }

    public void buttonDown()
    {
        Advertisement.Show("rewardedVideo", options);
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                CoinManager.istance.setCoinCount(CoinManager.istance.getCoinCount() + 25);
                MenuButtonManager.instance_.endCoinText.text = CoinManager.istance.getCoinCount().ToString();

                buttonControle();

                break;

            // Skipped or failed views grant no coins and leave the button state as it was.
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;

            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
    }
}
