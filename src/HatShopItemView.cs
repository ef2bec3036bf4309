/*
 * Shows one hat in the shop and forwards its button clicks to the HatShopController. ManualStart
 * registers the view with its parent, takes the shared hats profile from the controller and draws
 * the view. UpdateUI reads the hat's quantity and equipped state from that profile on every call.
 * The three snap locations tie the item to its camera position and to its neighbours for
 * navigation.
 */
using UnityEngine;
using UnityEngine.UI;

public class HatShopItemView : ShellGameObject
{
    public Hat HatItem;

    public Text ItemsRemainingUI;
    public Text GemPriceUI;
    public Text EquipTextUI;
    public HatShopController _HatShopController;

    public Button WatchAdsButton;
    public Button EquipButton;
    public Button BuyGemButton;


    public CameraSnapLocation CameraSnapLocation;
    public CameraSnapLocation CameraPrevSnapLocation;
    public CameraSnapLocation CameraNextSnapLocation;

    private PlayerHatsProfile hatsProfile;

    public override void ManualStart()
    {
        RegisterAsChildOfParent(this);

        // The profile is shared with the controller, so changes the controller makes show up on
        // the next UpdateUI.
        hatsProfile = _HatShopController.GetHatsProfile();

        UpdateUI();
    }

    public void UpdateUI()
    {
        HatItemProfile hatProfile = hatsProfile.GetHat(HatItem.HatId);

        // The equip button is shown only once at least one hat is owned.
        EquipButton.gameObject.SetActive(hatProfile.GetQuantity() > 0);

        if(hatProfile.GetQuantity() > 0)
        {
            ItemsRemainingUI.text = hatProfile.GetQuantity() + " hats remaining";
        }
        else
        {
            ItemsRemainingUI.text = "Watch an ad or use gem to buy this hat!";
        }
        GemPriceUI.text = HatItem.GemCost + " gems";
        EquipTextUI.text = hatProfile.IsEquipped ? "Equipped" : "Equip";

        Image EquipButtonImg = EquipButton.gameObject.GetComponent<Image>();
        EquipButtonImg.color = hatProfile.IsEquipped ? Color.green : Color.red;
    }

    public void OnBuyAds()
    {
        _HatShopController.OnWatchAdClick(this);
    }

    public void OnEquip()
    {
        // Passes the opposite of the current state, so clicking an equipped hat unequips it.
        _HatShopController.OnEquipHat(this, !hatsProfile.GetHat(HatItem.HatId).IsEquipped);
    }

    /// <summary>
    /// Changes interactable, not visibility, so an equip button that UpdateUI hid stays hidden.
    /// </summary>
    public void SetActiveShopButton(bool val)
    {
        WatchAdsButton.interactable = val;
        EquipButton.interactable = val; 
        BuyGemButton.interactable = val;
    }

    public void OnBuyGems()
    {
        _HatShopController.OnBuyGem(this);
    }

}
