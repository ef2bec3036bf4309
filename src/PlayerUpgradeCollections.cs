using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// A collection of upgrades that a player can BUY! 
/// </summary>
[Serializable]
public class PlayerUpgradeController
{
    /// <summary>
    /// Add this to the list to ensure everything is serializable, and therefore savable for the future!
    /// </summary>
    public List<PlayerUpgrade> SingleUseUpgradeList;

    /// <summary>
    /// Defaults to 1, not 0.
    /// </summary>
    public int ActiveCatId = 1;

    public PlayerUpgradeController()
    {
        initSingleUse();
    }

    /// <summary>
    /// Return the single use upgrade here from the given generic type! The returned instance is the one held
    /// in the list, so changes to it apply to this controller as well.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetSingleUseUpgrade<T>() where T : PlayerUpgrade
    {
        for(int index = 0; index < SingleUseUpgradeList.Count; index++)
        {
            if (SingleUseUpgradeList[index] is T)
            {
                // Returns the first entry assignable to T, so a base type would match whichever
                // upgrade comes first.
                return SingleUseUpgradeList[index] as T;
            }
        }

        return null;
    }

    /// <summary>
    /// Define all your types of generic single user upgrade here!
    /// </summary>
    void initSingleUse()
    {
        SingleUseUpgradeList = new List<PlayerUpgrade>();

        SingleUseUpgradeList.Add(new PoopResistance());
        SingleUseUpgradeList.Add(new NotGettingFat());
        SingleUseUpgradeList.Add(new ExtraLife());
    }
}

/// <summary>
/// The abstract class of most upgrades here. It's good to have this in case we want to add more
/// behaviours to this class!
/// </summary>
[Serializable]
public abstract class PlayerUpgrade
{
    public string GemCost;
    public string AdCost;
    public string HighScoreCost;
    public string Id;
    public string Description = string.Empty;

    public UnlockUpgradeFlag UpgradeFlag;
    public bool AlreadyUnlocked = false;


    /// <summary>
    /// Init is virtual, so it runs subclass code before the subclass constructor body. Subclasses
    /// then call Init again.
    /// </summary>
    public PlayerUpgrade()
    {
        Init();
    }

    public void SetGemCost(int cost)
    {
        GemCost = SaveSalt.Salt + cost;
    }
    public void SetAdCost(int cost)
    {
        AdCost = SaveSalt.Salt + cost;
    }
    public void SetHighScoreCost(int cost)
    {
        HighScoreCost = SaveSalt.Salt + cost;
    }

    public int GetGemCost()
    {
        return Convert.ToInt32(GemCost.Substring(SaveSalt.Salt.Length));
    }
    public int GetAdCost()
    {
        return Convert.ToInt32(AdCost.Substring(SaveSalt.Salt.Length));
    }

    public int GetHighScoreCost()
    {
        return Convert.ToInt32(HighScoreCost.Substring(SaveSalt.Salt.Length));
    }

    public bool HasFlag(UnlockUpgradeFlag flag)
    {
        // True if the two flags share any bit, not only when they are equal.
        return (flag & UpgradeFlag) != 0;
    }

    public virtual void Reset()
    {
        Init();
    }

    /// <summary>
    /// QuantityBuyCount is only used for gem purchases in SingleUseUpgrade.
    /// </summary>
    public abstract bool Buy(UnlockUpgradeFlag flag, PlayerProfile pf, int QuantityBuyCount = 1);

    public abstract bool IsBuyable(UnlockUpgradeFlag flag);

    public abstract void Init();
}



[Serializable]
public class ExtraLife : SingleUseUpgrade
{
    public ExtraLife() : base()
    {
        Init();
    }

    public override void Init()
    {
        Id = "Extra Life";
        Description = "Cat is given an extra life and can be only used once.";
        SetGemCost(15);
        // Only the HighScore flag is set, so IsBuyable returns false for the Ads and Gem flags.
        UpgradeFlag = UnlockUpgradeFlag.HighScore;
    }
}


[Serializable]
public class NotGettingFat : SingleUseUpgrade
{
    public NotGettingFat() : base()
    {
        Init();
    }

    public override void Init()
    {
        Id = "Not Getting Fat";
        Description = "Negate the effect of the cat being fat and slow when eating.";
        SetGemCost(5);
        UpgradeFlag = UnlockUpgradeFlag.HighScore;
    }
}


[Serializable]
public class PoopResistance : SingleUseUpgrade
{
    public PoopResistance() : base()
    {
        Init();
    }

    public override void Init()
    {
        Id = "Poop Recoup";
        Description = "Cat will be able to widthstand poop and regain his appetite to eat again.";
        SetGemCost(10);
        UpgradeFlag = UnlockUpgradeFlag.HighScore;
    }
}

/// <summary>
/// Every count is stored salted and limited to 0..MaxQuantity.
/// </summary>
[Serializable]
public abstract class SingleUseUpgrade : PlayerUpgrade
{
    public string Quantity;
    //A limit for whether you can buy.
    public int MaxQuantity = 10;

    public SingleUseUpgrade() : base()
    {
        Init();
        // Starts at quantity 0 and an ad cost of 1, after the subclass's Init has set the gem
        // cost.
        SetQuantity(0);
        SetAdCost(1);
    }

    public void SetQuantity(int v)
    {
        // Clamping means extra purchases are lost. For example, 9 plus 5 is stored as 10, while
        // the full gem cost is still charged.
        v = Mathf.Clamp(v, 0, MaxQuantity);
        Quantity = SaveSalt.Salt + v;
    }

    public int GetQuantity()
    {
        return Convert.ToInt32(Quantity.Substring(SaveSalt.Salt.Length));
    }

    public override bool IsBuyable(UnlockUpgradeFlag flag)
    {
        // Requires the flag to match and the stock to be below the max.
        if (HasFlag(flag) && GetQuantity() < MaxQuantity)
        {
            return true;
        }

        return false;
    }

    public override bool Buy(UnlockUpgradeFlag flag, PlayerProfile pf, int QuantityBuyCount = 1)
    {
        if (IsBuyable(flag))
        {
            // Buying with an ad always adds exactly 1 and charges nothing.
            if (flag == UnlockUpgradeFlag.Ads)
            {
                SetQuantity(GetQuantity() + 1);
                return true;
            }
            else if (flag == UnlockUpgradeFlag.Gem)
            {
                // The gem cost is charged once, whatever QuantityBuyCount is.
                if (pf.GetGemCount() >= GetGemCost())
                {
                    pf.SetGemCount(pf.GetGemCount() - GetGemCost());
                    SetQuantity(GetQuantity() + QuantityBuyCount);
                    return true;
                }
            }
        }

        return false;
    }
}
