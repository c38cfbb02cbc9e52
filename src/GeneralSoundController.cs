/*
 * Plays a one-shot sound at the stored effects volume, or stops it when sound is off. In either
 * case the object is destroyed once the clip's length has passed.
 */
using UnityEngine;

public class GeneralSoundController : MonoBehaviour {

	void Awake () {
        if(!Constants.CanPlaySound())
        {
            GetComponent<AudioSource>().Stop();
        }else
        {
            GetComponent<AudioSource>().volume = Constants.GetSoundFxVolume();
        }
	}
    void Start()
    {
        Destroy(this.gameObject, GetComponent<AudioSource>().clip.length);
    }
	
}
