/*
 * Holds per-level save data. The level id and high score are stored as strings prefixed with
 * SaveSalt.Salt and read back by stripping that prefix. The controller starts with levels 0, 1 and
 * -1, with only level 0 active, and finds a level by its parsed id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class PlayerLevelProfileController
{
    public List<PlayerLevelProfile> LevelList;

    public PlayerLevelProfileController()
    {
        LevelList = new List<PlayerLevelProfile>();
        
        PlayerLevelProfile ppl = new PlayerLevelProfile(0);
        ppl.IsActive = true;
        LevelList.Add(ppl);

        LevelList.Add(new PlayerLevelProfile(1));
        LevelList.Add(new PlayerLevelProfile(-1));
    }

    public PlayerLevelProfile GetLevelProfile(int levelId)
    {
        for(int index = 0; index < LevelList.Count; index++)
        {
            if(LevelList[index].GetLevelId() == levelId)
            {
                return LevelList[index];
            }
        }

        // Returns null when no level has that id.
        return null;
    }
}

[Serializable]
public class PlayerLevelProfile
{
    /// <summary>
    /// Skips the salt prefix and parses the rest, so Salt followed by "12" yields 12.
    /// </summary>
    public int GetLevelId()
    {
        return Convert.ToInt32(LevelId.Substring(SaveSalt.Salt.Length));
    }

    public void SetLevelId(int id)
    {
        LevelId = SaveSalt.Salt + id;
    }

    public int GetHighScore()
    {
        return Convert.ToInt32(HighScore.Substring(SaveSalt.Salt.Length));
    }

    public void SetHighScore(int value)
    {
        HighScore = SaveSalt.Salt + value;
    }

    public bool IsActive;
    public string HighScore = SaveSalt.Salt + "0";
    public string LevelId = SaveSalt.Salt + "0";

    public PlayerLevelProfile(int levelId)
    {
        SetLevelId(levelId);
    }
}
