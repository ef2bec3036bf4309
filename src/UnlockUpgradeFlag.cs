/// <summary>
/// Ways an upgrade can be unlocked: gems, ads or high score.
/// </summary>
[System.Serializable]
[System.Flags]
public enum UnlockUpgradeFlag
{
    None = 0,
    Gem = 1,
    Ads = 2,
    HighScore = 3
}
