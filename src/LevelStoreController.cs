/*
 * Runs the level selection screen. On start it loads the player profile and then tells child views
 * their dependencies are ready. It lets only one level be active at a time and saves each change.
 * It also requests the switch back to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelStoreController : ShellController
{
    public SaveController _SaveController;

    public PlayerProfile _PlayerProfile;

    public List<LevelStoreItemView> ItemViewList;
    // Use this for initialization
    void Start ()
    {
        // The profile must be loaded before child views start, because each item view reads
        // _PlayerProfile in ManualStart.
        _PlayerProfile = _SaveController.Load<PlayerProfile>(ProfileType.PlayerProfile);
        ControllerChildDependenciesOnReady.Invoke();
    }
    public void ActivateLevelButtonClick(int levelId)
    {
        PlayerLevelProfileController lc = _PlayerProfile.LevelProfileController;
        PlayerLevelProfile profile = lc.GetLevelProfile(levelId);

        // Choosing the level that is already active does nothing and skips the save.
        if (profile.IsActive)
        {
            return;
        }

        for (int index = 0; index < lc.LevelList.Count; index++)
        {
            lc.LevelList[index].IsActive = false;
        }

        profile.IsActive = true;

        // Labels are refreshed only after the flags change, because each view reads its level's
        // IsActive.
        for(int index = 0; index < ItemViewList.Count; index++)
        {
            ItemViewList[index].SetActiveTextLabel();
        }

        profile.IsActive = true;
        _PlayerProfile.SaveProfile(_SaveController);
    }

    public void OnExitStore()
    {
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "Main Menu"));
    }
}
