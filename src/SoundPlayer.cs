/*
 * Plays the clip of one AudioSource, optionally with a random pitch or a fade-in, and tags it with
 * a sound type so the sound controller can group it. Start plays the clip when PlayOnAwake is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/**
 * Controls the sound
 * */
public class SoundPlayer : ShellGameObject
{
    public AudioSource _AudioSource;

    public SoundType _SoundType;

    /**
    * Will raise the volume of the sound from 0 to audio source's volume
    */
    public bool FadeInOnStart = false;
    public bool PlayOnAwake = false;

    public bool IsLoop = false;

    /// <summary>
    /// Random pitch is drawn between x and y, by default 0.85 to 1.
    /// </summary>
    public Vector2 RandomRange = new Vector2(0.85f, 1);

    // Prevents FadeSpeen to be in seconds and instead calibrates to [0, 1] range
    public float FadeSpeed = 5;
    public Vector2 FadeValueFromTo = new Vector2(0, 1);



    void Start()
    {
        if (PlayOnAwake)
        {
            Play();
        }
    }

    public bool IsPlaying()
    {
        return _AudioSource.isPlaying;
    }


    public virtual void Play(bool randomPitch = false)
    {
        if (randomPitch)
        {
            float randomPitchVal = UnityEngine.Random.Range(RandomRange.x, RandomRange.y);
            _AudioSource.pitch = randomPitchVal;
        }

        // Non-looping sounds use PlayOneShot, so overlapping plays can stack. Looping ones stop
        // the source and restart it from the beginning.
        if (!IsLoop)
            _AudioSource.PlayOneShot(_AudioSource.clip);
        else
        {
              _AudioSource.Stop();
            _AudioSource.Play();
        }

        if (FadeInOnStart)
            StartCoroutine(fadeInLogic());
    }

    IEnumerator fadeInLogic()
    {
        _AudioSource.volume = FadeValueFromTo.x;
        do
        {
            // Volume grows by FadeSpeed per second, so at 5 a fade from 0 to 1 takes about 0.2
            // seconds. The loop runs at least once and ends once volume reaches FadeValueFromTo.y.
            _AudioSource.volume += Time.deltaTime * FadeSpeed;
            yield return new WaitForEndOfFrame();
        }
        while (_AudioSource.volume < FadeValueFromTo.y);
        
    }

    public virtual void Play(float pitch)
    {
        _AudioSource.pitch = pitch;
        _AudioSource.PlayOneShot(_AudioSource.clip);
    }

    public virtual void Stop()
    {
        _AudioSource.Stop();
    }

}
