/*
 * Reads the result of the finished run from a GameoverBridge object found by tag and shows it. The
 * Retry and Main Menu clicks then become scene change requests broadcast to the SceneController
 * channel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the result the GameoverBridge carried over, then offers the same level again or the main
/// menu.
/// </summary>
public class GameoverController : ShellController
{
    public Text GameOverReasonText;
    public Text FoodCollectedText;
    public Text NewHighScoreText;

    private GameoverBridge bridge;

    void Start()
    {
        // The bridge is looked up in Start, so it is null before then; GetFoodCollectedCount or
        // the click handlers would throw if called earlier.
        bridge = findSingletonComponentByTag<GameoverBridge>("GameoverBridge");
        GameOverReasonText.text = getReasonText(bridge._GameOverReason);
        FoodCollectedText.text = bridge.FoodCollected.ToString();
        // The high score label is shown only when the bridge flags a new high score.
        NewHighScoreText.gameObject.SetActive(bridge.NewHighScore);
        // Raised after the texts are filled, so listeners see the final values.
        ControllerChildDependenciesOnReady.Invoke();
    }

    private string getReasonText(GameOverReason reason)
    {
        switch (reason)
        {
            case GameOverReason.FallDamage: return "You fell off the tower.";
            case GameOverReason.Projectile: return "A rocket hit you.";
            case GameOverReason.BugDamage: return "A bug got you.";
            case GameOverReason.SteppedOnPoop: return "You stepped on poop.";
            case GameOverReason.PoopFellIntoFood: return "Poop fell into your food.";
            case GameOverReason.Anvil: return "Something fell on you.";
            case GameOverReason.Hungry: return "You went hungry.";
            // Any reason without its own case shows this text.
            default: return "The food fell.";
        }
    }

    public int GetFoodCollectedCount()
    {
        return bridge.FoodCollected;
    }

    public void OnRetryClick()
    {
        // LevelId 1 maps to "Gameplay 2" and -1 to "Gameplay Cat Pong"; every other value, 0
        // included, maps to "Gameplay".
        string sceneName = bridge.LevelId == 1 ? "Gameplay 2" : bridge.LevelId == -1 ? "Gameplay Cat Pong" : "Gameplay";
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, sceneName));
    }

    public void OnMainMenuClick()
    {
        this.broadcastEventToChannel<OnChangeSceneRequest<ShellGameObject>, SceneController>(new OnChangeSceneRequest<ShellGameObject>(this, "Main Menu"));
    }
}
