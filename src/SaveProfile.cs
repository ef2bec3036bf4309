/*
 * Serializable save data: the player profile with gem count, active cat and nested upgrade, hat
 * and level data, plus settings with volume defaults.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProfile
{
    public string Version;
    public int ActiveCatId;

    public string GemCount;
    private string salt;

    public PlayerUpgradeController UpgradeController;
    public PlayerHatsProfile HatsProfile;
    public PlayerLevelProfileController LevelProfileController;

    public PlayerProfile()
    {
        salt = SaveSalt.Salt;
        Version = "1.0";

        // Gems are stored as the salt followed by the decimal count; the next call replaces this,
        // so new profiles start with 8.
        GemCount = salt + "0";
        ActiveCatId = 0;

        SetGemCount(8);

        UpgradeController = new PlayerUpgradeController();
        HatsProfile = new PlayerHatsProfile();
        LevelProfileController = new PlayerLevelProfileController();
    }

    public void UpdateToVersion2()
    {
        if (Version == "2.0")
            return;

        // Only a 1.0 profile is upgraded; once Version is 2.0 a rerun returns early, so the extra
        // level is added only once.
        if (Version == "1.0")
        {
            Version = "2.0";
            LevelProfileController.LevelList.Add(new PlayerLevelProfile(-1)); // Special levels will have id less than zero
        }
    }

    public void SetGemCount(int gemCount)
    {
        GemCount = salt + gemCount.ToString();
    }

    public int GetGemCount()
    {
        // Skips salt.Length characters and parses the rest, so salt plus 8 reads back as 8;
        // ToInt32 throws FormatException if the remainder is not a number.
        return System.Convert.ToInt32(GemCount.Substring(salt.Length));
    }

    public void SaveProfile(SaveController ctrl)
    {
        ctrl.Save<PlayerProfile>(this, ProfileType.PlayerProfile);
    }
}

[System.Serializable]
public class SettingsProfile
{
    public SettingsVolumeProfile Volume;

    public SettingsProfile()
    {
         Volume = new SettingsVolumeProfile();
    }

}

[System.Serializable]
public class SettingsVolumeProfile
{
    public float SFX;
    public float BGM;

    public SettingsVolumeProfile()
    {
        SFX = 1;
        BGM = 0.27f;
    }
}
