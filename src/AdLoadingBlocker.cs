/*
 * Shows a blocking overlay while an ad loads, with a description and a cancel button that can
 * unlock after a per-second countdown. The countdown runs through InvokeRepeating on
 * setCancelButtonActiveLogic. The bool overload of SetCancelAdButtonActive both sets the button
 * state and stops any running countdown.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdLoadingBlocker : ShellController
{

    public GameObject Content;
    public string DescriptionText = "Please wait for the content is loading.";
    public Button CancelAdButton;
    public Text DescriptionUI;
    public Text CancelAdButtonTimer;

    private float cancelButtonTimeLimit = 60;
    private float setCancelButtonActiveTimer;

    public virtual void Start()
    {
        SetCancelAdButtonActive(false);
        ControllerChildDependenciesOnReady.Invoke();
    }

    public void SetActiveBlocker(bool val)
    {
        Content.SetActive(val);
    }

    public void SetDescriptionText(string text, bool showInternetConnectionNeeded = false)
    {
        DescriptionUI.text = text;

        if (showInternetConnectionNeeded)
        {
            DescriptionUI.text = "Internet connection is required! Make sure you are connected to the internet before starting this game. If not, restart the game and try again.";
        }
    }

    /// <summary>
    /// Starts the countdown with the first tick at once, then one per second; a duration of 60
    /// shows 59 first and enables the button on the 60th tick.
    /// </summary>
    public void SetCancelAdButtonActive(float duration)
    {
        setCancelButtonActiveTimer = 0;
        cancelButtonTimeLimit = duration;
        // The method is invoked by its string name, so renaming it silently stops the countdown.
        InvokeRepeating("setCancelButtonActiveLogic", 0, 1);
    }

    public void setCancelButtonActiveLogic()
    {
        setCancelButtonActiveTimer += 1;
        var t = Mathf.Clamp(cancelButtonTimeLimit - setCancelButtonActiveTimer, 0, cancelButtonTimeLimit);
        CancelAdButtonTimer.text = t.ToString();

        if (t <= 0)
        {
            CancelInvoke("setCancelButtonActiveLogic");
            CancelAdButton.interactable = true;
            CancelAdButtonTimer.text = string.Empty;
        }

    }

    public void SetCancelAdButtonActive(bool val)
    {
        CancelAdButton.interactable = val;
        CancelInvoke("setCancelButtonActiveLogic");
    }
}
