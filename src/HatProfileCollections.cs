using System.Collections.Generic;
using System;
using UnityEngine;


/// <summary>
/// Quantity is stored as salt plus the number. For example, a salt "ab" and a quantity 3 give
/// "ab3".
/// </summary>
[Serializable]
public class HatItemProfile
{
    /// <summary>
    /// An enum id index that identify the hat.
    /// </summary>
    public HatIdentifier HatId;

    /// <summary>
    /// Is this item equip? Only one can be equip though!
    /// </summary>
    public bool IsEquipped;

    /// <summary>
    /// How many hats in this item?
    /// </summary>
    public string Quantity = SaveSalt.Salt + "0";

    public HatItemProfile(HatIdentifier hatID)
    {
        HatId = hatID;
    }

    public int GetQuantity()
    {
        // Strips the salt prefix before parsing. If the value does not start with the salt, the
        // parse gives a wrong number or throws.
        return Convert.ToInt32(Quantity.Substring(SaveSalt.Salt.Length));
    }

    public void SetQuantity(int v)
    {
        Quantity = SaveSalt.Salt + v;
    }
}

[Serializable]
public class PlayerHatsProfile
{
    /// <summary>
    /// A list of all available hat items.
    /// </summary>
    public List<HatItemProfile> HatList;

    /// <summary>
    /// New profiles start with all six hats, each at quantity 0 and unequipped.
    /// </summary>
    public PlayerHatsProfile()
    {
        HatList = new List<HatItemProfile>();

        HatList.Add(new HatItemProfile(HatIdentifier.Cup));
        HatList.Add(new HatItemProfile(HatIdentifier.SoftDrinks));
        HatList.Add(new HatItemProfile(HatIdentifier.BreadLoaf));
        HatList.Add(new HatItemProfile(HatIdentifier.Siopao));
        HatList.Add(new HatItemProfile(HatIdentifier.Hamburger));
        HatList.Add(new HatItemProfile(HatIdentifier.Ramen));
    }

    /// <summary>
    /// Returns null when the id is missing, so callers must check for it.
    /// </summary>
    public HatItemProfile GetHat(HatIdentifier id)
    {
        for (int index = 0; index < HatList.Count; index++)
        {
            if(HatList[index].HatId == id)
            {
                return HatList[index];
            }
        }

        Debug.LogError("Hat doesn't exist!");
        return null;
    }

    /// <summary>
    /// Returns the first equipped hat, or null if no hat is equipped. Nothing here enforces a
    /// single equipped hat.
    /// </summary>
    public HatItemProfile GetEquippedHat()
    {
        for (int index = 0; index < HatList.Count; index++)
        {
            if (HatList[index].IsEquipped)
            {
                return HatList[index];
            }
        }

        return null;
    }
}
