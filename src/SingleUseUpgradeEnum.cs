/*
 * Single-use upgrade kinds, numbered 1 to 3, so that 0 matches no member.
 */
using UnityEngine;

public enum SingleUseUpgradeEnum
{
    DontGetFat = 1,
    PoopResistance,
    ExtraLife
}
