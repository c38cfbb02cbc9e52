/*
 * Plays the fire sound of the selected weapon each time the object is enabled. It then deactivates
 * the object when the clip ends, so a later enable plays the sound again.
 */
using UnityEngine;

public class GunSoundController : MonoBehaviour {
    public AudioClip pistolFireS, machineGunS, bigGunS;
    private void DisableObject()
    {
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // A selection other than "1", "2" or "3" keeps whichever clip was set last.
        if(Constants.GetSelectedWeapon().Equals("1"))
        {
            GetComponent<AudioSource>().clip = pistolFireS;
        }else if(Constants.GetSelectedWeapon().Equals("2"))
        {
            GetComponent<AudioSource>().clip = machineGunS;
        }else if(Constants.GetSelectedWeapon().Equals("3"))
        {
            GetComponent<AudioSource>().clip = bigGunS;
        }
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().volume = Constants.GetSoundFxVolume();
        Invoke("DisableObject", GetComponent<AudioSource>().clip.length);
    }
}
