/*
 * Runs the main menu scene. Start sets up ads, music, the saved player skin, the castle lock and
 * the 12-hour daily gift check. Button handlers switch panels while keeping menuStates in step, so
 * the Android back key either toggles the rate panel on the main menu or returns to the main menu
 * from any other panel. Starting play picks the next level from the last saved level and loads
 * build index 2 asynchronously behind a loading panel; world selection and a finished game load
 * build index 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using Spine.Unity;
using UnityEngine.Advertisements;

public class MenuSceneManager : MonoBehaviour
{

    public GameObject menuPanel, worldSelectPanel, dailyGiftPanel, titleObject, shopPanel, menuPlayer, settingsPanel, characterSelectPlayer, characterSelectPanel, coinsDialog;
    public SkeletonAnimation menuPlayerAnimation;
    public Text characterPanelCoinText;
    public GameObject castleWorldLockPanel, firstForestWorld, secondForestWorld, thirdForestWorld, castleWorld;
    public Transform loadingPlayerPosition;
    public Slider loadingSlider;
    public AsyncOperation async;
    public GameObject loadingPanel;
    public SkeletonAnimation levelPlayerAnimation;
    public List<AudioClip> audioClipList;
    private const string APP_AD_ID = "YOUR_ADMOB_APP_ID";
    PlayerSelectModel playerModel;
    List<PlayerSelectModel> playerList;
    public AdsController adsController;
    private System.DateTime oldTime;
    private System.DateTime currentTime;
    public GameObject ratePanel;
    private bool isRateShowing = false;

    enum MenuStates
    {
        mainMenu,
        shopMenu,
        charaterMenu,
        settingsMenu
    }
    /// <summary>
    /// Tracks which panel is open. Handlers that open or close a panel set it, and Update reads it
    /// to decide what the back key does.
    /// </summary>
    MenuStates menuStates;

    // Use this for initialization
    void Start()
    {
        Application.targetFrameRate = 64;
        MobileAds.Initialize(APP_AD_ID);

        menuStates = MenuStates.mainMenu;

        //if player completed tutorial and used all his coins, give him coins again on restart.
        if (!Constants.CheckTutorialPref("tutorialCompletePref") && Constants.GetSavedCoins() == 0)
        {
            PlayerPrefs.SetInt("totalSavedCoins", 1000);
        }

        if (CheckGiftTime())
        {
            // Requested only when CheckGiftTime has just shown the gift panel, that is, after more
            // than 12 hours since the stored timestamp.
            adsController.RequestDailyVideo();
        }

        //initialize ads only once when application launches.
        if (!Constants.isSessonStart)
        {
            Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            Constants.isSessonStart = true;
        }

        // Integer Random.Range excludes the maximum, so any index from 0 to Count-1 can be picked.
        // An empty list makes the indexing below fail.
        int randomAudioClipNumber = Random.Range(0, audioClipList.Count);
        AudioClip clip = audioClipList[randomAudioClipNumber];
        this.GetComponent<AudioSource>().clip = clip;
        if (Constants.CanPlayMusic())
        {
            this.GetComponent<AudioSource>().Play();
            this.GetComponent<AudioSource>().loop = true;
            this.GetComponent<AudioSource>().volume = Constants.GetMusicVolume();
        }
        Invoke("EnableTitleObject", 0.5f);
        playerModel = new PlayerSelectModel();
        // playerList must be filled before SetPlayerSkin, which searches it by skin name.
        playerList = playerModel.FillPlayerList();
        SetPlayerSkin(menuPlayerAnimation);
        // The castle counts as unlocked when a non-empty string is saved under the Castle enum
        // name. ClickOnWorldSelectBtn later reads the lock panel's active state, not the pref.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString(Constants.WORLDS.Castle.ToString(), string.Empty)))
        {
            castleWorldLockPanel.SetActive(false);
        }
    }

    void Update()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (menuStates == MenuStates.mainMenu)
                {
                    // Once ratePref is 1, set by ClickOnRateOkBtn, the back key does nothing on
                    // the main menu.
                    if (PlayerPrefs.GetInt("ratePref") != 1)
                    {
                        if (!isRateShowing)
                        {
                            ratePanel.SetActive(true);
                            isRateShowing = true;
                        }
                        else
                        {
                            isRateShowing = false;
                            ratePanel.SetActive(false);
                        }
                    }
                }
                else if (menuStates != MenuStates.mainMenu)
                {
                    // Any other state returns to the main menu by hiding every secondary panel,
                    // whichever one was actually open.
                    menuStates = MenuStates.mainMenu;
                    menuPlayer.SetActive(true);
                    menuPanel.SetActive(true);
                    settingsPanel.SetActive(false);
                    shopPanel.SetActive(false);
                    characterSelectPanel.SetActive(false);
                    characterSelectPlayer.SetActive(false);
                    dailyGiftPanel.SetActive(false);
                    coinsDialog.SetActive(false);
                }
            }
        }
    }

    //check if player is returning after 12 hours.
    private bool CheckGiftTime()
    {
        currentTime = System.DateTime.Now;
        // The timestamp is stored as the string form of DateTime.ToBinary and read back with
        // FromBinary.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("lastSeenPref", string.Empty)))
        {
            long lastSeenTime = System.Convert.ToInt64(PlayerPrefs.GetString("lastSeenPref", string.Empty));
            oldTime = System.DateTime.FromBinary(lastSeenTime);
        }
        else
        {
            // On first run, saving the current time makes the difference zero, so no gift is given
            // on the very first launch.
            oldTime = currentTime;
            PlayerPrefs.SetString("lastSeenPref", currentTime.ToBinary().ToString());
        }

        // Example: stored 08:00 and now 21:00 the same day gives 13 hours, so the gift panel shows
        // and the stored time moves to 21:00. The timestamp changes only here or on first run, so
        // the 12 hours count from the last gift, not the last visit.
        if (currentTime.Subtract(oldTime).TotalHours > 12)
        {
            dailyGiftPanel.SetActive(true);
            menuPanel.SetActive(false);
            PlayerPrefs.SetString("lastSeenPref", currentTime.ToBinary().ToString());
            return true;
        }
        return false;
    }

    void SetPlayerSkin(SkeletonAnimation playerAnimation)
    {
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("selectedSkin", string.Empty)))
        {
            string selectedSkin = PlayerPrefs.GetString("selectedSkin", string.Empty);
            // The saved name must match an entry in playerList; FindIndex returns -1 when none
            // does.
            int index = playerList.FindIndex(x => x.PlayerSkinName == selectedSkin);
            playerAnimation.skeleton.SetSkin(playerList[index].PlayerSkinName);
        }
        else
        {
            // Stores the default name but leaves this skeleton's current skin unchanged on this
            // call.
            PlayerPrefs.SetString("selectedSkin", "YoungBuck");
        }
    }

    void EnableTitleObject()
    {
        titleObject.SetActive(true);
    }

    public void ClickOnWorldHomeBtn()
    {
        menuPanel.SetActive(true);
        menuPlayer.SetActive(true);
        worldSelectPanel.SetActive(false);
        menuStates = MenuStates.mainMenu;
    }

    public void ClickOnWorldSelectBtn(int world)
    {
        switch (world)
        {
            case 0:
                {
                    Constants.selectedWorld = Constants.WORLDS.Forest;
                    break;
                }
            case 1:
                {
                    // The castle is selectable only after Start has hidden its lock panel;
                    // otherwise the method returns without loading. World values other than 0 and
                    // 1 load scene 1 with selectedWorld unchanged.
                    if (!castleWorldLockPanel.activeSelf)
                    {
                        Constants.selectedWorld = Constants.WORLDS.Castle;
                    }
                    else
                    {
                        return;
                    }
                    break;
                }
        }

        SceneManager.LoadScene(1);
    }

    public void ClickOnStartBtn()
    {
        int currentLevelNumber = 0;
        //check if any level is completed then start the level afterthat level number.
        if (Constants.GetLastSavedLevel() != null)
        {
            // The last saved level is a numeric string; int.Parse throws if it is not one.
            currentLevelNumber = int.Parse(Constants.GetLastSavedLevel());
        }
        //start new level from current level number.
        if (currentLevelNumber > 0 && currentLevelNumber < 19)
        {
            currentLevelNumber++;
            Constants.SELECTED_LEVEL = currentLevelNumber;

        }

        else if (Constants.GetLastSavedLevel() == "0")
        {
            currentLevelNumber = 1;
        }
        else if (Constants.GetLastSavedLevel() == null)
        {
            currentLevelNumber = 0;
        }
        //if all levels are completed load game scene.
        if (currentLevelNumber == 19)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            menuPlayer.SetActive(false);
            Constants.SELECTED_LEVEL = currentLevelNumber;
            //start loading player as loading panel
            loadingPanel.SetActive(true);
            loadingSlider.value = 0;
            SetPlayerSkin(levelPlayerAnimation);
            SetLoadingLevel(currentLevelNumber);
            // The loading coroutine starts half a second after the loading panel and skin are
            // shown.
            Invoke("StartGameScene", 0.5f);
        }
    }

    void StartGameScene()
    {
        StartCoroutine(LoadAsyncLevel());
    }

    void SetLoadingLevel(int level)
    {
        // Bands are 0 to 2 for the first forest, 3 to 11 for the second, 12 to 14 for the third,
        // and above 14 for the castle. For example, level 6 shows the second forest backdrop.
        if (level == 0 || level <= 2)
        {
            firstForestWorld.SetActive(true);
        }
        else if (level > 2 && level <= 11)
        {
            secondForestWorld.SetActive(true);
        }
        else if (level > 11 && level <= 14)
        {
            thirdForestWorld.SetActive(true);
        }
        else if (level > 14)
        {
            castleWorld.SetActive(true);
        }
    }



    public void ClickOnBuyHomeBtn()
    {
        menuPlayer.SetActive(true);
        worldSelectPanel.SetActive(false);
        characterSelectPanel.SetActive(false);
        characterSelectPlayer.SetActive(false);
        menuStates = MenuStates.mainMenu;

    }

    //load level scene async.
    IEnumerator LoadAsyncLevel()
    {

        // The slider follows async.progress once per frame until the load finishes.
        async = SceneManager.LoadSceneAsync(2);
        while (!async.isDone)
        {
            loadingSlider.value = async.progress;
            yield return null;
        }

    }
    public void ClickOnMeBtn()
    {
        menuPlayer.SetActive(false);
        characterSelectPanel.SetActive(true);
        characterSelectPlayer.SetActive(true);
        worldSelectPanel.SetActive(false);
        menuStates = MenuStates.charaterMenu;

    }

    public void ClickOnCharacterHomeBtn()
    {
        menuPlayer.SetActive(true);
        worldSelectPanel.SetActive(false);
        characterSelectPanel.SetActive(false);
        characterSelectPlayer.SetActive(false);
        menuStates = MenuStates.mainMenu;
    }


    public void ClickOnBuyCoinsBtn(GameObject buyCoinsCanvas)
    {
        int coins = Constants.GetSavedCoins();
        // Adds a flat 1500 coins straight to the saved total, then refreshes the character panel's
        // label from the stored value.
        coins = coins + 1500;
        PlayerPrefs.SetInt("totalSavedCoins", coins);
        characterPanelCoinText.text = Constants.GetSavedCoins().ToString();
        buyCoinsCanvas.SetActive(false);
    }

    public void ClickOnCancelBtn(GameObject buyCoinsCanvas)
    {
        buyCoinsCanvas.SetActive(false);
    }



    public void ClickOnShopHomeBtn(GameObject shopPanel)
    {
        menuPlayer.SetActive(true);
        shopPanel.SetActive(false);
        menuStates = MenuStates.mainMenu;
    }

    public void ClickOnShopBtn()
    {
        menuPlayer.SetActive(false);
        shopPanel.SetActive(true);
        menuStates = MenuStates.shopMenu;
    }



    public void ClickOnSettingsBtn()
    {
        settingsPanel.SetActive(true);
        menuStates = MenuStates.settingsMenu;

    }

    public void ClickOnRateOkBtn()
    {
        ratePanel.SetActive(false);
        isRateShowing = false;
        // Setting ratePref to 1 stops Update from ever showing the rate panel again.
        PlayerPrefs.SetInt("ratePref", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.norrovel.zombie.killer");
    }

    public void ClickOnRateCancelBtn()
    {
        isRateShowing = false;
        ratePanel.SetActive(false);
    }
}
