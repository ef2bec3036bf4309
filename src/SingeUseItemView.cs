/*
 * Shop entry for one single-use upgrade. Setters fill its labels, and UpdateUI shows the owned
 * count and hides both buy buttons once the maximum is reached. The buy handlers pass the upgrade
 * and this view to the parent SingleUseUpgradeShopController. That controller assigns UpgradeRef
 * and ParentController, and both handlers depend on them being set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingeUseItemView : ShellGameObject
{
    public PlayerUpgrade UpgradeRef;
    public Text UpgradeTitleText;
    public Text UpgradeDescriptionText;
    public Text GemCostText;
    public Text QuantityText;
    public Button BuyViaAdsButton;
    public Button BuyViaGemButton;

    public int QuantityBuyCount = 1;
    // Start is called before the first frame update
    void Start()
    {
        RegisterAsChildOfParent(this);
    }

    public void SetUpgradeTitleText(string text)
    {
        UpgradeTitleText.text = text;
    }

    public void SetUpgradeDescriptionText(string text)
    {
        UpgradeDescriptionText.text = text;
    }

    public void SetGemCostText(int val)
    {
        // For example, 5 shows as "5 gem".
        GemCostText.text = val + " gem";
    }

    public void SetQuantityText(int val)
    {
        QuantityText.text = "x" + val;
    }


    public void UpdateUI()
    {
        SingleUseUpgrade sui = UpgradeRef as SingleUseUpgrade;
        SetQuantityText(sui.GetQuantity());

        // For example, with MaxQuantity 3, a quantity of 3 hides both buttons and a quantity of 2
        // shows them.
        if(sui.GetQuantity() >= sui.MaxQuantity)
        {
            BuyViaAdsButton.gameObject.SetActive(false);
            BuyViaGemButton.gameObject.SetActive(false);
        }
        else
        {
            BuyViaAdsButton.gameObject.SetActive(true);
            BuyViaGemButton.gameObject.SetActive(true);
        }
    }


    public void OnBuyViaAd()
    {
        (ParentController as SingleUseUpgradeShopController).OnAdsBuyEvent(UpgradeRef as SingleUseUpgrade, this);
    }

    public void OnBuyViaGem()
    {
        (ParentController as SingleUseUpgradeShopController).OnGemBuyEvent(UpgradeRef as SingleUseUpgrade, this);

    }
}
