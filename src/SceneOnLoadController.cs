/*
 * In Awake, broadcasts an OnSceneLoadedEvent carrying the active scene on the ShellGameObject
 * channel, with this component as origin.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneOnLoadController : ShellGameObject 
{

    protected void Awake()
    {

        Scene activeScene = SceneManager.GetActiveScene();
        broadcastEventToChannel<OnSceneLoadedEvent<SceneOnLoadController>, ShellGameObject>(new OnSceneLoadedEvent<SceneOnLoadController>(this, activeScene));

    }
}
