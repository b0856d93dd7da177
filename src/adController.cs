/*
 * Manages the game's ads: a bottom banner and interstitials through the mobile ad plugin, and
 * rewarded videos through Unity Ads. Awake initialises both services, preloads an interstitial,
 * creates the banner and wires the callbacks. A "remove_ads" PlayerPrefs key stops banners and
 * interstitials from showing. isBannerActive links showBannerWait, showBanner and hideBanner.
 * AdState and canWatch track a rewarded video from ShowIncentivizedAd through to the result
 * callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class adController : MonoBehaviour 
{

    public static adController Instance;

    public enum VideoAdState
    {
        Complete,
        Incomplete,
        Watching,
        Wait
    }
    public VideoAdState AdState;

    public bool continueWithAd;
    public bool videocomplete;
    public bool canWatch;

    public GameManager gmanager;

    ShowOptions options;

    private bool isBannerActive;
    private bool audioPlaying;


    GoogleMobileAdBanner banner;


    /// <summary>
    /// Counts successful banner shows; starting at 1, the fifth, tenth and every later multiple of
    /// five also refresh the banner.
    /// </summary>
    int IRefleshCount = 1;

    /// <summary>
    /// Counts end-game calls; starting at 1, only even values show an interstitial, so it shows on
    /// every second call.
    /// </summary>
    int IendGameShowInterstitial = 1;

    void Awake()
    {
        Instance = this;
        continueWithAd = false;

        canWatch = true;

        
        if (!GoogleMobileAd.IsInited)
            GoogleMobileAd.Init();

        // Reloading on close keeps an interstitial prepared for the next end-game call.
        GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
        GoogleMobileAd.LoadInterstitialAd();


        if (banner == null)
        {
            banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);

            isBannerActive = true;
            banner.OnLoadedAction += HandleOnLoadedAction;
        }



        // initialise game ID for Advertisements
        string gameId = "YOUR_UNITY_ADS_GAME_ID";
        if (Advertisement.isSupported && gameId != string.Empty)
        {
            Advertisement.Initialize(gameId);
        }

        options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
    }

    #region ##### BANNER #####

    void HandleOnLoadedAction(GoogleMobileAdBanner ban)
    {
        // The banner starts visible when it is created, so once loaded it is hidden unless the
        // game is on the main menu and ads have not been removed.
        if (GameManager.GameState != GameManager.GameStateManager.MAINMENU ||
            PlayerPrefs.HasKey("remove_ads"))
        {
            hideBanner();
        }
    }
    #endregion

    #region ##### Ad CALLBACKS #####

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                AdState = VideoAdState.Complete;
                break;

            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                AdState = VideoAdState.Incomplete;
                break;

            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                AdState = VideoAdState.Incomplete;
                break;
        }
    }

    void OnInterstisialsClosed()
    {
        GoogleMobileAd.LoadInterstitialAd();
    }
    #endregion

    #region ##### PUBLIC FUNCTIONS #####
    // ANY BANNER AD

    void showBanner()
    {
		
        if(PlayerPrefs.HasKey("remove_ads"))
            return;
		

        // showBannerWait sets isBannerActive before the delay; if hideBanner runs during the
        // delay, it clears the flag and this show does nothing.
        if (banner != null && isBannerActive && 
                GameManager.GameState == GameManager.GameStateManager.MAINMENU )
        {
            banner.Show();
			
            if ((IRefleshCount % 5) == 0)
            {
                banner.Refresh();
            }
            IRefleshCount++;
        }
        Debug.Log("show banner");
    }

    // waits before showing the banner
    public void showBannerWait(float wait)
    {
        if (PlayerPrefs.HasKey("remove_ads"))
            return;

        // It only schedules a show when the banner is inactive, so repeated calls while the banner
        // is active do not stack delayed shows.
        if (banner != null && !isBannerActive)
        {
            isBannerActive = true;
            Invoke("showBanner", wait);
        }
    }

    public void hideBanner()
    {
        if (banner != null)
        {
            isBannerActive = false;
            banner.Hide();
        }
        Debug.Log("hide banner");
    }



    #region ##### Interstitial #####

    public void endGameShowInterstitial()
    {
        if (PlayerPrefs.HasKey("remove_ads"))
            return;
        Debug.Log ("show Interstitial  -  " + IendGameShowInterstitial.ToString ());

        // Example: the first call sees 1 and skips; the second sees 2 and shows an interstitial
        // or, if none is ready, only loads one. The counter advances either way.
        if ((IendGameShowInterstitial % 2) == 0)
        {

            if (GoogleMobileAd.IsInterstitialReady)
            {
                GoogleMobileAd.ShowInterstitialAd();
            

            }
            else
            {
                GoogleMobileAd.LoadInterstitialAd();
            }
       }
        IendGameShowInterstitial++;
    }
    #endregion


    #region ##### INCENTIVIZED ADVERTISEMENTS #####


    public void FetchIncentivizedAd()
    {
        canWatch = true;
    }

    public void ShowIncentivizedAd()
    {
        //check ready state
        if (Advertisement.IsReady() && canWatch)
        {
            AdState = VideoAdState.Watching;
            // canWatch stays false until FetchIncentivizedAd is called, which blocks a second
            // show. AdState stays Watching until the result callback sets Complete or Incomplete.
            canWatch = false;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public bool CheckAd()
    {
        return Advertisement.IsReady(); 
    }
    #endregion

    
    #endregion
}
