/*
 * Lets the player watch an ad to get play or research points. A buy call records the purchase in
 * TargetBuyStatus and triggers an ad. The next child event clears that status, and a finished
 * reward video during a play-point purchase leads to addPlayPoints.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopModal : Modal {

    public SaveController _SaveController;
    public Ads AdsController;

    public OnGoingBuyStatus TargetBuyStatus;

    public Text ResearchPointsText;
    public Text PlayPointsText;

    protected override void Start() {
        RegisterAsChildOfParent(this);
        if (VisiblityMode == ModalVisibilityAtStart.Visible) {
            OnModalActivate();
        } else if (VisiblityMode == ModalVisibilityAtStart.Hidden) {
            isModalActive = false;
            setModalVisiblitiy(false);
        }
    }

    PlayerProfile getUserProfile() {
        return _SaveController.Load<PlayerProfile>(ProfileType.PlayerProfile);
    }

    public void OnBuyPlayPoints() {
        // Only one purchase can be pending. Further buy calls are ignored until a child event
        // resets the status.
        if (TargetBuyStatus != OnGoingBuyStatus.None) {
            return;
        }
        TargetBuyStatus = OnGoingBuyStatus.BuyPlayPoints;
        AdsController.TriggerAd();
    }

    public void OnBuyResearchPoints() {
        if (TargetBuyStatus != OnGoingBuyStatus.None) {
            return;
        }
        TargetBuyStatus = OnGoingBuyStatus.OnBuyResearchPoints;
        AdsController.TriggerAd();   
    }

    void addPlayPoints() {
        PlayerProfile profile = _SaveController.Load<PlayerProfile>(ProfileType.PlayerProfile);
        // With no saved profile, the method logs an error and stops.
        if (profile == null) {
            Debug.LogError("Player profile not found!");
            return;
        }
    }

    protected override void listenToChildEvent<T>(T evt) {
        if (evt is OnRewardVideoFinishedEvent<Ads> && TargetBuyStatus == OnGoingBuyStatus.BuyPlayPoints) {
            addPlayPoints();
        }
        // Reset on every child event, whatever its type.
        TargetBuyStatus = OnGoingBuyStatus.None;
    }
}
