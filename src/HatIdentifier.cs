/*
 * Serializable hat ids, with None as the first and default value.
 */
using UnityEngine;

[System.Serializable]
public enum HatIdentifier
{
    None, Cup, SoftDrinks,
    BreadLoaf, Siopao, Hamburger, Ramen
}
