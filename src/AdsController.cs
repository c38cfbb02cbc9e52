using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads videos: double coins on the win screen, save me, and the daily gift's double coins. A
/// video pays out only when it was watched to the end.
/// </summary>
public class AdsController : MonoBehaviour
{
    private const string REWARDED_VIDEO_ID = "rewardedVideo";

    public bool isDoubleCoinsLoaded;
    public LevelWinDoubleCoinsController levelWinDoubleCoinsController;
    public DailyGiftController dailyGiftController;

    public void RequestRewardedVideoAd()
    {
        isDoubleCoinsLoaded = Advertisement.IsReady(REWARDED_VIDEO_ID);
    }

    public void ShowRewardedVideoAd()
    {
        Advertisement.Show(REWARDED_VIDEO_ID, new ShowOptions { resultCallback = HandleDoubleCoinsResult });
    }

    private void HandleDoubleCoinsResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            levelWinDoubleCoinsController.ShowDoubleCoinsCeleb();
        }
    }

    public bool RequestSaveMeVideoAd()
    {
        return Advertisement.IsReady(REWARDED_VIDEO_ID);
    }

    public void ShowSaveMeVideoAd()
    {
        Advertisement.Show(REWARDED_VIDEO_ID, new ShowOptions { resultCallback = HandleSaveMeResult });
    }

    private void HandleSaveMeResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            SceneManger.sceneMangerSingleTone.SaveMeAfterSaveClick();
        }
    }

    // The menu asks for the daily video before the SDK is initialised, so this waits for it.
    public void RequestDailyVideo()
    {
        StartCoroutine(WaitForDailyVideo());
    }

    IEnumerator WaitForDailyVideo()
    {
        while (!Advertisement.IsReady(REWARDED_VIDEO_ID))
        {
            yield return null;
        }
        dailyGiftController.EnableDoubleBtn();
    }

    public void ShowDailyVideo()
    {
        Advertisement.Show(REWARDED_VIDEO_ID, new ShowOptions { resultCallback = HandleDailyResult });
    }

    private void HandleDailyResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            dailyGiftController.DoubleCoins();
        }
    }
}
