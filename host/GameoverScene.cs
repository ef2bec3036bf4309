using UnityEngine;

/// <summary>
/// Builder for "Gameover": texts "Game Over Reason", "Food Collected" and "New High Score", buttons "Retry"
/// and "Main Menu", and the video ad that GameOverAdLoadingBlocker shows on every fifth game over.
/// </summary>
public static class GameoverScene
{
    public static void Gameover()
    {
        var b = Kit.Basics();
        var controller = Kit.Obj("Gameover Controller").AddComponent<GameoverController>();
        controller.GameOverReasonText = Kit.Label("Game Over Reason", b.UI);
        controller.FoodCollectedText = Kit.Label("Food Collected", b.UI);
        controller.NewHighScoreText = Kit.Label("New High Score", b.UI, "New high score!");
        Kit.Button("Retry", b.UI, controller.OnRetryClick, "Retry");
        Kit.Button("Main Menu", b.UI, controller.OnMainMenuClick, "Main Menu");

        var ads = Kit.Ads(controller.gameObject, b, controller, AdType.Video, true, true, typeof(GameOverAdLoadingBlocker));
        var blocker = (GameOverAdLoadingBlocker)ads.AdLoadingBlocker;
        blocker.gameoverController = controller;
        controller.ControllerChildDependenciesOnReady.AddListener(blocker.ManualStart);
    }
}
