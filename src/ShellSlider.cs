/*
 * Wraps a Slider used as a normalized meter whose image tint blends from MinColor to MaxColor as
 * the value rises.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class ShellSlider : ShellGameObject
{
    public Slider _Slider;

    public Image ColorizedImageComponent;

    public bool ShowOnStart = true;

    public bool IsColorize = true;
    public Color MinColor = Color.red;
    public Color MaxColor = Color.green;

    void Start()
    {
        SetActiveSlider(ShowOnStart);
    }

    public void SetActiveSlider(bool val)
    {
        _Slider.gameObject.SetActive(val);
    }

    public void SetValue(float currentValue, float maxValue)
    {
        // The current value is divided by the maximum, e.g. 30 of 120 gives 0.25, a quarter of the
        // way from MinColor to MaxColor. The int overload casts first, so 1 of 2 gives 0.5 rather
        // than 0.
        _Slider.value = currentValue / maxValue;
        updateColorize();
    }

    public void SetValue(int currentValue, int maxValue)
    {
        _Slider.value = (float)currentValue / maxValue;
        updateColorize();
    }

    public void SetValue(float currentValue)
    {
        _Slider.value = currentValue;
        updateColorize();
    }

    protected void updateColorize()
    {
        ColorizedImageComponent.color = Color.Lerp(MinColor, MaxColor, _Slider.value);
    }

    public void OnValueChange()
    {
        updateColorize();
    }
}
