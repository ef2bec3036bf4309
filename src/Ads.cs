/*
 * Shows a Unity Ads video or rewarded video behind an AdLoadingBlocker overlay. Start, or
 * ManualStart when IsSlave is set, reads the game id, registers with the parent, initializes the
 * SDK and can trigger an ad at once. TriggerAd runs the ShowAd coroutine, which waits until the
 * placement is ready and then shows it. Rewarded results come back through AdCallbackHandler,
 * which clears the busy state and sends a finished, skipped or failed event to the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : ShellGameObject
{

    public AdType _AdType;

    public bool showAdAtStart = true;

    [Tooltip("It is required IsInternetConnectionRequired to be true. If this is set to true, the play has to option to skip ads else would be vice versa.")]
    public bool OptOutAd = false;

    [Tooltip("Set to true if this component start() should be triggered manually by a controller. If set to true, a controller must initialize this!")]
    public bool IsSlave;

    public bool IsInternetConnectionRequired = true;
    public float OptOutTimePenalize = 60;

    public AdLoadingBlocker AdLoadingBlocker;

    public string adId = string.Empty;

    /// <summary>
    /// True from the start of ShowAd until resolveAdFlags or OnAdCancel clears it; while it is set,
    /// TriggerAd only logs an error.
    /// </summary>
    private bool isAdRunning;
    private Coroutine showAdRoutine;

    void Start()
    {
        if (!IsSlave)
            internalStart();
    }

    public override void ManualStart()
    {
        internalStart();
    }

    void internalStart()
    {
        adId = Advertisement.gameId;
        RegisterAsChildOfParent(this);

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(adId);

            if (showAdAtStart)
            {
                TriggerAd();
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Stopping the coroutine while it waits for readiness means Show is never called; only a
    /// rewarded ad reports the cancellation, as a failed event.
    /// </summary>
    public void OnAdCancel()
    {
        if (showAdRoutine != null)
            StopCoroutine(showAdRoutine);
        showAdRoutine = null;
        isAdRunning = false;
        AdLoadingBlocker.SetActiveBlocker(false);
        AdLoadingBlocker.SetCancelAdButtonActive(false);

        // notify the cancellation event
        if (_AdType == AdType.RewardVideo)
            this.sendMessageToParent<OnRewardVideoFailedEvent<Ads>, EventFilter>(new OnRewardVideoFailedEvent<Ads>(this));


    }

    /// <summary>
    /// Any type other than RewardVideo maps to the video placement.
    /// </summary>
    protected string getPlacementID()
    {
        switch (_AdType)
        {
            case AdType.Video:
                return "video";
            case AdType.RewardVideo:
                return "rewardedVideo";
            default:
                return "video";
        }
    }

    public void TriggerAd()
    {
        if (!isAdRunning)
        {
            showAdRoutine = StartCoroutine(ShowAd());
        }
        else
        {
            Debug.LogError("Could not show ads for it is already running!");
        }
    }

    protected IEnumerator ShowAd()
    {
        isAdRunning = true;
        AdLoadingBlocker.SetActiveBlocker(true);
        AdLoadingBlocker.SetDescriptionText(AdLoadingBlocker.DescriptionText, Application.internetReachability == NetworkReachability.NotReachable);

        // If the internet is required and OptOutAd is set, cancel unlocks after a countdown of
        // OptOutTimePenalize seconds. If it is required without opt-out, cancel stays disabled. If
        // it is not required, cancel is enabled at once.
        if (IsInternetConnectionRequired)
        {
            if (OptOutAd)
            {
                AdLoadingBlocker.SetCancelAdButtonActive(OptOutTimePenalize);
            }
            else
            {
                AdLoadingBlocker.SetCancelAdButtonActive(false);
            }
        }
        else
        {
            AdLoadingBlocker.SetCancelAdButtonActive(true);
        }

        // Polls each frame with no timeout; only OnAdCancel ends a wait for a placement that never
        // becomes ready.
        yield return new WaitUntil(() => Advertisement.IsReady(getPlacementID()));

        if (_AdType == AdType.RewardVideo)
        {
            var opt = new ShowOptions();
            opt.resultCallback = AdCallbackHandler;
            Advertisement.Show(getPlacementID(), opt);
        }
        else
        {
            // No result callback is registered on this path, so the overlay and busy flag are
            // cleared before showing.
            resolveAdFlags();
            Advertisement.Show(getPlacementID());
        }

        yield return null;
    }

    private void resolveAdFlags()
    {
        AdLoadingBlocker.SetActiveBlocker(false);
        AdLoadingBlocker.SetCancelAdButtonActive(false);
        AdLoadingBlocker.SetCancelAdButtonActive(false);
        isAdRunning = false;
    }

    /// <summary>
    /// Each handled result clears the overlay and busy flag before notifying the parent; any other
    /// ShowResult value leaves them set.
    /// </summary>
    protected void AdCallbackHandler(ShowResult res)
    {

        if (res == ShowResult.Finished)
        {
            resolveAdFlags();
            this.sendMessageToParent<OnRewardVideoFinishedEvent<Ads>, EventFilter>(new OnRewardVideoFinishedEvent<Ads>(this));
        }
        else if (res == ShowResult.Skipped)
        {
            resolveAdFlags();
            this.sendMessageToParent<OnRewardVideoSkippedEvent<Ads>, EventFilter>(new OnRewardVideoSkippedEvent<Ads>(this));
        }
        else if (res == ShowResult.Failed)
        {
            resolveAdFlags();
            this.sendMessageToParent<OnRewardVideoFailedEvent<Ads>, EventFilter>(new OnRewardVideoFailedEvent<Ads>(this));
        }

    }
}
