/*
 * Loads scenes asynchronously, either on request from parent or channel events or directly through
 * TriggerChangeScene, and can show a loading overlay meanwhile. IsChangingScene blocks
 * event-driven requests while a load runs. Once loading finishes, a loaded-done event carrying the
 * scene name goes to the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;


//perform scene change, notice parent: present to children
public class SceneController : ShellGameObject {

    [HideInInspector]
    public bool IsChangingScene;

    public LoadingSceneBlocker LoadingSceneBlocker;

    // Use this for initialization
    void Start () {
        RegisterAsChildOfParent(this);
	}

    IEnumerator ChangeScene(string sceneName) {

        IsChangingScene = true;

        //present screen
        var asyncLoad = SceneManager.LoadSceneAsync(sceneName);

        //progress loading scene
        if (LoadingSceneBlocker != null) {
            LoadingSceneBlocker.SetActiveBlocker(true);
            // The overlay stays up for 3 to 5 seconds of scaled time while the load continues in
            // the background.
            yield return new WaitForSeconds(Random.Range(3f, 5f));
        }

        // After that delay, waits out whatever part of the load remains.
        while (!asyncLoad.isDone) {
            yield return null;
        }
        if (LoadingSceneBlocker != null) {
            LoadingSceneBlocker.SetActiveBlocker(false);
        }

        //inform loaded done
        yield return new WaitForEndOfFrame();
        // Sent at the end of the frame in which the overlay was hidden.
        sendMessageToParent<OnSceneChangeLoadedDone<SceneController>, EventFilter>(new OnSceneChangeLoadedDone<SceneController>(this, sceneName));
        IsChangingScene = false;
    }

    /// <summary>
    /// Unlike event requests, this path does not check IsChangingScene.
    /// </summary>
    public void TriggerChangeScene(string sceneNameID) {
        StartCoroutine(ChangeScene(sceneNameID));
    }

    private void receiveSceneChangeRequest(OnChangeSceneRequest<ShellGameObject> req) {
        if (IsChangingScene) {
            return;
        }
        StartCoroutine(ChangeScene(req.SceneName));
    }

    protected override void listenToParentEvent<T>(T evt) {
        if (evt is OnChangeSceneRequest<ShellGameObject>) {
            receiveSceneChangeRequest(evt as OnChangeSceneRequest<ShellGameObject>);
        }
    }
    protected override void listenToChannelEvent<T>(T evt) {
        if (evt is OnChangeSceneRequest<ShellGameObject>) {
            receiveSceneChangeRequest(evt as OnChangeSceneRequest<ShellGameObject>);
        }
    }
}
