/*
 * Keeps one persistent music object with two tracks and a pickup sound, taken in that order from
 * the first three AudioSources on the object. volumeAigu and volumeGrave hold the chosen levels.
 * DiminueVolume ramps both tracks down to a fifth of those levels and RestoreVolume ramps them
 * back, and each first stops any ramp still running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MusicClass : MonoBehaviour
{
    public static MusicClass instance = null;

    AudioSource audioAigu, audioGrave, pickUpItem;

    public float volumeAigu;

    public float volumeGrave;



    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A second copy destroys its own object, so only the first instance carries music
            // across scenes.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(transform.gameObject);

        AudioSource[] sources = GetComponents<AudioSource>();

        audioAigu = sources[0];
        audioGrave = sources[1];
        pickUpItem = sources[2];

        volumeAigu = audioAigu.volume;
        volumeGrave = audioGrave.volume;


    }


    public void PlayMusic()
    {
        // Only audioAigu's state is checked, since both tracks are always started and paused
        // together here.
        if (audioAigu.isPlaying) return;
        audioAigu.Play();
        audioGrave.Play();

    }

    public void PauseMusic()
    {
        if (!audioAigu.isPlaying) return;
        audioAigu.Pause();
        audioGrave.Pause();
    }

    public void StopMusic()
    {
        audioAigu.Stop();
        audioGrave.Stop();
    }

    public void PlayPickUpItem()
    {
        if(pickUpItem.isPlaying)
        {
            // Stopping first makes rapid pickups restart the sound from the beginning.
            pickUpItem.Stop();
        }

        pickUpItem.Play();

    }
    public void SetAigu(float val)
    {
        volumeAigu = val;
        audioAigu.volume = volumeAigu;
    }
    public void SetGrave(float val)
    {
        volumeGrave = val;
        audioGrave.volume = volumeGrave;
    }

    public void DiminueVolume()
    {
        StopAllCoroutines();
        StartCoroutine(SmoothDecrease(audioGrave, volumeGrave / 5));
        StartCoroutine(SmoothDecrease(audioAigu, volumeAigu / 5));
    }

    private IEnumerator SmoothDecrease(AudioSource source, float volume)
    {
        // The gap is split into 20 equal steps, one per frame: going from 1.0 to 0.2 moves 0.04 a
        // frame. If the volume is already at or below the target, the loop does nothing.
        float step = (source.volume - volume) / 20;
        while (source.volume > volume)
        {
            source.volume -= step;
            yield return new WaitForEndOfFrame();
        }
      
    }

    private IEnumerator SmoothIncrease(AudioSource source, float volume)
    {
        float step = (volume - source.volume) / 20;
        while (source.volume < volume)
        {
            source.volume += step;
            yield return new WaitForEndOfFrame();
        }
    }

    public void RestoreVolume()
    {
        StopAllCoroutines();
        StartCoroutine(SmoothIncrease(audioGrave, volumeGrave));
        StartCoroutine(SmoothIncrease(audioAigu, volumeAigu));
        
    }
}
