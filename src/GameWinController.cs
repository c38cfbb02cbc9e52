/*
 * Runs the level-complete screen. Each time it is enabled it hides every element, fills in the
 * coin, enemy and saved-coin counts from the scene manager, and then reveals the elements one by
 * one through a self-rescheduling AnimationController. The three button handlers leave the screen
 * by going to a menu scene, by restarting, or by moving to the next level. The next level is
 * routed through the double-coins panel when enough coins were gained and that ad is ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameWinController : MonoBehaviour {

    public SceneManger sceneManager;
    public LevelWinDoubleCoinsController doubleCoinsController;
    public GameObject firstStar,secondStar, thirdStar;
    public GameObject homeButton;
    public GameObject restartButton;
    public GameObject nextButton;
    public GameObject levelImage;
    public GameObject clearedImage;
    public GameObject starParticles;
    public GameObject rGreyStar, cGreyStar;
    public Sprite levelSprtie;
    public Text coinText, savedCoinsText, enemiesText;
    public GameObject starSoundObject;
    public AdsController adsController;
    public Sprite homeSprite;
    /// <summary>
    /// Sprite names are captured when the screen opens and handed to the double-coins controller if
    /// it takes over the next step.
    /// </summary>
    string nextBtnSpriteName, levelSpriteName;

    void StartWinningProcess()
    {
        // Level 19 pairs the home sprite with loading scene 0 in ClickOnHomeBtn. Every other level
        // pairs levelSprtie with scene 1.
        if(sceneManager.level == 19)
        {
            homeButton.GetComponent<Image>().sprite = homeSprite;
        }else
        {
            homeButton.GetComponent<Image>().sprite = levelSprtie;
        }
        savedCoinsText.text = Constants.GetSavedCoins().ToString();
        firstStar.SetActive(false);
        secondStar.SetActive(false);
        thirdStar.SetActive(false);
        homeButton.SetActive(false);
        restartButton.SetActive(false);
        nextButton.SetActive(false);
        levelImage.SetActive(false);
        clearedImage.SetActive(false);
        rGreyStar.SetActive(false);
        cGreyStar.SetActive(false);
        // A zero delay still runs only after this method returns, so the counts and grey stars
        // below are set before the first element appears.
        Invoke("AnimationController", 0);
        levelSpriteName = levelSprtie.name;
        // The shown count is capped at the level total and written total first. With 20 coins, 25
        // gained shows "20/20" and 7 gained shows "20/7". The enemy text follows the same rule.
        if (sceneManager.CoinsGained >= sceneManager.CurrentLevelCoinNumber)
        {
            coinText.text = sceneManager.CurrentLevelCoinNumber.ToString()+ "/" +sceneManager.CurrentLevelCoinNumber.ToString();
        }else
        {
            coinText.text = sceneManager.CurrentLevelCoinNumber.ToString() + "/" + sceneManager.CoinsGained.ToString();
        }
        if(sceneManager.EnemiesKilled >= sceneManager.CurrentLevelEnemiesNumber)
        {
            enemiesText.text = sceneManager.CurrentLevelEnemiesNumber.ToString() + "/" + sceneManager.CurrentLevelEnemiesNumber.ToString();
        }else
        {
            enemiesText.text = sceneManager.CurrentLevelEnemiesNumber.ToString() + "/" + sceneManager.EnemiesKilled.ToString();
        }

        // Grey stars appear at once rather than being animated. Two stars shows cGreyStar and one
        // shows both; three or any other value shows neither.
        if (sceneManager.StarsToshow == 2)
        {
           cGreyStar.SetActive(true);
        }else if(sceneManager.StarsToshow == 1)
        {
            rGreyStar.SetActive(true);
            cGreyStar.SetActive(true);
        }
        // On the last forest level the next button takes the level sprite, and its name is read
        // after this swap.
        if(Constants.selectedWorld == Constants.WORLDS.Forest && sceneManager.level == sceneManager.forestLevels.Count-1)
        {
            nextButton.GetComponent<Image>().sprite = levelSprtie;
        }
        nextBtnSpriteName = nextButton.GetComponent<Image>().sprite.name;
    }
    void OnEnable()
    {
        StartWinningProcess();
        
    }
	
     public void ClickOnHomeBtn()
    {
        Constants.isGameOver = false;
        // Only the home path clears savingNumber; restart and next leave it as it is.
        Constants.savingNumber = 0;
        if(sceneManager.level == 19)
        {
            SceneManager.LoadScene(0);
        }else
        {
            SceneManager.LoadScene(1);
        }
        
    }
    public void ClickOnRestartBtn()
    {
        Constants.isGameOver = false;
        sceneManager.RestartGame();
    }
    public void ClickOnNextBtn()
    {
        // With more than 10 coins (11 or more) and a loaded double-coins ad, control passes to the
        // double-coins panel and this screen is hidden. Without the ad, the next level loads and a
        // new rewarded ad is requested.
        if (sceneManager.CoinsGained > 10)
        {
            if (adsController.isDoubleCoinsLoaded)
            { 
                sceneManager.ShowDoubleCoinsPanel();
                doubleCoinsController.spriteName = nextBtnSpriteName;
                doubleCoinsController.checkName = levelSpriteName;
                firstStar.SetActive(false);
                secondStar.SetActive(false);
                thirdStar.SetActive(false);
                homeButton.SetActive(false);
                restartButton.SetActive(false);
                nextButton.SetActive(false);
                levelImage.SetActive(false);
                clearedImage.SetActive(false);
                rGreyStar.SetActive(false);
                cGreyStar.SetActive(false);
            }else
            {
                Constants.isGameOver = false;
                sceneManager.LoadNextLevel();
                adsController.RequestRewardedVideoAd();
            }
        }else
        {
            Constants.isGameOver = false;
            sceneManager.LoadNextLevel();
        }
    }

    /// <summary>
    /// Each call reveals the first still-hidden element in the order level image, cleared image,
    /// stars, home, restart, next, then calls itself again after 0.5 s. With StarsToshow 2 the
    /// third-star branch is skipped, so seven reveals land between 0 and 3 s and the call at 3.5 s
    /// ends the chain.
    /// </summary>
    public void AnimationController()
    {
        if(!levelImage.activeSelf)
        {
            levelImage.SetActive(true);
        }else if (!clearedImage.activeSelf) 
        {
            clearedImage.SetActive(true);
        }else if(!firstStar.activeSelf)
        {
            firstStar.SetActive(true);
            if (Constants.CanPlaySound())
            {
                Instantiate(starSoundObject, Vector3.zero, Quaternion.identity);
            }
        }else if(!secondStar.activeSelf && sceneManager.StarsToshow > 1 && sceneManager.StarsToshow <= 3)
        {
            secondStar.SetActive(true);
            if (Constants.CanPlaySound())
            {
                Instantiate(starSoundObject, Vector3.zero, Quaternion.identity);
            }
        }else if(!thirdStar.activeSelf && sceneManager.StarsToshow == 3)
        {
            thirdStar.SetActive(true);
            if (Constants.CanPlaySound())
            {
                Instantiate(starSoundObject, Vector3.zero, Quaternion.identity);
            }
        }else if(!homeButton.activeSelf)
        {
            homeButton.SetActive(true);
        }else if(!restartButton.activeSelf)
        {
            restartButton.SetActive(true);
        }else if(!nextButton.activeSelf)
        {
            nextButton.SetActive(true);
        }else
        {
            CancelInvoke("AnimationController");
            return;
        }
        Invoke("AnimationController", 0.5f);
    }
}
