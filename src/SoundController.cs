/*
 * Central volume and pause control for sound players grouped as music, effects and music players.
 * With AutoSearch on, Start collects every SoundPlayer in the scene, sorts each one by its sound
 * type, and then applies the saved settings volumes. Volume and pause calls loop over the list
 * that matches the requested type. Pause and unpause events from the pause modal arrive on its
 * channel and pause or resume all three groups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/**
* Controls sounds for background and sound FX
* */
public class SoundController : ShellGameObject
{
    public List<SoundPlayer> BGMSoundPlayerList;
    public List<SoundPlayer> SFXSoundPlayerList;

    public List<MusicPlayer> MusicPlayerList;

    /**
   * Prevents from an additional SaveController
   * */
    public SaveController _SaveController;

    public bool AutoSearch = true;

    private void Start() {
        if (AutoSearch) {
            // Replaces any Inspector-assigned music and effects lists; MusicPlayerList is left as
            // assigned.
            SoundPlayer[] availableSoundPlayer = FindObjectsOfType<SoundPlayer>();
            BGMSoundPlayerList = new List<SoundPlayer>();
            SFXSoundPlayerList = new List<SoundPlayer>();

            // Seperates the player
            for(int i = 0; i < availableSoundPlayer.Length; i++)
            {
                SoundPlayer sp = availableSoundPlayer[i];
                if(sp._SoundType == SoundType.SFX)
                {
                    SFXSoundPlayerList.Add(sp);
                }
                else
                {
                    // Every type other than SFX lands in the music list, including any MusicPlayer
                    // instances found as SoundPlayer objects.
                    BGMSoundPlayerList.Add(sp);
                }
            }

        }

        // Runs whether or not AutoSearch is on, so the lists must already be set by this point.
        initVolumeFromSave();
    }

    /**
     * Inits the volume base on the settings.json
     * */
    private void initVolumeFromSave()
    {
        // Startup volumes come from the saved BGM and SFX fields, while the MusicPlayer group
        // keeps its own volume.
        SettingsProfile settingsProfile = _SaveController.Load<SettingsProfile>(ProfileType.Settings);
        SettingsVolumeProfile volumeProfile = settingsProfile.Volume;
        SettingsVolume(volumeProfile.BGM, SoundType.BGM);
        SettingsVolume(volumeProfile.SFX, SoundType.SFX);
    }

    public void SetPausePlaySounds(bool isPlay, SoundType type)
    {
        switch (type)
        {
            case SoundType.BGM:
                for (int i = 0; i < BGMSoundPlayerList.Count; i++)
                {
                    SoundPlayer sp = BGMSoundPlayerList[i];
                    if (!isPlay)
                    {
                        // Pause keeps the playback position, so UnPause resumes from there rather
                        // than restarting.
                        sp._AudioSource.Pause();
                    }else
                    {
                        sp._AudioSource.UnPause();
                    }
                }
                break;
            case SoundType.SFX:
                for (int i = 0; i < SFXSoundPlayerList.Count; i++)
                {
                    SoundPlayer sp = SFXSoundPlayerList[i];
                    if (!isPlay)
                    {
                        sp._AudioSource.Pause();
                    }
                    else
                    {
                        sp._AudioSource.UnPause();
                    }
                }
                break;
            case SoundType.MusicPlayer:
                for (int i = 0; i < MusicPlayerList.Count; i++)
                {
                    MusicPlayer musicPlayer = MusicPlayerList[i];
                    if (!isPlay)
                    {
                        musicPlayer.Pause();
                    }
                    else
                    {
                        musicPlayer.Resume();
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets one absolute volume on every source in the chosen group, e.g. 0.5 for SFX puts every
    /// effects source at half volume. An unmatched type does nothing.
    /// </summary>
    public void SettingsVolume(float volume, SoundType type)
    {
        switch (type)
        {
            case SoundType.BGM:
                for (int i = 0; i < BGMSoundPlayerList.Count; i++)
                {
                    SoundPlayer sp = BGMSoundPlayerList[i];
                    sp._AudioSource.volume = volume;
                }
                break;
            case SoundType.SFX:
                for (int i = 0; i < SFXSoundPlayerList.Count; i++)
                {
                    SoundPlayer sp = SFXSoundPlayerList[i];
                    sp._AudioSource.volume = volume;
                }
                break;
            case SoundType.MusicPlayer:
                for (int i = 0; i < MusicPlayerList.Count; i++)
                {
                    // MusicPlayer entries are held as SoundPlayer, so they expose the same
                    // _AudioSource.
                    SoundPlayer musicPlayer = MusicPlayerList[i];
                    musicPlayer._AudioSource.volume = volume;
                }
                break;
            default:
                break;
        }
    }


    protected override void listenToChannelEvent<T>(T evt)
    {
        // Matching is by exact event type with PauseModal as the sender type, so pause events of
        // other generic types are ignored.
        if (evt is OnSoundUnPauseEvent<PauseModal>)
        {
            SetPausePlaySounds(true, SoundType.BGM);
            SetPausePlaySounds(true, SoundType.SFX);
            SetPausePlaySounds(true, SoundType.MusicPlayer);
        }
        else if (evt is OnSoundPauseEvent<PauseModal>)
        {
            SetPausePlaySounds(false, SoundType.BGM);
            SetPausePlaySounds(false, SoundType.SFX);
            SetPausePlaySounds(false, SoundType.MusicPlayer);
        }
    }
}
