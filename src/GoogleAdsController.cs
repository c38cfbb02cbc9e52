/*
 * Wraps the Google Mobile Ads interstitial and rewarded-video calls. Each ad slot has a Request
 * method that loads the ad and wires its listeners, a loaded check and a Show method. The rewarded
 * slots share the plugin's single rewarded instance, so Show records which slot was played in
 * shownRewardedVideoId. The reward handlers pay out only for that slot: doubling a daily gift,
 * celebrating double coins, or reviving through the scene manager. A closed interstitial
 * immediately requests the next one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdsController : MonoBehaviour {

    /// <summary>
    /// These ad unit ids are passed to the loads below. The rewarded ones are also compared against
    /// shownRewardedVideoId to tell the slots apart.
    /// </summary>
    private const string DAILY_GIFT_VIDEO_ID = "YOUR_DAILY_GIFT_VIDEO_AD_UNIT_ID";
    private const string GAME_OVER_INTERSTITIAL_ID = "YOUR_GAME_OVER_INTERSTITIAL_AD_UNIT_ID";
    private const string DOUBLE_COINS_REWARDED_ID = "YOUR_DOUBLE_COINS_REWARDED_AD_UNIT_ID";
    private const string SAVE_ME_VIDEO_AD_ID = "YOUR_SAVE_ME_VIDEO_AD_UNIT_ID";

    public LevelWinDoubleCoinsController levelWinDoubleCoinsController;
    public DailyGiftController dailyGiftController;
    private InterstitialAd interstitialAd;
    private RewardBasedVideoAd dailyVideoRewardAd;
    private RewardBasedVideoAd doubleCoinsVideoAd;
    private RewardBasedVideoAd saveMeVideoAd;
    // The rewarded slot whose video was shown last, so only that slot pays its reward.
    private string shownRewardedVideoId;
    /// <summary>
    /// Taken from the static singleton in Start and used only by the save-me reward, so that reward
    /// needs Start to have run with the singleton already set.
    /// </summary>
    private SceneManger sceneManger;
    private void Start()
    {
        sceneManger = SceneManger.sceneMangerSingleTone;
        
    }
    //___________________________Interstitial Ad Part Start________________________
    //Request Interstitial Ad
    public void RequestInterstitial()
    {
        // A new interstitial is built for each request, with a fresh set of listeners, and the one
        // it replaces is destroyed.
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
        interstitialAd = new InterstitialAd(GAME_OVER_INTERSTITIAL_ID);
        // Listeners attach to this new object only, so the old one's handlers go with it. Of the
        // five handlers, only the closed handler acts.
        interstitialAd.OnAdClosed += HandleOnClosed;
        interstitialAd.OnAdFailedToLoad += HandleOnFailed;
        interstitialAd.OnAdOpening += HandleOnAdOpening;
        interstitialAd.OnAdLoaded += HandleOnLoaded;
        interstitialAd.OnAdLeavingApplication += HandleOnLeaving;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        interstitialAd.LoadAd(request);
    }

    /// <summary>
    /// The leaving, loaded, opening and failed handlers do nothing. A failed load therefore leaves
    /// the interstitial unloaded until RequestInterstitial is called again.
    /// </summary>
    void HandleOnLeaving(object sender, System.EventArgs e)
    {
        return;
    }

    void HandleOnLoaded(object sender, System.EventArgs e)
    {
        return;
    }

    void HandleOnAdOpening(object sender, System.EventArgs e)
    {
        return;
    }

    void HandleOnFailed(object sender, AdFailedToLoadEventArgs e)
    {
        return;
    }

    void HandleOnClosed(object sender, System.EventArgs e)
    {
        // Loading the next interstitial as soon as one closes keeps one ready for the next
        // ShowInterstitial.
        RequestInterstitial();
    }

    public void ShowInterstitial()
    {
        // interstitialAd exists only after RequestInterstitial has run, so this method and
        // IsInterstitialLoaded rely on that call coming first. An ad that is still loading is not
        // shown.
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
    }
    public bool IsInterstitialLoaded()
    {
        return interstitialAd.IsLoaded();
    }

    private void OnDestroy()
    {
        // Releases the current interstitial when the component is destroyed.
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
    }
    //___________________________Interstitial Ad Part End________________________

    //___________________________Daily Video Ad Part Start________________________
    //Request Daily Gift video ad
    public void RequestDailyVideoAd()
    {
        // All three rewarded fields take the same RewardBasedVideoAd.Instance, so loading one slot
        // replaces what another slot loaded. Their listeners all attach to that one object, and
        // each slot's reward handlers act only when that slot showed the video.
        dailyVideoRewardAd = RewardBasedVideoAd.Instance;
        // The request carries the test device id, and all three rewarded requests build it the
        // same way.
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        dailyVideoRewardAd.LoadAd(request, DAILY_GIFT_VIDEO_ID);

        //Removing the listeners of an earlier request, so each is attached once
        dailyVideoRewardAd.OnAdClosed -= DailyVideoRewardAd_OnAdClosed;
        dailyVideoRewardAd.OnAdLoaded -= DailyVideoRewardAd_OnAdLoaded;
        dailyVideoRewardAd.OnAdOpening -= DailyVideoRewardAd_OnAdOpening;
        dailyVideoRewardAd.OnAdStarted -= DailyVideoRewardAd_OnAdStarted;
        dailyVideoRewardAd.OnAdRewarded -= DailyVideoRewardAd_OnAdRewarded;
        dailyVideoRewardAd.OnAdCompleted -= DailyVideoRewardAd_OnAdCompleted;
        dailyVideoRewardAd.OnAdFailedToLoad -= DailyVideoRewardAd_OnAdFailedToLoad;
        dailyVideoRewardAd.OnAdLeavingApplication -= DailyVideoRewardAd_OnAdLeavingApplication;

        //Adding Listeners
        dailyVideoRewardAd.OnAdClosed += DailyVideoRewardAd_OnAdClosed;
        dailyVideoRewardAd.OnAdLoaded += DailyVideoRewardAd_OnAdLoaded;
        dailyVideoRewardAd.OnAdOpening += DailyVideoRewardAd_OnAdOpening;
        dailyVideoRewardAd.OnAdStarted += DailyVideoRewardAd_OnAdStarted;
        dailyVideoRewardAd.OnAdRewarded += DailyVideoRewardAd_OnAdRewarded;
        dailyVideoRewardAd.OnAdCompleted += DailyVideoRewardAd_OnAdCompleted;
        dailyVideoRewardAd.OnAdFailedToLoad += DailyVideoRewardAd_OnAdFailedToLoad;
        dailyVideoRewardAd.OnAdLeavingApplication += DailyVideoRewardAd_OnAdLeavingApplication;
        
    }

    /// <summary>
    /// Of the daily slot's handlers, only the started and loaded ones act; the rest return at once.
    /// </summary>
    private void DailyVideoRewardAd_OnAdLeavingApplication(object sender, System.EventArgs e)
    {
        return;
    }

    private void DailyVideoRewardAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        return;
    }

    private void DailyVideoRewardAd_OnAdCompleted(object sender, System.EventArgs e)
    {
        return;
    }

    private void DailyVideoRewardAd_OnAdRewarded(object sender, Reward e)
    {
        return;
    }

    private void DailyVideoRewardAd_OnAdStarted(object sender, System.EventArgs e)
    {
        // The daily gift pays when the video starts, not on OnAdRewarded, and only when the daily
        // slot was the one shown. A missing gift controller skips the payout.
        if(dailyGiftController!=null && shownRewardedVideoId == DAILY_GIFT_VIDEO_ID)
        {
            dailyGiftController.DoubleCoins();
        }
    }

    private void DailyVideoRewardAd_OnAdOpening(object sender, System.EventArgs e)
    {
        return;
    }

    private void DailyVideoRewardAd_OnAdLoaded(object sender, System.EventArgs e)
    {
        // There is no slot check here. While these listeners are attached, any load on the shared
        // instance, including one for another slot, enables the gift's double button.
        if (dailyGiftController != null)
        {
            dailyGiftController.EnableDoubleBtn();
        }
    }



    private void DailyVideoRewardAd_OnAdClosed(object sender, System.EventArgs e)
    {
        return;
    }


    public void ShowDailyVideoAd()
    {
        if(dailyVideoRewardAd.IsLoaded())
        {
            // The slot id is recorded before Show. The reward callbacks fire on the same shared
            // instance for every slot, and this id lets them tell which one played.
            shownRewardedVideoId = DAILY_GIFT_VIDEO_ID;
            dailyVideoRewardAd.Show();
        }
    }

    public bool IsDailyVideoAdLoaded()
    {
        // IsLoaded is asked of the shared instance, so this returns true when any slot's video is
        // loaded, not just the daily one. IsDoubleCoinsLoaded and IsSaveMeAdLoaded read the same
        // state.
        if(dailyVideoRewardAd.IsLoaded())
        {
            return true;
        }
        return false;
    }
    //___________________________Daily Video Ad Part End________________________

    //___________________________Double Coins Ad Part Start________________________
    //Request Double Coins video ad
    public void RequestDoubleCoinsVideoAd()
    {
        // Takes the same shared instance as the daily slot, so this load replaces whatever that
        // slot had loaded.
        doubleCoinsVideoAd = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        doubleCoinsVideoAd.LoadAd(request, DOUBLE_COINS_REWARDED_ID);

        //Removing the listeners of an earlier request, so each is attached once
        doubleCoinsVideoAd.OnAdClosed -= DoubleCoinsVideoAd_OnAdClosed;
        doubleCoinsVideoAd.OnAdLoaded -= DoubleCoinsVideoAd_OnAdLoaded;
        doubleCoinsVideoAd.OnAdOpening -= DoubleCoinsVideoAd_OnAdOpening;
        doubleCoinsVideoAd.OnAdStarted -= DoubleCoinsVideoAd_OnAdStarted;
        doubleCoinsVideoAd.OnAdRewarded -= DoubleCoinsVideoAd_OnAdRewarded;
        doubleCoinsVideoAd.OnAdCompleted -= DoubleCoinsVideoAd_OnAdCompleted;
        doubleCoinsVideoAd.OnAdFailedToLoad -= DoubleCoinsVideoAd_OnAdFailedToLoad;
        doubleCoinsVideoAd.OnAdLeavingApplication -= DoubleCoinsVideoAd_OnAdLeavingApplication;

        //Adding Listeners
        doubleCoinsVideoAd.OnAdClosed += DoubleCoinsVideoAd_OnAdClosed;
        doubleCoinsVideoAd.OnAdLoaded += DoubleCoinsVideoAd_OnAdLoaded;
        doubleCoinsVideoAd.OnAdOpening += DoubleCoinsVideoAd_OnAdOpening;
        doubleCoinsVideoAd.OnAdStarted += DoubleCoinsVideoAd_OnAdStarted;
        doubleCoinsVideoAd.OnAdRewarded += DoubleCoinsVideoAd_OnAdRewarded;
        doubleCoinsVideoAd.OnAdCompleted += DoubleCoinsVideoAd_OnAdCompleted;
        doubleCoinsVideoAd.OnAdFailedToLoad += DoubleCoinsVideoAd_OnAdFailedToLoad;
        doubleCoinsVideoAd.OnAdLeavingApplication += DoubleCoinsVideoAd_OnAdLeavingApplication;

    }

    /// <summary>
    /// Only OnAdRewarded acts for this slot; every other handler returns at once.
    /// </summary>
    private void DoubleCoinsVideoAd_OnAdLeavingApplication(object sender, System.EventArgs e)
    {
        return;
    }

    private void DoubleCoinsVideoAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        return;
    }

    private void DoubleCoinsVideoAd_OnAdCompleted(object sender, System.EventArgs e)
    {
        return;
    }

    private void DoubleCoinsVideoAd_OnAdRewarded(object sender, Reward e)
    {
        // Pays only after the video grants its reward and only when the double-coins slot was
        // shown. levelWinDoubleCoinsController has to be assigned for this call.
        if (shownRewardedVideoId == DOUBLE_COINS_REWARDED_ID)
        {
            levelWinDoubleCoinsController.ShowDoubleCoinsCeleb();
        }
    }

    private void DoubleCoinsVideoAd_OnAdStarted(object sender, System.EventArgs e)
    {
        return;

    }

    private void DoubleCoinsVideoAd_OnAdOpening(object sender, System.EventArgs e)
    {
        return;
    }

    private void DoubleCoinsVideoAd_OnAdLoaded(object sender, System.EventArgs e)
    {
        return;
    }



    private void DoubleCoinsVideoAd_OnAdClosed(object sender, System.EventArgs e)
    {

        return;
    }
    public bool IsDoubleCoinsLoaded()
    {
        if (doubleCoinsVideoAd.IsLoaded())
        {
            return true;
        }
        return false;
    }

    public void ShowDoubleCoinsVideoAd()
    {
        if (doubleCoinsVideoAd.IsLoaded())
        {
            // Recording the slot here is what lets the later OnAdRewarded reach
            // ShowDoubleCoinsCeleb while the other slots' reward handlers skip.
            shownRewardedVideoId = DOUBLE_COINS_REWARDED_ID;
            doubleCoinsVideoAd.Show();
        }
    }
    //___________________________Double Coin Ad Part End________________________

    //___________________________Save Me Video Ad Part Start________________________
    //Request Save Me video ad
    public void RequestSaveMeVideoAd()
    {
        // Uses the same shared instance again. The sceneManger read in Start is what the reward
        // below calls.
        saveMeVideoAd = RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        saveMeVideoAd.LoadAd(request, SAVE_ME_VIDEO_AD_ID);

        //Removing the listeners of an earlier request, so each is attached once
        saveMeVideoAd.OnAdClosed -= SaveMeVideoAd_OnAdClosed;
        saveMeVideoAd.OnAdLoaded -= SaveMeVideoAd_OnAdLoaded;
        saveMeVideoAd.OnAdOpening -= SaveMeVideoAd_OnAdOpening;
        saveMeVideoAd.OnAdStarted -= SaveMeVideoAd_OnAdStarted;
        saveMeVideoAd.OnAdRewarded -= SaveMeVideoAd_OnAdRewarded;
        saveMeVideoAd.OnAdCompleted -= SaveMeVideoAd_OnAdCompleted;
        saveMeVideoAd.OnAdFailedToLoad -= SaveMeVideoAd_OnAdFailedToLoad;
        saveMeVideoAd.OnAdLeavingApplication -= SaveMeVideoAd_OnAdLeavingApplication;

        //Adding Listeners
        saveMeVideoAd.OnAdClosed += SaveMeVideoAd_OnAdClosed;
        saveMeVideoAd.OnAdLoaded += SaveMeVideoAd_OnAdLoaded;
        saveMeVideoAd.OnAdOpening += SaveMeVideoAd_OnAdOpening;
        saveMeVideoAd.OnAdStarted += SaveMeVideoAd_OnAdStarted;
        saveMeVideoAd.OnAdRewarded += SaveMeVideoAd_OnAdRewarded;
        saveMeVideoAd.OnAdCompleted += SaveMeVideoAd_OnAdCompleted;
        saveMeVideoAd.OnAdFailedToLoad += SaveMeVideoAd_OnAdFailedToLoad;
        saveMeVideoAd.OnAdLeavingApplication += SaveMeVideoAd_OnAdLeavingApplication;

    }

    /// <summary>
    /// Only OnAdRewarded acts for this slot; every other handler returns at once.
    /// </summary>
    private void SaveMeVideoAd_OnAdLeavingApplication(object sender, System.EventArgs e)
    {
        return;
    }

    private void SaveMeVideoAd_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        return;
    }

    private void SaveMeVideoAd_OnAdCompleted(object sender, System.EventArgs e)
    {
        return;
    }

    private void SaveMeVideoAd_OnAdRewarded(object sender, Reward e)
    {
        // Revives through the scene manager only when this slot was shown, so a daily or
        // double-coins video that pays out does not trigger it.
        if (shownRewardedVideoId == SAVE_ME_VIDEO_AD_ID)
        {
            sceneManger.SaveMeAfterSaveClick();
        }
    }

    private void SaveMeVideoAd_OnAdStarted(object sender, System.EventArgs e)
    {
        return;

    }

    private void SaveMeVideoAd_OnAdOpening(object sender, System.EventArgs e)
    {
        return;
    }

    private void SaveMeVideoAd_OnAdLoaded(object sender, System.EventArgs e)
    {
        return;
    }



    private void SaveMeVideoAd_OnAdClosed(object sender, System.EventArgs e)
    {

        return;
    }
    public bool IsSaveMeAdLoaded()
    {
            return saveMeVideoAd.IsLoaded();
    }

    public void ShowSaveMeVideo()
    {
        if (saveMeVideoAd.IsLoaded())
        {
            shownRewardedVideoId = SAVE_ME_VIDEO_AD_ID;
            saveMeVideoAd.Show();
        }else
        {
            // Unlike the other Show methods, this one logs when no video is loaded. In that case
            // shownRewardedVideoId keeps its previous value.
            Debug.Log("Save me ad is not loaded");
        }
    }
}
