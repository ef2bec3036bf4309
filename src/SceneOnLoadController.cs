using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneOnLoadController : ShellGameObject 
{

    protected void Awake()
    {

        Scene g = SceneManager.GetActiveScene();
        broadcastEventToChannel<OnSceneLoadedEvent<SceneOnLoadController>, ShellGameObject>(new OnSceneLoadedEvent<SceneOnLoadController>(this, g));

    }
}
