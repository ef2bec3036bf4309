/*
 * Drives the main menu. On start it loads the player profile and shows the first mode panel.
 * Button clicks become scene change requests broadcast to the scene controller. The mode panels
 * and navigation arrows follow the waypoint mover: when it starts travelling, every panel and
 * arrow is hidden; on arrival, the panel for that waypoint is shown and arrows come back only
 * toward neighbors that exist. Play chooses the gameplay scene from whichever level profile is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : ShellGameObject
{
    public SaveController _SaveController;
    PlayerProfile playerProfile;
    public GameObject LetTheCatEatPanel;

    public GameObject CatFruitHeistPanel;

    public WaypointMover _WaypointMover;

    public Button LeftButton;
    public Button RightButton;

    void Start()
    {
        playerProfile = _SaveController.Load<PlayerProfile>(ProfileType.PlayerProfile);
        updateNavButton(_WaypointMover.GetCurrentWaypoint());
        LetTheCatEatPanel.gameObject.SetActive(true);
    }
    
    public void OnPlayClick()
    {
        PlayerLevelProfileController lc = playerProfile.LevelProfileController;

        // Level 0 is checked first, so it wins if both flags are set. If neither level 0 nor level
        // 1 is active, nothing happens.
        if(lc.GetLevelProfile(0).IsActive)
        {
             this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "Gameplay"));
        }
        else if(lc.GetLevelProfile(1).IsActive)
        {
            this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "Gameplay 2"));
        }

    }

    public void OnFruitHeistClick()
    {
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "Gameplay Cat Pong"));
    }
    public void OnHatShopClick()
    {
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "HatShop"));
    }

    public void OnUpgradeShopClick()
    {
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "upgrade_shop"));
    }

    public void OnLevelSelectionClick()
    {
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "LevelShop"));
    }

    private void updateNavButton(Waypoint currentWaypoint)
    {
        // Each arrow is shown only when the waypoint has a neighbor on that side, so a waypoint
        // with no Right neighbor hides the right arrow.
        RightButton.gameObject.SetActive(currentWaypoint.Right == null ? false : true);

        LeftButton.gameObject.SetActive(currentWaypoint.Left == null ? false : true);
    }

    public void OnWaypointArriveEvent(WaypointEventData evt)
    {
        // Waypoint ids other than these two show no panel, but the arrows are still updated.
        switch(evt.WaypointData.WaypointID)
        {
            case "let_the_cat_eat":
                {
                    LetTheCatEatPanel.gameObject.SetActive(true);
                }
                break;
            case "fruit_heist":
                {
                    CatFruitHeistPanel.gameObject.SetActive(true);
                }
                break;
        }

        updateNavButton(evt.WaypointData);
    }
    public void OnWaypointStartMoveEvent(WaypointEventData evt)
    {
        LetTheCatEatPanel.gameObject.SetActive(false);
        CatFruitHeistPanel.gameObject.SetActive(false);
        LeftButton.gameObject.SetActive(false);
        RightButton.gameObject.SetActive(false);
    }

    public void OnLeftButtonClick()
    {
        _WaypointMover.NavigateFromCurrentWaypoint(NavigateTo.Left);
    }

    public void OnRightButtonClick()
    {
        _WaypointMover.NavigateFromCurrentWaypoint(NavigateTo.Right);

    }
}
