/*
 * Counts game overs in the "lcia" preference and shows the ad blocker on every fifth one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverAdLoadingBlocker : AdLoadingBlocker {

    public GameoverController gameoverController;

    /// <summary>
    /// Left empty, so nothing runs here until ManualStart is called.
    /// </summary>
    public override void Start() {
        
    }

    public override void ManualStart() {

        int foodCollected = gameoverController.GetFoodCollectedCount();
        int dieAdShowCount = PlayerPrefs.GetInt("lcia", 0);

        // Trace from 0: the first four calls store 1, 2, 3 and 4. The fifth call reads 4, shows
        // ads and resets the count to 0.
        if (dieAdShowCount % 4 == 0 && dieAdShowCount != 0) {
            showAds();
            PlayerPrefs.SetInt("lcia", 0);
        } else {
            PlayerPrefs.SetInt("lcia", dieAdShowCount + 1);
        }

        SetDescriptionText(DescriptionText, false);
    }

    void showAds() {
        
        SetCancelAdButtonActive(false);
        ControllerChildDependenciesOnReady.Invoke();
    }
}
