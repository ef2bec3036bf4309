/*
 * Shows one level's button in the store. It reads the profile held by StoreController to decide
 * whether the button can be pressed and whether it says Active or Inactive. Clicks are passed on
 * to the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStoreItemView : ShellGameObject
{
    public LevelStoreController StoreController;
    public int LevelId;
    public Text ButtonLabel;
    public Button UnlockButton;

    public override void ManualStart()
    {
        PlayerLevelProfileController plpc = StoreController._PlayerProfile.LevelProfileController;

        PlayerLevelProfile profile = plpc.GetLevelProfile(LevelId);


        // Level 0 is always unlocked; another level's button can be pressed while that level is
        // active or once the rule below unlocks it.
        UnlockButton.interactable = profile.IsActive || LevelId == 0;

        // Level 1 becomes pressable once level 0's high score reaches 100: a score of 100 unlocks
        // it, but 99 does not.
        if(LevelId == 1)
        {
            if(plpc.GetLevelProfile(0).GetHighScore() >= 100)
            {
                UnlockButton.interactable = true;
            }
        }

        SetActiveTextLabel();
    }

    public void SetActiveTextLabel()
    {
        PlayerLevelProfileController lc = StoreController._PlayerProfile.LevelProfileController;
        PlayerLevelProfile profile = lc.GetLevelProfile(LevelId);

        if (profile.IsActive)
        {
            ButtonLabel.text = "Active";
        }
        else
        {
            ButtonLabel.text = "Inactive";
        }
    }

    /// <summary>
    /// Forwards the click so the controller can switch the active level and refresh every view.
    /// </summary>
    public void OnActivateLevelButtonClick()
    {
        StoreController.ActivateLevelButtonClick(LevelId);
    }
}
