/*
 * Keeps the in-game weapon-change button in step with saved data each time the panel appears.
 * Start and OnEnable both call CheckWeaponBtn, which shows the button only when Constants reports
 * at least one weapon, then lights the image matching the stored selection through ChangeBtnImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePanelController : MonoBehaviour {

    public TouchControlsKit.TCKJoystick tCKJoystick;
    /// <summary>
    /// Set only in Start. Unity runs OnEnable before Start on the first activation, so the joystick
    /// coroutine is skipped then and runs only on later re-enables.
    /// </summary>
    public bool isStart;
    public GameObject weaponChangeBtn;
    public Image pistolImage, machineGunImage, shotGunImage;
	// Use this for initialization
	void Start () {
        isStart = true;
        CheckWeaponBtn();
	}

     void OnEnable()
    {
        if(isStart)
        {
            StartCoroutine(tCKJoystick.SmoothReturnRun());
        }
        CheckWeaponBtn();
    }

     void CheckWeaponBtn()
    {
        if(Constants.GetWeaponNumber() > 0)
        { 
            weaponChangeBtn.SetActive(true);
            // The stored value is compared as a string: "1" maps to case 2, "2" to 3 and "3" to 4.
            // Any other value leaves the three images as they were.
            if(PlayerPrefs.GetString("weapenSelected", string.Empty).Equals("1"))
            {
                ChangeBtnImage(2);
            }else if (PlayerPrefs.GetString("weapenSelected", string.Empty).Equals("2"))
            {
                ChangeBtnImage(3);
            }else if (PlayerPrefs.GetString("weapenSelected", string.Empty).Equals("3"))
            {
                ChangeBtnImage(4);
            }
        }else
        { 
            weaponChangeBtn.SetActive(false);
        }
    }

    void ChangeBtnImage(int number)
    {
        switch (number)
        {
            case 2:
                // Images change only while the button is active. CheckWeaponBtn activates it just
                // before calling, so that path always passes this check.
                if (weaponChangeBtn.activeSelf)
                {
                    pistolImage.enabled = true;
                    machineGunImage.enabled = false;
                    shotGunImage.enabled = false;
                }
                break;
            case 3:
                if (weaponChangeBtn.activeSelf)
                {
                    pistolImage.enabled = false;
                    machineGunImage.enabled = true;
                    shotGunImage.enabled = false;
                }
                break;
            case 4:
                if (weaponChangeBtn.activeSelf)
                {
                    pistolImage.enabled = false;
                    machineGunImage.enabled = false;
                    shotGunImage.enabled = true;
                }
                break;
            default:
                break;
        }
    }
}
