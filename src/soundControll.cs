/*
 * Adds two AudioSources at Start, one for the held horn and one for random collision clips, and
 * pauses or resumes all audio through AudioListener.pause.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.EventSystems;

public class soundControll : MonoBehaviour
{
    AudioSource hornAudioSource;
    AudioSource collisionAudioSource;
    [SerializeField]
    AudioClip hornAudioClip;
    public AudioClip[] coinAudioClip;
    void Start()
    {
        hornAudioSource = gameObject.AddComponent<AudioSource>();
        hornAudioSource.clip = hornAudioClip;
        hornAudioSource.volume = 0.5f;
        collisionAudioSource = gameObject.AddComponent<AudioSource>();
        collisionAudioSource.volume = 0.5f;
    }
    public void muteSound()
    {
        // Both mute methods act only when soundOnOff is 0, which is also what GetInt returns when
        // the key is unset. muteSound toggles the pause, and sound_ only resumes.
        if (PlayerPrefs.GetInt("soundOnOff") == 0)
            AudioListener.pause = !AudioListener.pause;
    }
    public void sound_()
    {
        if (PlayerPrefs.GetInt("soundOnOff") == 0)
        {
            if (AudioListener.pause == true)
            {
                AudioListener.pause = false;
            }
        }
    }
    public void levelAudioSound()
    {
        
    }

    public void collisionImpact()
    {
        // The integer Range excludes its upper bound, so every clip can be picked; the array must
        // not be empty.
        collisionAudioSource.clip = coinAudioClip[Random.Range(0, coinAudioClip.Length)];
        collisionAudioSource.Play();
    }
    public void HornDown(BaseEventData bed)
    {
            hornAudioSource.Play();
    }
    public void HornkUp(BaseEventData bed)
    {
            hornAudioSource.Stop();
    }
}
