using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gift panel shown on a return after 12 hours: the gift joins the saved coins when it opens, and a
/// watched video adds it once more.
/// </summary>
public class DailyGiftController : MonoBehaviour
{
    public int giftCoins = 100;
    public Text giftCoinsText;
    public GameObject doubleBtn;
    public AdsController adsController;

    void OnEnable()
    {
        PlayerPrefs.SetInt("totalSavedCoins", Constants.GetSavedCoins() + giftCoins);
        giftCoinsText.text = giftCoins.ToString();
    }

    public void EnableDoubleBtn()
    {
        doubleBtn.SetActive(true);
    }

    public void ClickOnDoubleBtn()
    {
        adsController.ShowDailyVideo();
    }

    public void DoubleCoins()
    {
        PlayerPrefs.SetInt("totalSavedCoins", Constants.GetSavedCoins() + giftCoins);
        giftCoinsText.text = (giftCoins * 2).ToString();
        doubleBtn.SetActive(false);
    }
}
