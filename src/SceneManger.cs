/*
 * Drives a single level scene: it sets up either the tutorial or a forest level, switches the UI
 * panels, and tracks game state, coins, kills and stars. Awake places the player at child 0 of the
 * chosen level object, then Start requests ads and shows the level intro panel. Other components
 * report progress through IncreaseCoins, IncreaseEnemies and IncreaseLevelCoins, and end a run
 * through LevelCleared or SaveMe/GameOver. Timed steps such as the loading bar, save countdown and
 * delayed game over use Invoke, which runs on scaled time. A static instance and the shared
 * Constants values (saving count, ad counter, selected level) hold state across calls.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneManger : MonoBehaviour
{
    /// <summary>
    /// gameState picks the back-button behaviour: pause toggling is ignored in gameOver, gameWin,
    /// saving and trySaving.
    /// </summary>
    public enum GameStates { playing, pause, gameOver, gameWin, saving, trySaving, showingLevel };

    public GameObject gamePanel;
    public GameObject gameOverPanel;
    public GameObject pausePanel;
    public GameObject loadingPanel;
    public GameObject savingPanel;
    public GameObject savingCoinsPanel;
    public GameObject savingDescPanel;
    public GameObject levelShowPanel;
    public GameObject doubleCoinsPanel;
    public GameObject tutorialPanel;
    public GameObject ratePanel;
    public List<Collider2D> playerColliders;
    public Slider loadingSlider;
    public Image playerAvatar;
    public List<Transform> playerInstantiatePositions;
    public GameObject forestGameObject;
    public GameObject castleGameObject;
    public GameObject gameWinPanel;
    public List<GameObject> forestLevels;
    public List<GameObject> castleLevels;
    public GameObject player;
    public int level;
    public Text coinsText;
    public SkeletonAnimation playerAnimation;
    public List<Sprite> playerAvatarList;
    public Image touchZone;
    public Color transParentColor;
    /// <summary>
    /// Set in Awake, so other scripts can reach the manager of the scene that loaded last.
    /// </summary>
    public static SceneManger sceneMangerSingleTone;
    public Slider playerHealthSlider;
    public Text gamePanelCoins;
    public Image watchIcon;
    public Text savingCoinsText;
    public GameObject respawningLight;
    public GameObject respawningParticles;
    public Camera mainCamera;
    public GameObject starParticles;
    public Transform starParticlesPosition;
    public LevelSoundController levelSoundController;
    public GameObject tutorialObject;
    public GameObject tutorialAnimationObject;
    public AdsController adsController;
    public GoogleAdsController googleAdsController;
    public GameObject saveMeImage;
    public GameObject freeImage;
    public GameObject videoImage;

    /// <summary>
    /// Collected coins, compared with currentLevelCoinNumber when stars are scored; coinToShow
    /// holds the same count for the HUD label.
    /// </summary>
    private int coinsGained;
    private int enemiesKilled;
    private int coinToShow;
    /// <summary>
    /// Star targets read from the level's EnvoirentmentController, and IncreaseLevelCoins can raise
    /// the coin target during play.
    /// </summary>
    private int currentLevelCoinNumber = 0;
    private int currentLevelEnemiesNumber = 0;
    private int starsToshow;
    private GameObject levelObject;
    /// <summary>
    /// Running value for the loading bar; it persists between Invoke steps and is reset to 0 once
    /// the bar is full.
    /// </summary>
    private float sliderValue;
    /// <summary>
    /// Child 0 of the active level or tutorial object, used as the player's spawn point.
    /// </summary>
    private GameObject startPosition;
    private AsyncOperation async;
    private TimeBody playerTimeBody;
    private Player playerScript;

    public GameStates gameState = GameStates.playing;

    bool rateClicked = false;


    /// <summary>
    /// Selects the world and level before any Start runs, places the player and applies the chosen
    /// skin to both the skeleton and the avatar sprite.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 64;

        // The world is forced to Forest here, so the forest branch below runs whenever the
        // tutorial is already done.
        Constants.selectedWorld = Constants.WORLDS.Forest;

        sceneMangerSingleTone = this;
        level = Constants.SELECTED_LEVEL;





        coinsText.text = coinToShow.ToString();

        if (!Constants.isTutotrialComplete())
        {
            tutorialPanel.SetActive(true);
            tutorialObject.SetActive(true);
            gamePanel.SetActive(true);
            startPosition = tutorialObject.transform.GetChild(0).gameObject;
            // z is pinned to -1 so the player keeps the same depth whatever the start marker's z
            // is.
            player.transform.position = new Vector3(startPosition.transform.position.x, startPosition.transform.position.y, -1);

            tutorialAnimationObject.SetActive(true);
        }

        else if (Constants.selectedWorld == Constants.WORLDS.Forest)
        {
            tutorialPanel.SetActive(false);
            forestGameObject.SetActive(true);
            levelObject = forestLevels[level];
            startPosition = levelObject.transform.GetChild(0).gameObject;
            player.transform.position = new Vector3(startPosition.transform.position.x, startPosition.transform.position.y, -1);

            levelObject.SetActive(true);

            // The coin and enemy totals for this level are the full marks needed for the 2nd and
            // 3rd stars.
            EnvoirentmentController environmentController = levelObject.GetComponent<EnvoirentmentController>();
            currentLevelCoinNumber = environmentController.coinsNumber;
            currentLevelEnemiesNumber = environmentController.enemiesNumber;

            levelSoundController.PlayForestLevelMusic();
        }


        player.SetActive(true);
        playerTimeBody = player.GetComponent<TimeBody>();
        playerScript = player.GetComponent<Player>();

        string skin = Constants.GetSelectedSkin();
        playerAnimation.skeleton.SetSkin(skin);

        // The avatar sprite is the one whose asset name equals the skin name; if none matches,
        // Find returns null.
        playerAvatar.sprite = playerAvatarList.Find(x => x.name == skin);


    }



    /// <summary>
    /// Ads are requested early so they may be ready when a save or game over needs them. State
    /// starts at showingLevel until EnableGamePanel switches it to playing.
    /// </summary>
    void Start()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 64;


        adsController.RequestSaveMeVideoAd();
        adsController.RequestRewardedVideoAd();  
        googleAdsController.RequestInterstitial();


        // Fully transparent, so the touch zone stays invisible.
        touchZone.color = new Color(1, 1, 1, 0);
        coinsGained = 0;
        enemiesKilled = 0;
        gameState = GameStates.showingLevel;

        if (Constants.isTutotrialComplete())
        {
            levelShowPanel.SetActive(true);
            gamePanel.SetActive(false);
            gameOverPanel.SetActive(false);
        }

    }

    /// <summary>
    /// On Android, Escape toggles pause, except on end screens and while a save-me is offered or
    /// running.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && gameState != GameStates.gameOver && gameState != GameStates.gameWin && gameState != GameStates.saving && gameState != GameStates.trySaving)
            {
                if (gameState == GameStates.pause)
                {
                    UnPauseGame();
                }
                else
                {
                    PauseGame();
                }


            }
        }
    }



    /// <summary>
    /// timeScale 0 also halts Time.deltaTime-based movement and every pending Invoke in this
    /// script.
    /// </summary>
    public void PauseGame()
    {
        pausePanel.SetActive(true);
        gameState = GameStates.pause;
        gamePanel.SetActive(false);
        Time.timeScale = 0;
    }

    public void UnPauseGame()
    {
        Time.timeScale = 1;
        gamePanel.SetActive(true);
        gameState = GameStates.playing;
        pausePanel.SetActive(false);
    }

    /// <summary>
    /// Marks the tutorial as done and loads the first selected level in place, without reloading
    /// the scene.
    /// </summary>
    public void StartGameAfterTutorial()
    {
        PlayerPrefs.SetInt("tutorialCompletePref", 1);
        tutorialPanel.SetActive(false);

        loadingPanel.SetActive(true);
        loadingSlider.value = 0;
        // Starts the self-repeating fill. When it completes, the level intro panel appears.
        FillLoadingSlider();

        // The player is deactivated while it is moved and reactivated after the level is enabled.
        player.SetActive(false);

        if (Constants.selectedWorld == Constants.WORLDS.Forest)
        {

            forestGameObject.SetActive(true);

            levelObject = forestLevels[level];
            startPosition = levelObject.transform.GetChild(0).gameObject;

            player.transform.position = new Vector3(startPosition.transform.position.x, startPosition.transform.position.y, -1);


            levelObject.SetActive(true);


            EnvoirentmentController environmentController = levelObject.GetComponent<EnvoirentmentController>();
            currentLevelCoinNumber = environmentController.coinsNumber;
            currentLevelEnemiesNumber = environmentController.enemiesNumber;
            levelSoundController.PlayForestLevelMusic();
        }

        player.SetActive(true);

        // A player left facing left (y = 180) at the end of the tutorial is turned to face right.
        if (player.transform.eulerAngles.y == 180)
        {
            player.transform.eulerAngles = Vector3.zero;
        }


    }

    /// <summary>
    /// The ad counter is advanced right away, but the panels switch 0.5 s of game time later
    /// through StartGameOverProcess.
    /// </summary>
    public void GameOver()
    {
        Invoke("StartGameOverProcess", 0.5f);
        ShowInterstitialAd();



    }

    private void StartGameOverProcess()
    {
        player.SetActive(false);
        levelObject.SetActive(false);
        levelSoundController.StopMusic();
        gameState = GameStates.gameOver;
        gameOverPanel.SetActive(true);
        gamePanel.SetActive(false);
    }

    public void ShowDoubleCoinsPanel()
    {
        gameWinPanel.SetActive(false);
        levelSoundController.StopMusic();
        gamePanel.SetActive(false);
        doubleCoinsPanel.SetActive(true);
    }

    /// <summary>
    /// Level index 1, 3, 5… (an even 1-based number) shows the rate panel instead, until ratePref
    /// is 1. Rate and cancel buttons then carry on with ShowLevelClearedInfo.
    /// </summary>
    public void LevelCleared()
    {
        int currentLevel = level + 1;

        if (currentLevel % 2 == 0)
        {
            if(PlayerPrefs.GetInt("ratePref") != 1)
            {
                ratePanel.SetActive(true);
                gamePanel.SetActive(false);
            }

            else
            {
             
                ShowLevelClearedInfo();
                ShowInterstitialAd();
            }
        }

        else
        {
    
            ShowLevelClearedInfo();
            ShowInterstitialAd();
        }





    }

    /// <summary>
    /// The counter in Constants is shared across scenes, so an interstitial is tried on every
    /// second call. If none is loaded yet, a new one is requested instead.
    /// </summary>
    public void ShowInterstitialAd()
    {
        Constants.adsCounter++;
        if(Constants.adsCounter == 2)
        {     
            Constants.adsCounter = 0;
            if (googleAdsController != null)
            {
               
                if (googleAdsController.IsInterstitialLoaded())
                {
                    googleAdsController.ShowInterstitial();
                }

                else
                {
                    googleAdsController.RequestInterstitial();
                }
            }
                     
            else
            {
                googleAdsController.RequestInterstitial();
            }
        }

    }

    /// <summary>
    /// Scores 1 to 3 stars, keeps the best score per level, moves the last-level marker forward and
    /// adds this run's coins to the saved total.
    /// </summary>
    private void ShowLevelClearedInfo()
    {

        // Worked cases: coins all but enemies not gives 1→2; neither gives 1; both gives 1→2→3.
        starsToshow = 1;

        if (coinsGained >= currentLevelCoinNumber)
        {
            starsToshow = 2;
        }

        if (enemiesKilled >= currentLevelEnemiesNumber)
        {
            if (starsToshow == 2)
            {
                starsToshow = 3;
            }

            else
            {
                starsToshow = 2;
            }
        }

        string savedLevel = Constants.GetSavedLevel(level.ToString());

        // A stored score is replaced only when beaten, e.g. saved "3" and new 2 leaves it at 3.
        if (!string.IsNullOrEmpty(savedLevel))
        {
            int prevStarsGained = int.Parse(savedLevel);

            if (prevStarsGained < starsToshow)
            {
                Constants.SaveLevel(level.ToString(), starsToshow.ToString());
            }
        }

        else
        {
            Constants.SaveLevel(level.ToString(), starsToshow.ToString());
        }


        Instantiate(starParticles, starParticlesPosition.position, Quaternion.identity);
        gameState = GameStates.gameWin;
        if (Constants.GetLastSavedLevel() != null)
        {
            // The marker moves only forward, or from 0; an unset marker is written with this
            // level.
            if (int.Parse(Constants.GetLastSavedLevel()) < level || int.Parse(Constants.GetLastSavedLevel()) == 0)
            {
                PlayerPrefs.SetString("lastLevelSaved", level.ToString());
            }
        }

        else
        {
            PlayerPrefs.SetString("lastLevelSaved", level.ToString());
        }

        // Only the coins gained in this run are added, so replaying a level adds its coins again.
        int totalSavedCoins = Constants.GetSavedCoins();
        totalSavedCoins = totalSavedCoins + coinsGained;
        PlayerPrefs.SetInt("totalSavedCoins", totalSavedCoins);
        gameWinPanel.SetActive(true);
        gamePanel.SetActive(false);
    }

    /// <summary>
    /// Resets run counters and health, then moves to the next forest level if one exists. On the
    /// last level the current level object is only deactivated.
    /// </summary>
    public void LoadNextLevel()
    {
        coinsText.text = ("0");
        // Resets the save count, so the next save-me starts at the free offer again.
        Constants.savingNumber = 0;

        playerHealthSlider.value = 1;
        player.GetComponent<PlayerHealthController>().CompletePlayerHealth();
        loadingPanel.SetActive(true);
        loadingSlider.value = 0;
        FillLoadingSlider();

        currentLevelCoinNumber = 0;
        coinsGained = 0;
        enemiesKilled = 0;
        coinToShow = 0;

        if (Constants.selectedWorld == Constants.WORLDS.Forest)
        {
            forestLevels[level].SetActive(false);
            // e.g. with 5 levels, index 4 is last and no advance happens.
            if (level < forestLevels.Count - 1)
            {
                level = level + 1;
                player.SetActive(false);
                Constants.SELECTED_LEVEL = level;
                levelObject = forestLevels[level];
                levelObject.SetActive(true);
                EnvoirentmentController environmentController = levelObject.GetComponent<EnvoirentmentController>();
                currentLevelCoinNumber = environmentController.coinsNumber;
                currentLevelEnemiesNumber = environmentController.enemiesNumber;
                startPosition = levelObject.transform.GetChild(0).gameObject;
                player.transform.position = new Vector3(startPosition.transform.position.x, startPosition.transform.position.y, -1);
                player.SetActive(true);

                // Sets the hit state through the setter, then writes idle straight to the field
                // before the weapon is set again.
                playerScript.SetCurrentState(Player.PlayerStates.hit);
                playerScript.currentState = Player.PlayerStates.idle;

                playerScript.SetSelectedWeapon();

                gameState = GameStates.showingLevel;
                gameWinPanel.SetActive(false);
                gamePanel.SetActive(false);
            }
        }

        // The rewind history is cleared, so a later save-me cannot put the player back into the
        // previous level.
        playerTimeBody.PointsInTime.Clear();
    }

    /// <summary>
    /// Adds 0.05 every 0.07 s of game time, about 20 steps or 1.4 s to fill. At full, it restarts
    /// the music, turns on rewind recording and shows the level intro panel.
    /// </summary>
    private void FillLoadingSlider()
    {
        if (loadingSlider.value < 1)
        {
            sliderValue = sliderValue + 0.05f;
            loadingSlider.value = sliderValue;
            Invoke("FillLoadingSlider", 0.07f);
        }

        else
        {
            levelSoundController.StopMusic();
            levelSoundController.PlayForestLevelMusic();
            playerTimeBody.canRecord = true;
            sliderValue = 0;
            CancelInvoke("FillLoadingSlider");
            loadingPanel.SetActive(false);
            levelShowPanel.SetActive(true);
        }
    }


    public int CoinsGained
    {
        get { return coinsGained; }
    }

    public int EnemiesKilled
    {
        get { return enemiesKilled; }
    }

    public int StarsToshow
    {
        get { return starsToshow; }
    }

    public int CurrentLevelCoinNumber
    {
        get { return currentLevelCoinNumber; }
    }

    /// <summary>
    /// Raises the coin target, e.g. a target of 20 and a box worth 5 needs 25 coins for the coin
    /// star.
    /// </summary>
    public void IncreaseLevelCoins(int boxCoins)
    {
        currentLevelCoinNumber = boxCoins + currentLevelCoinNumber;
    }

    public int CurrentLevelEnemiesNumber
    {
        get { return currentLevelEnemiesNumber; }
    }

    /// <summary>
    /// Updates both the HUD count and the scoring count by one.
    /// </summary>
    public void IncreaseCoins()
    {
        coinToShow = coinToShow + 1;
        coinsText.text = coinToShow.ToString();
        coinsGained = coinsGained + 1;
    }

    public void IncreaseEnemies()
    {
        enemiesKilled = enemiesKilled + 1;
    }

    public void ClickOnPauseBtn()
    {
        gamePanel.SetActive(false);
        pausePanel.SetActive(true);
        gameState = GameStates.pause;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Opens the save-me offer with a refilled watch countdown. The first save (savingNumber 0) is
    /// offered free by video if one is available, or else for 500 coins. Later saves cost 500 ×
    /// savingNumber, e.g. 500 then 1000. If the player cannot pay, GameOver runs at once.
    /// </summary>
    public void SaveMe()
    {
        watchIcon.fillAmount = 1;
        int savingCoins = 500 * Constants.savingNumber;

        if (Constants.savingNumber == 0)
        {
            if (adsController.RequestSaveMeVideoAd())
            {
                gamePanel.SetActive(false);
                gameState = GameStates.trySaving;
                savingPanel.SetActive(true);
                savingCoinsPanel.SetActive(false);
                savingDescPanel.SetActive(true);

                freeImage.SetActive(true);
                videoImage.SetActive(true);
                saveMeImage.SetActive(false);

                DiscountSavingTime();
            }

            else
            {
                int savingCoinsNumber = 500;

                if (Constants.GetSavedCoins() >= savingCoinsNumber)
                {
                    ShowSaveMeWithCoins(savingCoinsNumber);
                }

                else
                {
                    GameOver();
                }
            }
        }

        else
        {
            if (Constants.GetSavedCoins() >= savingCoins)
            {
                ShowSaveMeWithCoins(savingCoins);
            }

            else
            {
                GameOver();
            }
        }






    }

    /// <summary>
    /// Shows the coin price instead of the free-video images, then starts the countdown.
    /// </summary>
    private void ShowSaveMeWithCoins(int coins)
    {
        gamePanel.SetActive(false);
        gameState = GameStates.trySaving;
        savingPanel.SetActive(true);


        freeImage.SetActive(false);
        videoImage.SetActive(false);
        saveMeImage.SetActive(true);

        savingDescPanel.SetActive(false);
        savingCoinsPanel.SetActive(true);
        savingCoinsText.text = coins.ToString();
        DiscountSavingTime();

    }

    /// <summary>
    /// Takes 0.007 off the fill every 0.09 s of game time, about 143 steps or 12.9 s from full.
    /// When it reaches 0 the offer closes and GameOver runs.
    /// </summary>
    private void DiscountSavingTime()
    {
        if (watchIcon.fillAmount > 0)
        {
            watchIcon.fillAmount = watchIcon.fillAmount - 0.007f;
            Invoke("DiscountSavingTime", 0.09f);
        }

        else
        {
            CancelInvoke("DiscountSavingTime");
            savingPanel.SetActive(false);
            GameOver();
        }
    }

    /// <summary>
    /// Accepts the offer. The countdown is stopped first so it cannot end the game during the save.
    /// When a video is available, only the ad is shown; this path does not call
    /// SaveMeAfterSaveClick itself.
    /// </summary>
    public void ClickOnSaveMeBtn()
    {
        levelSoundController.PauseMusic();
        if (Constants.savingNumber == 0)
        {
            gameState = GameStates.saving;
            CancelInvoke("DiscountSavingTime");
            savingPanel.SetActive(false);

            if (adsController.RequestSaveMeVideoAd())
            {
                adsController.ShowSaveMeVideoAd();
            }

            else
            {
                int savingCoins = 500;
                int totalSavedCoins = Constants.GetSavedCoins();

                if (totalSavedCoins >= savingCoins)
                {
                    totalSavedCoins = totalSavedCoins - savingCoins;

                    PlayerPrefs.SetInt("totalSavedCoins", totalSavedCoins);

                    gameState = GameStates.saving;

                    SaveMeAfterSaveClick();
                }

                else
                {
                    GameOver();
                }
            }
        }

        else
        {
            Debug.Log("Enter in saving with coins in else");
            CancelInvoke("DiscountSavingTime");
            savingPanel.SetActive(false);
            int totalSavedCoins = Constants.GetSavedCoins();
            int savingCoins = 500 * Constants.savingNumber;

            if (totalSavedCoins >= savingCoins)
            {
                totalSavedCoins = totalSavedCoins - savingCoins;

                PlayerPrefs.SetInt("totalSavedCoins", totalSavedCoins);

                gameState = GameStates.saving;

                SaveMeAfterSaveClick();
            }
        }

        // Incremented on every path through this method, which raises the price of the next
        // save-me.
        Constants.savingNumber++;
    }

    /// <summary>
    /// Revives the player: rewinds to the middle recorded TimeBody point, e.g. index 50 of 100, and
    /// resets state, health, weapon, animation, colliders and physics. The point list must hold at
    /// least one entry, or the index lookup throws.
    /// </summary>
    public void SaveMeAfterSaveClick()
    {
        GameObject respawnGO = Instantiate(respawningParticles, Camera.main.transform.position, Quaternion.identity);
        // Parented to the camera so the particles follow the view.
        respawnGO.transform.parent = mainCamera.transform;



        int centerPoint = playerTimeBody.PointsInTime.Count / 2;
        PointsInTime point = playerTimeBody.PointsInTime[centerPoint];

        player.transform.position = point.Position;

        playerScript.currentState = Player.PlayerStates.idle;
        player.GetComponent<PlayerHealthController>().CompletePlayerHealth();


        playerTimeBody.canRecord = true;
        playerScript.SetSelectedWeapon();
        playerScript.SetAnimation();
        EnablePlayerColliders();

        player.GetComponent<Rigidbody2D>().isKinematic = false;
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        player.GetComponent<Rigidbody2D>().isKinematic = false;

        playerAnimation.skeleton.SetColor(transParentColor);
        playerHealthSlider.value = 1;

        // The light spawns where the player is 0.8 s of game time later.
        Invoke("EnableRespawningLight", 0.8f);
    }

    public void EnableRespawningLight()
    {
        GameObject respawnLight = Instantiate(respawningLight, player.transform.position, Quaternion.identity);
        respawnLight.SetActive(true);
    }

    private void DisablePlayerColliders()
    {
        foreach (var collider in playerColliders)
        {
            collider.enabled = false;
        }

    }

    public void EnablePlayerColliders()
    {
        foreach (var collider in playerColliders)
        {
            collider.enabled = true;
        }

    }

    /// <summary>
    /// Ends the showingLevel phase and starts play; this is the only shown place where the intro
    /// switches to playing.
    /// </summary>
    public void EnableGamePanel()
    {
        levelShowPanel.SetActive(false);
        gamePanel.SetActive(true);
        gameState = GameStates.playing;
    }

    /// <summary>
    /// Cancels the countdown so it cannot fire a second GameOver later.
    /// </summary>
    public void ClickOnCancelBtn(GameObject saveMePanel)
    {
        CancelInvoke("DiscountSavingTime");
        GameOver();
        saveMePanel.SetActive(false);
    }

    /// <summary>
    /// Reloads the whole scene, which resets all scene objects, while the save count in Constants
    /// is reset by hand.
    /// </summary>
    public void RestartGame()
    {
        loadingPanel.SetActive(true);
        Constants.savingNumber = 0;

        loadingSlider.value = 0;

        gameWinPanel.SetActive(false);
        gameOverPanel.SetActive(false);

        StartCoroutine(LoadAsyncLevel());
    }

    /// <summary>
    /// Loads the scene at build index 2. Unity's progress stops at 0.9 until activation, so the bar
    /// does not visibly reach 1 before the switch.
    /// </summary>
    IEnumerator LoadAsyncLevel()
    {

        async = SceneManager.LoadSceneAsync(2);

        while (!async.isDone)
        {
            loadingSlider.value = async.progress;
            yield return null;
        }
    }

    /// <summary>
    /// Marks rating as done so the panel is not shown again. The cleared info is shown when the app
    /// regains focus.
    /// </summary>
    public void ClickOnRateBtn()
    {
        ratePanel.SetActive(false);
        PlayerPrefs.SetInt("ratePref", 1);
        rateClicked = true;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.platformgame");
        
    }

    public void ClickOnRateCancelBtn()
    {
        ratePanel.SetActive(false);
        ShowLevelClearedInfo();
        ShowInterstitialAd();
    }

    /// <summary>
    /// Runs when the app regains focus after the rating page opens; the flag makes sure the cleared
    /// info is shown only once.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if(focus && rateClicked == true)
        {
            rateClicked = false;
            ShowLevelClearedInfo();
        }
    }

}
