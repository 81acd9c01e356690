/*
 * Keeps one shared instance with four AudioSources added to its own object in Awake, for music,
 * ambience, sound effects and jingles. Each Play method sets its channel's clip and plays it, so a
 * new sound effect replaces the one before on the same source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;

    [Header("Audio Sources")]
    public AudioSource musicSource;
    public AudioSource ambienceSource;
    public AudioSource soundSource;
    public AudioSource jingleSource;

    void Awake()
    {
        if (instance == null) {
            instance = this;
        } else {
            Destroy (gameObject);
        }

        musicSource = gameObject.AddComponent<AudioSource>();
        ambienceSource = gameObject.AddComponent<AudioSource>();
        soundSource = gameObject.AddComponent<AudioSource>();
        jingleSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayMusic(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }

    public void PauseMusic(bool pause)
    {
        if (pause) {
            musicSource.Pause();
        } else {
            musicSource.UnPause();
        }
    }

    public void PlayAmbience(AudioClip clip)
    {
        ambienceSource.clip = clip;
        ambienceSource.Play();
    }

    public void StopAmbience(AudioClip clip)
    {
        // Compares against the current clip, so stopping a clip already replaced leaves the new
        // one playing.
        if (ambienceSource.clip == clip) {
            ambienceSource.Stop();
        }
    }

    public void PlaySound(AudioClip clip)
    {
        soundSource.clip = clip;
        soundSource.Play();
    }

    //The jingle plays over the music, which stops for it.
    public void PlayJingle(AudioClip clip)
    {
        // The music is stopped, not paused; PlayMusic starts it again from the beginning.
        musicSource.Stop();
        jingleSource.clip = clip;
        jingleSource.Play();
    }
}
