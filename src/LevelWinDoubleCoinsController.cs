/*
 * Runs the level-win reward panel. On enable it shows the coins earned in the level and the saved
 * total. Its single button works in two stages: while the double-coins image is enabled a press
 * requests a rewarded video, and once ShowDoubleCoinsCeleb has swapped in the continue image a
 * press leaves the panel. Leaving, from that second stage or from cancel, picks the next level or
 * scene 0 by comparing spriteName with checkName, then resets the images and effects for the next
 * win.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelWinDoubleCoinsController : MonoBehaviour
{

    public SceneManger sceneManger;
    public Image doubleCoinI;
    public Image continueI;
    public Text coinsText;
    public Text savedCoinsText;
    /// <summary>
    /// Local copy of the level's coin count. It is refreshed from sceneManger each time the panel
    /// is enabled and doubled by ShowDoubleCoinsCeleb.
    /// </summary>
    int coins;
    public GameObject starWinParticles;
    GameObject starParticles;
    public GameObject sunBrust;
    public string spriteName;
    public string checkName;
    public AdsController adsController;

    void OnEnable()
    {
        savedCoinsText.text = Constants.GetSavedCoins().ToString();
        coins = sceneManger.CoinsGained;
        coinsText.text = sceneManger.CoinsGained.ToString();
    }

    public void ClickOnDoubleBtn(GameObject doubleCoinsPanel)
    {
        // IsActive is true only while the double-coins image is enabled and active in the
        // hierarchy, so this branch is the first stage. Once ShowDoubleCoinsCeleb disables the
        // image, the same button takes the else branch and continues.
        if (doubleCoinI.IsActive())
        {
            
            adsController.ShowRewardedVideoAd();
            adsController.isDoubleCoinsLoaded = false;
        }
        else
        {
            
            if (!spriteName.Equals(checkName))
            {
                Constants.isGameOver = false;
                sceneManger.LoadNextLevel();
            }
            else
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            }
            sunBrust.SetActive(false);
            Destroy(starParticles);
            doubleCoinI.enabled = true;
            continueI.enabled = false;
            doubleCoinsPanel.SetActive(false);
        }
    }

    public void ShowDoubleCoinsCeleb()
    {
        if (Constants.CanPlaySound())
        {
            this.GetComponent<AudioSource>().Play();
            this.GetComponent<AudioSource>().loop = false;
            this.GetComponent<AudioSource>().volume = Constants.GetSoundFxVolume();
        }
        else
        {
            this.GetComponent<AudioSource>().Stop();
        }
        // The particles spawn at the camera's x and y with z forced to 0. The instance is kept so
        // either exit path can destroy it.
        starParticles = Instantiate(starWinParticles, new Vector3(Camera.main.transform.position.x,
                                                                  Camera.main.transform.position.y, 0),
                                                                  Quaternion.identity);
        sunBrust.SetActive(true);
        // Only the displayed value is doubled. With 40 coins gained the label shows 80, while the
        // stored total below grows by CoinsGained, which is 40.
        coins = coins * 2;
        coinsText.text = coins.ToString();
        doubleCoinI.enabled = false;
        continueI.enabled = true;
        int savedCoins = Constants.GetSavedCoins();
        savedCoins = savedCoins + sceneManger.CoinsGained;
        PlayerPrefs.SetInt("totalSavedCoins", savedCoins);
        savedCoinsText.text = Constants.GetSavedCoins().ToString();
    }

    public void ClickOnCancelBtn(GameObject doubleCoinsPanel)
    {
        adsController.RequestRewardedVideoAd();
        if (!spriteName.Equals(checkName))
        {
            Constants.isGameOver = false;
            sceneManger.LoadNextLevel();
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        sunBrust.SetActive(false);
        Destroy(starParticles);
        doubleCoinI.enabled = true;
        continueI.enabled = false;
        doubleCoinsPanel.SetActive(false);
    }
}
