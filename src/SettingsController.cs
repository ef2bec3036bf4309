/*
 * Settings screen controller holding the SFX and BGM sliders and a SaveController, with handlers
 * for slider changes and saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsController : ShellController 
{
    public Slider SFXVolumeSlider;
    public Slider BGMVolumeSlider;

    public SaveController _SaveController;

	public void OnSFXSliderValueChange()
    {
    }

    public void OnBGMSliderValueChange()
    {
       
    }

    public void SaveSettings()
    {
 
    }
}
