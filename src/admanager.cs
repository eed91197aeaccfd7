using UnityEngine;
using System.Collections;
using AudienceNetwork;

/// <summary>
/// Singleton that persists across scenes and serves ads from Unity Ads first, falling back to
/// Facebook Audience Network. Rewards go to VehicleSelection or LevelSelection through their static
/// instances.
/// </summary>
public class admanager : MonoBehaviour {
    public static admanager instance;
    public bool testing;

    [Header("Facebook")]
    [Space(2)]
    public string facebook_banner;
    public string facebook_insterstial;
    public string facebook_rewarded_video;
    public bool child_directed;

    private InterstitialAd interstitialAd;
    private bool isLoaded;

    private bool didClose;
 private RewardedVideoAd rewardedVideoAd;
 private bool isLoadedRewarded;
 private bool didCloseRewarded;
 [Header("unity")]
 [Space(2)]
    public string unityID;
    public string unity_banner;

    // Use this for initialization
    void Awake () {
        // The most recent Awake wins, so callers always reach the last created manager through
        // this reference.
        instance = this;
        if (testing) {
			    
                facebook_banner = "YOUR_PLACEMENT_ID"; 
               facebook_insterstial = "YOUR_PLACEMENT_ID"; 
               facebook_rewarded_video = "YOUR_PLACEMENT_ID";
            }
            AdSettings.SetIsChildDirected (child_directed); // (EU users) Set to 'true' if the app or web page should be treated as child directed according to COPPA/GDPR
            // Keeping this object alive across scene loads keeps the registered ad objects and
            // their callbacks alive with it.
            DontDestroyOnLoad (this.gameObject);
    }

    void Start()
    {
        StartCoroutine (init ());
    }

    public void showAd()
    {
        // With no placement id this checks the default Unity placement. Whichever network shows, a
        // new Facebook interstitial is requested so the fallback stays stocked.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            
            showUnityAds();
            LoadInterstitial();
            UnityEngine.Advertisements.Advertisement.Initialize(unityID, testing);
        }
        else
        {
          
            ShowInterstitial();
            LoadInterstitial();
            UnityEngine.Advertisements.Advertisement.Initialize(unityID, testing);
        }

    }

    public void showRewardedVideoo()
    {
        // Unity is tried first. Facebook is used only when its rewarded video has already loaded;
        // otherwise nothing is shown and no notice appears.
        if (UnityEngine.Advertisements.Advertisement.IsReady(/* placement id = */ "rewardedVideo"))
        {

            ShowUnityRewardedVideo();
            UnityEngine.Advertisements.Advertisement.Initialize(unityID, testing);
        }
        else
        {
            if (isLoadedRewarded)
            {
                ShowRewardedVideo();
                LoadRewardedVideo();
            }
        }
    }

    IEnumerator init()
    {
        UnityEngine.Advertisements.Advertisement.Initialize(unityID, testing);
        LoadInterstitial();
        LoadRewardedVideo();
        UnityEngine.Advertisements.Advertisement.Initialize(unityID, testing);
        yield return new WaitForSeconds(0.5f);
    }

    public void showUnityBanner()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady(unity_banner))
        {
            UnityEngine.Advertisements.Advertisement.Banner.Show(unity_banner);
            
        }
    }

    public void showUnityAds()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
    }

    private void ShowUnityRewardedVideo()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady(/* placement id = */ "rewardedVideo"))
        {
            // Optional, specify a callback to receive notification when the video is finished playing
            UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions { resultCallback = HandleShowResult };
            UnityEngine.Advertisements.Advertisement.Show(/* placement id = */ "rewardedVideo", /* ShowOptions = */ options);
        }
    }


    /// <summary>
    /// Rewards are granted only on Finished. rewardXp is checked before watchvideoBool, so if both
    /// are set only the score reward applies and watchvideoBool stays set. Each flag is cleared
    /// when used so a later result cannot pay out twice.
    /// </summary>
    private void HandleShowResult(UnityEngine.Advertisements.ShowResult result)
    {
        switch (result) {
            case UnityEngine.Advertisements.ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (VehicleSelection.instance.rewardXp)
                {
                    int score = PlayerPrefs.GetInt("TotalScore");
                    // Each finished video adds 100, e.g. a stored 250 becomes 350. A missing key
                    // reads as 0.
                    score = score + 100;
                    PlayerPrefs.SetInt("TotalScore", score);
                    VehicleSelection.instance.updateXp();
                    VehicleSelection.instance.rewardXp = false;
                    VehicleSelection.instance.HideAllCars();
                    VehicleSelection.instance.cashAdded.SetActive(true);
                }
                else if (LevelSelection.instance.watchvideoBool)
                {
                    LevelSelection.instance.watchvideoBool = false;
                    // The count starts at 5 when the key is absent, so the first finished video
                    // stores 4 and the fifth stores 0 and unlocks all levels. Any value at or
                    // below zero unlocks again.
                    int remainingVideos = PlayerPrefs.GetInt("remainingVideos", 5);
                    remainingVideos--;
                    PlayerPrefs.SetInt("remainingVideos", remainingVideos);
                    LevelSelection.instance.remainVideoTextUpdator();
                    if (remainingVideos <=0)
                    {
                        LevelSelection.instance.unlockAllLevels();
                        LevelSelection.instance.congratulation.SetActive(true);
                    }
                }
                break;
            case UnityEngine.Advertisements.ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                // Skipped and Failed give no reward and both show the same no-ads notice.
                VehicleSelection.instance.HideAllCars();
                VehicleSelection.instance.noAdsDia.SetActive(true);
                break;
            case UnityEngine.Advertisements.ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                VehicleSelection.instance.HideAllCars();
                VehicleSelection.instance.noAdsDia.SetActive(true);
                break;
        }
    }



    /// <summary>
    /// fbs ads
    /// </summary>
    public void LoadInterstitial()
    {
        // Every load builds a new ad object and drops the reference to the previous one. Register
        // ties its callbacks to this GameObject.
        interstitialAd = new InterstitialAd(facebook_insterstial);
        interstitialAd.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate () {
            Debug.Log("Interstitial ad loaded.");
            // isLoaded is set only here and gates ShowInterstitial.
            isLoaded = true;
            didClose = false;
            // Interstitial ad is loaded and ready to be displayed
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate (string error) {
            Debug.Log("Interstitial ad failed to load with error: " + error);
            // Ad failed to load, check error for reason.
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate () {
            Debug.Log("Interstitial ad logged impression.");
        };
        interstitialAd.InterstitialAdDidClick = delegate () {
            Debug.Log("Interstitial ad clicked.");
        };
        interstitialAd.interstitialAdDidClose = delegate () {
            Debug.Log("Interstitial ad did close.");
            // Recorded so the Android activity-destroyed handler can tell a normal close from an
            // abrupt one.
            didClose = true;
            if (interstitialAd != null)
            {
                interstitialAd.Dispose();
            }
        };

        // For Android Only.
        interstitialAd.interstitialAdActivityDestroyed = delegate () {
            // For Android Only. Ad destroyed. Not typically needed, however if for
            // some reason the ad activity is destroyed for interstitials or
            // rewarded videos without being closed it is recommended to resume your
            // app in this method if it was paused in didClose.
            if (!didClose)
            {
                Debug.Log("Interstitial activity destroyed without being closed first.");
                Debug.Log("Game should resume.");
            }
        };

        interstitialAd.LoadAd();
    }

    // Can show after receiving callback InterstitialAdDidLoad
    public void ShowInterstitial()
    {
        // When nothing has loaded, no ad is shown; only a new load is started.
        if (isLoaded)
        {
            interstitialAd.Show();
            // Cleared before reloading so the ad just shown is not shown again.
            isLoaded = false;
            LoadInterstitial();
        }
        else
        {
            LoadInterstitial();
        }
    }

    // Destroyed CallBack
    void OnDestroy()
    {
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        Debug.Log("InterstitialAdTest was destroyed!");
        OnDestroyRewarded();
    }

    public void LoadRewardedVideo()
    {
        RewardData data = new RewardData();
        data.UserId = "USER_ID";
        data.Currency = "REWARD_ID";
        rewardedVideoAd = new RewardedVideoAd(facebook_rewarded_video, data);
        rewardedVideoAd.Register (gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        rewardedVideoAd.RewardedVideoAdDidLoad = delegate () {
            Debug.Log ("RewardedVideo ad loaded.");
            isLoadedRewarded = true;
            didCloseRewarded = false;

            // Rewarded Video is loaded and ready to be displayed
        };
        rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error) {
            Debug.Log("RewardedVideo ad failed to load with error: " + error);
            // Load failures reach the player as the no-ads notice on the vehicle screen.
            VehicleSelection.instance.HideAllCars();
            VehicleSelection.instance.noAdsDia.SetActive(true);
            // Ad failed to load, check error for reason.
        };
        rewardedVideoAd.RewardedVideoAdWillLogImpression = delegate () {
            Debug.Log ("RewardedVideo ad logged impression.");
        };
        rewardedVideoAd.RewardedVideoAdDidClick = delegate () {
            Debug.Log ("RewardedVideo ad clicked.");
            // Rewarded Video Ad was clicked.
        };

        // Emitted only when placement id passed is for Rewarded Video.
        // You should reward the user only in this callback.
        rewardedVideoAd.RewardedVideoAdDidSucceed = delegate () {
            // This reward logic matches the Finished branch of HandleShowResult. A change to
            // amounts or counters must be made in both places.
            Debug.Log("Rewarded video ad validated by server");
            if (VehicleSelection.instance.rewardXp)
            {
                int score = PlayerPrefs.GetInt("TotalScore");
                score = score + 100;
                PlayerPrefs.SetInt("TotalScore", score);
                VehicleSelection.instance.updateXp();
                VehicleSelection.instance.rewardXp = false;
                VehicleSelection.instance.HideAllCars();
                VehicleSelection.instance.cashAdded.SetActive(true);
            }
            else if (LevelSelection.instance.watchvideoBool)
            {
                LevelSelection.instance.watchvideoBool = false;
                // Uses the same counter and default of 5 as the Unity path, so videos from both
                // networks count toward one unlock.
                int remainingVideos = PlayerPrefs.GetInt("remainingVideos", 5);
                remainingVideos--;
                PlayerPrefs.SetInt("remainingVideos", remainingVideos);
                LevelSelection.instance.remainVideoTextUpdator();
                if (remainingVideos <= 0)
                {
                    LevelSelection.instance.unlockAllLevels();
                    LevelSelection.instance.congratulation.SetActive(true);
                }
            }
        };

        // Emitted only when placement id passed is for Rewarded Video.
        // This should be a rare occurance and indicates the server could not validate the reward in time.
        rewardedVideoAd.RewardedVideoAdDidFail = delegate () {
            Debug.Log("Rewarded video ad not validated, or no response from server");
            VehicleSelection.instance.HideAllCars();
            VehicleSelection.instance.noAdsDia.SetActive(true);
        };

        rewardedVideoAd.RewardedVideoAdDidClose = delegate () {
            Debug.Log("Rewarded video ad did close.");
            VehicleSelection.instance.HideAllCars();
            VehicleSelection.instance.noAdsDia.SetActive(true);
            // Lets the activity-destroyed handler detect that the video closed normally.
            didCloseRewarded = true;
            if (rewardedVideoAd != null)
            {
                rewardedVideoAd.Dispose();
            }
            // Rewarded Video View is closed now. 
            // Game should resume here if it is paused in didClose
        };

        // For Android Only.
        rewardedVideoAd.rewardedVideoAdActivityDestroyed = delegate () {
            // For Android Only. Ad destroyed. Not typically needed,
            // however if for some reason the ad activity is destroyed it is recommended
            // to resume your app in this method if it was paused in didClose.
            if (!didCloseRewarded)
            {
                Debug.Log("Rewarded video activity destroyed without being closed first.");
                Debug.Log("Game should resume. User should not get a reward.");
            }
        };

        // Initiate load of ad.
        rewardedVideoAd.LoadAd();
    }

    // Can show after receiving callback RewardedVideoAdDidLoad
    public void ShowRewardedVideo()
    {
        // Only a loaded video is shown. Otherwise a load is started and the caller gets nothing
        // this time.
        if (isLoadedRewarded)
        {
            rewardedVideoAd.Show();
            // Cleared before the next load so the loaded state belongs only to the new ad.
            isLoadedRewarded = false;
            LoadRewardedVideo();
        }
        else
        {
            LoadRewardedVideo();
        }
    }

    void OnDestroyRewarded()
    {
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd.Dispose();
        }
        Debug.Log("RewardedVideoAdTest was destroyed!");
    }
}
