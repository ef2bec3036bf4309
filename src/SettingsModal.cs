/*
 * Settings modal that binds the SFX and music volume sliders to the saved settings profile and the
 * sound controller. Start creates a default settings profile when none is saved, or loads the
 * saved one into the sliders, then shows or hides itself according to its start visibility. Each
 * activation reloads the profile into a cache and into the sliders. Slider changes apply volume
 * live, and Resolve writes the slider values back through the cache and saves them before closing.
 * A confirmed answer from its reset confirmation child rebuilds the default save profile.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
/**
* A modal controller for the setting in the game,
  This includes Music, SFX and reset button
  as well as a set button

  Also this will automatically regiter Modal as its parent.
*/
public class SettingsModal : Modal
{
    public SaveController _SaveController;
    public SoundController _SoundController;

    public Slider SoundSFXVolumeSlider;

    public Slider SoundBGMVolumeSlider;


    public Button ResetPurchasesButton;

    public Text SFXVolumeLevelText;
    public Text BGMVolumLevelText;

    private SettingsProfile cachedSettingsProfile;

    protected override void Start()
    {
        RegisterAsChildOfParent(this);
        if(!_SaveController.IsProfileExists(ProfileType.Settings))
        {
            SettingsProfile newSettings = new SettingsProfile();
            newSettings.Volume = new SettingsVolumeProfile();
            _SaveController.Save(newSettings, ProfileType.Settings);
        }
        else
        {
            SettingsProfile settings = _SaveController.Load<SettingsProfile>(ProfileType.Settings);
            SoundSFXVolumeSlider.value = settings.Volume.SFX;
            SoundBGMVolumeSlider.value = settings.Volume.BGM;
            // Refreshes the percentage labels and pushes the loaded volumes to the sound
            // controller, if one is assigned.
            OnSFXVolumeChange();
            OnBGMVolumeChange();
        }

        // If we start Settings activated self, we need both sounds' audio assigned
        if(VisiblityMode == ModalVisibilityAtStart.Visible)
        {
            OnModalActivate();
        }else if(VisiblityMode == ModalVisibilityAtStart.Hidden)
        {
            // A hidden start only marks the modal inactive and hides it, without running the
            // deactivation path.
            isModalActive = false;
            setModalVisiblitiy(false);
        }
    }

    protected override void onModalActivateDone()
    {
        // When the sound controller is not assigned in the Inspector, it is looked up by tag on
        // activation. If none is found it stays null, and later volume pushes are skipped.
        if (_SoundController == null)
        {
            GameObject go = GameObject.FindGameObjectWithTag("SoundController");
            if (go)
            {
                _SoundController = go.GetComponent<SoundController>();
            }
        }


        cachedSettingsProfile = _SaveController.Load<SettingsProfile>(ProfileType.Settings);
        readVolumeSettings();

        Scene currentScene = SceneManager.GetActiveScene();

        if (ResetPurchasesButton)
        {
            // The reset purchases button only shows in the scene named MenuNew.
            ResetPurchasesButton.gameObject.SetActive(currentScene.name == "MenuNew");
        }
    }

    public override void Resolve()
    {
        saveAudioSettings();
        onModalDeactivate();
    }

    void readVolumeSettings()
    {
        SettingsVolumeProfile volumeProfile = cachedSettingsProfile.Volume;
        SoundBGMVolumeSlider.value = volumeProfile.BGM;
        SoundSFXVolumeSlider.value = volumeProfile.SFX;
    }

    void saveAudioSettings()
    {
        SettingsVolumeProfile volumeProfile = _SaveController.IsProfileExists(ProfileType.PlayerProfile) ? 
            _SaveController.Load<SettingsProfile>(ProfileType.Settings).Volume :
            new SettingsVolumeProfile();
        
            float valueSFX = 0;
        float valueBGM = 0;

        if (SoundSFXVolumeSlider != null)
        {
            valueSFX = SoundSFXVolumeSlider.value;
        }

        if (SoundBGMVolumeSlider)
        {
            valueBGM = SoundBGMVolumeSlider.value;
        }

        // Without a sound controller the volumes are neither applied nor saved, so slider
        // positions set in that state are not stored on close.
        if (_SoundController)
        {
            _SoundController.SettingsVolume(valueSFX, SoundType.SFX);
            _SoundController.SettingsVolume(valueBGM, SoundType.BGM);

            volumeProfile.SFX = valueSFX;
            volumeProfile.BGM = valueBGM;

            // cachedSettingsProfile comes from the last activation. Only its Volume is replaced,
            // so the other settings fields are saved as they were loaded.
            cachedSettingsProfile.Volume = volumeProfile;
            _SaveController.Save(cachedSettingsProfile, ProfileType.Settings);
        }

    }
    protected override void listenToChildEvent<T>(T evt)
    {
        if (evt is ConfirmationModalResolveResponse)
        {
            ConfirmationModalResolveResponse conf = evt as ConfirmationModalResolveResponse;
            Debug.LogWarning(conf.IsConfirmed+" was selected by the user in resetting purchases.");
            if (conf.IsConfirmed)
            {
                // Only a confirmed answer resets the save; a rejected one is only logged.
                _SaveController.CreateDefaultSaveProfile();
            }
        }
    }

    public void OnResetPurchaseClick()
    {
        ConfirmationModal modal = activateChildModal<ConfirmationModal>("confirmation_modal");
        modal.SetDialogueText("Research purchases and points will be reset. Are you sure?");
    }

    public void OnSFXVolumeChange()
    {
        // The slider value is shown as a rounded percentage, e.g. 0.456 becomes 46%.
        SFXVolumeLevelText.text = Mathf.RoundToInt(SoundSFXVolumeSlider.value * 100) + "%";
        if (_SoundController)
        {
            _SoundController.SettingsVolume(SoundSFXVolumeSlider.value, SoundType.SFX);
        }
    }

    public void OnBGMVolumeChange()
    {
        BGMVolumLevelText.text = Mathf.RoundToInt(SoundBGMVolumeSlider.value * 100) + "%";
        if (_SoundController)
        {
            _SoundController.SettingsVolume(SoundBGMVolumeSlider.value, SoundType.BGM);
        }
    }
}
