/*
 * Plays one-shot clips through one shared audio source assigned in the scene.
 */
using UnityEngine;
using WelbeVel;

public class AudioManager : Singleton<AudioManager>
{
    public AudioSource audioSource;

    public void PlayOneShot(AudioClip clip, float volume = 1f)
    {
        audioSource.PlayOneShot(clip, volume);
    }
}
