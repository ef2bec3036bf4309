/*
 * Tags a hat object with its identifier and its gem price, which defaults to 10.
 */
using UnityEngine;

public class Hat : ShellGameObject
{
    public HatIdentifier HatId;
    public int GemCost = 10;
}
