/*
 * Plays clips from AudioClipList one after another on the inherited _AudioSource. A coroutine
 * waits out each clip's remaining length plus ChangeSongDelay, then passes control to
 * OnEndSongEvent. pendingAudioClipList holds the clips not yet played in this pass: each finished
 * clip is removed from it, and once it is empty it is refilled only when LoopAlbum is set. Pause
 * saves the playback time and stops; Resume restarts the same clip from that time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MusicPlayer : SoundPlayer
{
    public bool RandomSong = true;
    public bool LoopAlbum = true;
    public bool PlayAtStart = true;
    public float ChangeSongDelay = 5f;
    public List<AudioClip> AudioClipList;
    List<AudioClip> pendingAudioClipList;
    public bool LoopSong;
    private float pausePlaybackPosition;

    void Start()
    {
        // The working copy lets played clips be removed without touching the inspector list. Play
        // depends on this copy, so it fails if called before Start.
        pendingAudioClipList = AudioClipList.ToList();
        if (PlayAtStart)
            Play();
    }

    /// <summary>
    /// randomPitch does not work here. Use random song instead
    /// </summary>
    /// <param name="randomPitch"></param>
    public override void Play(bool randomPitch = false)
    {
        if (_AudioSource.isPlaying)
        {
            Debug.LogError("The music player is already playing! stop it first.");
            return;
        }

        //Random song from ShellMusicPlayer
        StartCoroutine(musicPlayerLogic(pendingAudioClipList[RandomSong ? Random.Range(0, pendingAudioClipList.Count) : 0]));
    }

    public void Resume()
    {
        StartCoroutine(musicPlayerLogic(_AudioSource.clip, pausePlaybackPosition));
    }

    /// <summary>
    /// Clean up and move to next song logic
    /// </summary>
    /// <param name="audio"></param>
    void OnEndSongEvent(AudioClip audio)
    {
        pendingAudioClipList.Remove(audio);

        //re-add songs if there are all played
        if (pendingAudioClipList.Count == 0)
        {
            if (LoopAlbum)
            {
                pendingAudioClipList = AudioClipList.ToList();
                // This restart passes the isPlaying guard because the coroutine has already
                // stopped _AudioSource.
                Play();
            }
        }
        else
            StartCoroutine(musicPlayerLogic(pendingAudioClipList[RandomSong ? Random.Range(0, pendingAudioClipList.Count) : 0]));
    }


    void OnPauseEvent()
    {
        pausePlaybackPosition = _AudioSource.time;
        this.Stop();
    }

    public void Pause()
    {
        OnPauseEvent();
    }

    IEnumerator musicPlayerLogic(AudioClip audioClip, float playbackTime = 0f)
    {
        //Time is for resuming in the middle of the track
        _AudioSource.clip = audioClip;
        _AudioSource.time = playbackTime;
        // Only the unplayed part is waited for. For example, a 200 s clip resumed at 50 s waits
        // 150 s plus ChangeSongDelay.
        var length = _AudioSource.clip.length - playbackTime;
        _AudioSource.Play();
        yield return new WaitForSeconds(length + ChangeSongDelay);
        _AudioSource.Stop();
        this.OnEndSongEvent(_AudioSource.clip);
    }

    public override void Play(float pitch)
    {
        this.Play();
    }

    public override void Stop()
    {
        // Cancelling the coroutine keeps a stopped or paused song from later firing
        // OnEndSongEvent.
        StopAllCoroutines();
        _AudioSource.Stop();
    }
}
