/*
 * Runs the hat shop scene. It loads the player profile, puts the camera on the equipped hat or the
 * first item, and handles ad, gem and equip actions from item views, saving the profile after each
 * change. Ad results come in as child events and are applied to the item that was remembered when
 * the ad was requested. Prev and Next move the camera through CameraMovementSnapper. Its start
 * event disables the nav and shop buttons, and its arrival event turns them back on for the item
 * reached and records that item as the active snap location, which the Prev and Next handlers
 * read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HatShopController : ShellController
{
    public Ads AdsController;
    public SaveController _SaveController;
    public CameraMovementSnapper CameraMovement;

    private PlayerProfile playerProfile;
    private PlayerHatsProfile hatProfile;
    public DialogueModal DialogueModalController;
    public List<HatShopItemView> ItemViewList;
    public Button PrevButton, NextButton;
    public Text GemCountText;

    /// <summary>
    /// Changes only at startup and on arrival, not when a move begins.
    /// </summary>
    private CameraSnapLocation activeSnapLocation;

    /// <summary>
    /// The item that OnRewardVideoDone credits. A second ad request made before the first result
    /// arrives replaces it.
    /// </summary>
    private HatShopItemView activeViewOnPurchaseRequest;

    /// <summary>
    /// Hats added per ad or per gem purchase. For example, a quantity of 2 becomes 5 with a reward
    /// of 3.
    /// </summary>
    public int AdQuantityReward = 3;
    public int GemQuantityReward = 3;
    void Start()
    {
        playerProfile = _SaveController.Load<PlayerProfile>(ProfileType.PlayerProfile);
        hatProfile = playerProfile.HatsProfile;

        // The profile is loaded before the children are signalled, so GetHatsProfile returns a
        // loaded profile to anything that runs on that signal.
        ControllerChildDependenciesOnReady.Invoke();
        initHatLocation();


        SetGemCount(playerProfile.GetGemCount());
    }

    private void SetGemCount(int c)
    {
        GemCountText.text = c + " Gems";
    }

    private void initHatLocation()
    {
        // With no equipped hat, the first item becomes active and the camera is not moved. With an
        // equipped hat, the matching item becomes active and the camera jumps to it.
        HatItemProfile equippedHat = hatProfile.GetEquippedHat();

        if(equippedHat == null)
        {
            if(ItemViewList.Count == 0)
            {
                Debug.LogError("ItemViewList must be populated!");
            }

            setActiveSnapLocation(ItemViewList[0].CameraSnapLocation);

            setActiveNavButtons(ItemViewList[0], true);
        }
        else
        {
            for (int i = 0; i < ItemViewList.Count; i++)
            {
                if (ItemViewList[i].HatItem.HatId == equippedHat.HatId)
                {
                    setActiveSnapLocation(ItemViewList[i].CameraSnapLocation);

                    setActiveNavButtons(ItemViewList[i], true);

                    // The camera is set directly rather than through the snapper, so no movement
                    // events fire at startup.
                    Camera.main.transform.position = ItemViewList[i].CameraSnapLocation.transform.position;

                    break;
                }
            }
        }

    }

    private void setActiveSnapLocation(CameraSnapLocation snap)
    {
        activeSnapLocation = snap;
    }

    public PlayerHatsProfile GetHatsProfile()
    {
        return hatProfile;
    }


    public void OnWatchAdClick(HatShopItemView itemView)
    {
        // No reward is given here. The credit happens in OnRewardVideoDone when the finished event
        // arrives.
        AdsController.TriggerAd();

        activeViewOnPurchaseRequest = itemView;
    }

    void OnRewardVideoDone()
    {
        HatItemProfile hip = hatProfile.GetHat(activeViewOnPurchaseRequest.HatItem.HatId);
        hip.SetQuantity(hip.GetQuantity() + AdQuantityReward);
        activeViewOnPurchaseRequest.UpdateUI();

        ShowSuccessPurchaseDialogeModal();

        playerProfile.SaveProfile(_SaveController);

    
    }

    void OnRewardVideoFail()
    {
        ShowFailPurchesDialogueModal();
    }
    public void OnBuyGem(HatShopItemView itemView)
    {
        HatItemProfile hatIp = hatProfile.GetHat(itemView.HatItem.HatId);

        int PlayerGemCount = playerProfile.GetGemCount();
        // Having exactly the cost is enough. For example, 10 gems and a cost of 10 leave 0 gems
        // and add GemQuantityReward hats.
        bool canBuy = PlayerGemCount >= itemView.HatItem.GemCost;

        if (canBuy)
        {
            playerProfile.SetGemCount(playerProfile.GetGemCount() - itemView.HatItem.GemCost);
            hatIp.SetQuantity(hatIp.GetQuantity() + GemQuantityReward);
            ShowSuccessPurchaseDialogeModal();
            itemView.UpdateUI();
            SetGemCount(playerProfile.GetGemCount());
            playerProfile.SaveProfile(_SaveController);
        }
        else
        {
            ShowInsufficientGems();
        }
    }

    public void OnEquipHat(HatShopItemView itemView, bool equipVal)
    {
        // Every hat is unequipped first, so at most one stays equipped. Passing false leaves none
        // equipped.
        for (int i = 0; i < hatProfile.HatList.Count; i++)
        {
            hatProfile.HatList[i].IsEquipped = false;
        }

        HatItemProfile hatItemProfile = hatProfile.GetHat(itemView.HatItem.HatId);

        hatItemProfile.IsEquipped = equipVal;

        // Only the clicked view is redrawn here. Other views show their new state on their next
        // UpdateUI, for example when a camera move begins.
        itemView.UpdateUI();

        playerProfile.SaveProfile(_SaveController);
    }

    public void ShowFailPurchesDialogueModal()
    {
        DialogueModalController.OnModalActivate();
        DialogueModalController.SetTitle("Error");
        DialogueModalController.SetDialogueText("Purchase failed. Try again.");
        DialogueModalController.SetConfirmText("Oh no!");
    }

    public void ShowSuccessPurchaseDialogeModal()
    {
        DialogueModalController.OnModalActivate();
        DialogueModalController.SetTitle("Success");
        DialogueModalController.SetDialogueText("Item successfully purchased! Make sure to equip the hat so that it will be reflected in-game.");
        DialogueModalController.SetConfirmText("Yey!");
    }

    public void ShowInsufficientGems()
    {
        DialogueModalController.OnModalActivate();
        DialogueModalController.SetTitle("Error");
        DialogueModalController.SetDialogueText("Purchase failed; Insufficient funds! Collect more gems!");
        DialogueModalController.SetConfirmText("Got it!");
    }


    protected override void listenToChildEvent<T>(T evt)
    {
        // A skipped ad and a failed ad both show the failure dialogue and leave the profile
        // unchanged.
        if (evt is OnRewardVideoFinishedEvent<Ads>)
        {
            OnRewardVideoDone();
        }
        else if (evt is OnRewardVideoSkippedEvent<Ads>)
        {
            OnRewardVideoFail();
        }
        else if (evt is OnRewardVideoFailedEvent<Ads>)
        {
            OnRewardVideoFail();
        }
    }


    public void MoveTo(HatIdentifier id)
    {
        CameraSnapLocation snap = null;
        // The whole list is scanned, so if two items share an id, the last one wins.
        for(int i = 0; i < ItemViewList.Count; i++)
        {
            if(ItemViewList[i].HatItem.HatId == id)
            {
                snap = ItemViewList[i].CameraSnapLocation;
            }
        }

        if(snap == null)
        {
            Debug.LogError("Snap location not found!");
        }

        CameraMovement.MoveTo(snap);
    }




    public void OnCameraMovementBegin(OnCameraMovementStartEvent<CameraMovementSnapper> evt)
    {
        setActiveNavButtons(evt.SnapLocation.ReferenceObject as HatShopItemView, false);

        // Every item's shop buttons are made non-interactable and every view is redrawn, so no
        // purchase can target an item while the camera moves.
        for(int i = 0; i < ItemViewList.Count; i++)
        {
            ItemViewList[i].SetActiveShopButton(false);
            ItemViewList[i].UpdateUI();
        }
    }

    public void OnCameraMovementDone(OnCameraMovementArriveEvent<CameraMovementSnapper> evt)
    {
        HatShopItemView currentActiveView = evt.SnapLocation.ReferenceObject as HatShopItemView; 
        setActiveNavButtons(currentActiveView, true);
        // The arrived location becomes the active one, and the Prev and Next handlers read their
        // neighbours from it.
        setActiveSnapLocation(evt.SnapLocation); 
        
        currentActiveView.UpdateUI();
        currentActiveView.SetActiveShopButton(true);
    }


    private void setActiveNavButtons(HatShopItemView view, bool val)
    {
        // Both buttons are hidden first. With val true, each button is shown again only if that
        // neighbour snap location is set. With val false, both stay hidden.
        NextButton.gameObject.SetActive(false);
        PrevButton.gameObject.SetActive(false);


        if (val)
        {
            NextButton.gameObject.SetActive(false);
            PrevButton.gameObject.SetActive(false);
            if (view.CameraNextSnapLocation != null)
            {
                NextButton.gameObject.SetActive(true);
            }
            if (view.CameraPrevSnapLocation != null)
            {
                PrevButton.gameObject.SetActive(true);
            }
        }
    }
    public void OnNextButtonClick()
    {
        // The neighbour is read from the active snap location, which is updated only when the
        // camera arrives.
        HatShopItemView currentActiveSnap = activeSnapLocation.ReferenceObject as HatShopItemView;

        HatShopItemView targetSnap = (currentActiveSnap.CameraNextSnapLocation.ReferenceObject as HatShopItemView);
        MoveTo(targetSnap.HatItem.HatId);

        // The buttons stay hidden until the arrival event shows them again for the target.
        setActiveNavButtons(targetSnap, false);

    }
    public void OnPrevButtonClick()
    {
        HatShopItemView currentActiveSnap = activeSnapLocation.ReferenceObject as HatShopItemView;

        HatShopItemView targetSnap = (currentActiveSnap.CameraPrevSnapLocation.ReferenceObject as HatShopItemView);
        MoveTo(targetSnap.HatItem.HatId);

        setActiveNavButtons(targetSnap, false);
    }

    public void OnExitClick()
    {
        // Sends a scene change request for "Main Menu" to the SceneController channel.
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "Main Menu"));
    }
}
