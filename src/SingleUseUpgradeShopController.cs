/*
 * Runs the single-use upgrade shop. It loads the player profile and fills each view from the
 * upgrade at the same index. Gem purchases complete at once; ad purchases complete when the video
 * result comes back as a child event. The upgrade and view being bought are held in two fields
 * between the request and the outcome and cleared afterwards. A successful purchase redraws the
 * view and saves the profile, and every outcome is shown in the dialogue modal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SingleUseUpgradeShopController : ShellGameObject
{
    public SaveController _SaveController;
    /// <summary>
    /// Overwritten in Start by the loaded profile.
    /// </summary>
    public PlayerProfile playerProfile;
    public Ads AdsController;
    public DialogueModal DialogueModalController;

    public List<SingeUseItemView> SingleUserViewList;
    public Text GemTextUI;

    /// <summary>
    /// The pending purchase, set by OnAdsBuyEvent and read when the ad result arrives. A second ad
    /// request before the first result replaces it.
    /// </summary>
    private SingleUseUpgrade currentSingleUseUpgradeProcessed;
    SingeUseItemView currentSingeUseItemView;
    // Start is called before the first frame update
    void Start()
    {
        playerProfile = _SaveController.Load<PlayerProfile>(ProfileType.PlayerProfile);
        initShop();
    }

    private void initShop()
    {
        PlayerUpgradeController upgradeController = playerProfile.UpgradeController;


        if(upgradeController.SingleUseUpgradeList.Count != SingleUserViewList.Count)
        {
            Debug.LogError("Must be equal");
        }

        // Pairing is by index: upgrade i fills view i.
        for (int i = 0; i < upgradeController.SingleUseUpgradeList.Count; i++)
        {
            SingleUseUpgrade upgradeAtIndex = upgradeController.SingleUseUpgradeList[i] as SingleUseUpgrade;
            SingeUseItemView viewAtIndex = SingleUserViewList[i];
            viewAtIndex.SetGemCostText(upgradeAtIndex.GetGemCost());
            viewAtIndex.SetUpgradeDescriptionText(upgradeAtIndex.Description);
            viewAtIndex.SetUpgradeTitleText(upgradeAtIndex.Id);
            viewAtIndex.SetQuantityText(upgradeAtIndex.GetQuantity()); 

            viewAtIndex.UpgradeRef = upgradeAtIndex;

            // The view's buy handlers reach this controller through ParentController.
            viewAtIndex.ParentController = this;
            viewAtIndex.UpdateUI();
        }

        SetGemText(playerProfile.GetGemCount());
    }
    public void OnAdsBuyEvent(SingleUseUpgrade upgrade, SingeUseItemView view)
    {
        AdsController.TriggerAd();
        currentSingleUseUpgradeProcessed = upgrade;
        currentSingeUseItemView = view;
    }

    public void OnGemBuyEvent(SingleUseUpgrade upgrade, SingeUseItemView view)
    {
        currentSingleUseUpgradeProcessed = upgrade;
        currentSingeUseItemView = view;
        // Buy, with the Gem flag and a quantity of 1, decides the outcome. The gem label is
        // refreshed only on success.
        if (currentSingleUseUpgradeProcessed.Buy(UnlockUpgradeFlag.Gem, playerProfile, 1))
        {
            currentSingeUseItemView.UpdateUI();
            playerProfile.SaveProfile(_SaveController);
            ShowSuccessDialogueModal();

            SetGemText(playerProfile.GetGemCount());
        }
        else
        {
            ShowUnsufficientDialogueModal();
        }

        // The pending fields are cleared after either outcome.
        currentSingleUseUpgradeProcessed = null;
        currentSingeUseItemView = null;
    }


    protected override void listenToChildEvent<T>(T evt)
    {
        if (evt is OnRewardVideoFinishedEvent<Ads>)
        {
            // As with gems, only a purchase that Buy accepts is saved and shown as a success.
            if (currentSingleUseUpgradeProcessed.Buy(UnlockUpgradeFlag.Ads, playerProfile, 1))
            {
                // The gem label is not refreshed on this path.
                currentSingeUseItemView.UpdateUI();
                playerProfile.SaveProfile(_SaveController);
                ShowSuccessDialogueModal();
            }
            else
            {
                ShowFailDialogueModal();
            }
            currentSingleUseUpgradeProcessed = null;
            currentSingeUseItemView = null;
        }
        else if (evt is OnRewardVideoSkippedEvent<Ads>)
        {

            // A skipped ad and a failed ad both clear the pending purchase and show the failure
            // dialogue.
            currentSingleUseUpgradeProcessed = null;
            currentSingeUseItemView = null;
            ShowFailDialogueModal();
        }
        else if (evt is OnRewardVideoFailedEvent<Ads>)
        {
            currentSingleUseUpgradeProcessed = null;
            currentSingeUseItemView = null;
            ShowFailDialogueModal();
        }
    }

    private void ShowSuccessDialogueModal()
    {
        DialogueModalController.OnModalActivate();
        DialogueModalController.SetConfirmText("Meow!");
        DialogueModalController.SetDialogueText("Purchase successful!");
        DialogueModalController.SetTitle("Success!");
    }
    private void ShowFailDialogueModal()
    {
        DialogueModalController.OnModalActivate();
        DialogueModalController.SetConfirmText("Neooww!");
        DialogueModalController.SetDialogueText("Purchase failed! Please try again.");
        DialogueModalController.SetTitle("Error!");
    }
    private void ShowUnsufficientDialogueModal()
    {
        DialogueModalController.OnModalActivate();
        DialogueModalController.SetConfirmText("Yawn!");
        DialogueModalController.SetDialogueText("Purchase failed. Insufficient funds!");
        DialogueModalController.SetTitle("Warning!");
    }

    public void SetGemText(int text)
    {
        // For example, 12 shows as "12 Gems".
        GemTextUI.text = text.ToString() + " Gems";
    }
    public void OnExitClick()
    {
        // Sends a scene change request for "Main Menu" to the SceneController channel.
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "Main Menu"));
    }
}
