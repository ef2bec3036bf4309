/*
 * Causes that can end a run, from falls and projectiles to hunger.
 */
using UnityEngine;

public enum GameOverReason
{
    FallDamage, Projectile, BugDamage,
    SteppedOnPoop, PoopFellIntoFood, Anvil, Hungry, FoodFell

}
