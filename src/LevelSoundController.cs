using UnityEngine;

/// <summary>
/// Level music, played on this object's AudioSource when music is on.
/// </summary>
public class LevelSoundController : MonoBehaviour
{
    public AudioClip forestLevelMusic;

    public void PlayForestLevelMusic()
    {
        if (Constants.CanPlayMusic())
        {
            AudioSource source = GetComponent<AudioSource>();
            source.clip = forestLevelMusic;
            source.loop = true;
            source.volume = Constants.GetMusicVolume();
            source.Play();
        }
    }

    public void StopMusic()
    {
        GetComponent<AudioSource>().Stop();
    }

    public void PauseMusic()
    {
        GetComponent<AudioSource>().Pause();
    }
}
