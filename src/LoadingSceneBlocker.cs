/*
 * Hides the loading overlay when woken and shows a random tip from TipsList. SceneController later
 * turns the overlay on and off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingSceneBlocker : ShellGameObject
{
    public Text TipTextUI;
    public GameObject Content;
    public List<string> TipsList;

    private void Awake()
    {
        SetActiveBlocker(false);
        // The integer form of Random.Range excludes its upper bound, so any index it returns is
        // valid. TipsList must not be empty.
        SetTipText(TipsList[Random.Range(0, TipsList.Count)]);
    }

    public void SetActiveBlocker(bool val) {
        Content.SetActive(val);
    }

    public void SetTipText(string te) {
        TipTextUI.text = te;
    }
}
