using UnityEngine;

/// <summary>
/// Carries a round's result into the Gameover scene. The newest round's bridge is the one its
/// controller fills, so a bridge kept from an earlier scene gives way to any other.
/// </summary>
public class GameoverBridge : ShellGameObject
{
    public int LevelId;
    public GameOverReason _GameOverReason;
    public int FoodCollected;
    public bool NewHighScore;

    /// <summary>
    /// Re-implements the singleton callback, as the base does not keep the newest instance.
    /// </summary>
    protected override void listenToChannelEvent<T>(T evt)
    {
        if (!(evt is OnSceneLoadedEvent<SceneOnLoadController>))
            return;
        if (IsSingletonAlreadyStarted)
        {
            foreach (GameoverBridge bridge in FindObjectsOfType<GameoverBridge>())
            {
                if (bridge != this && !bridge.IsSingletonDestroyed)
                {
                    Destroy(gameObject);
                    IsSingletonDestroyed = true;
                    return;
                }
            }
        }
        else if (IsSingleton)
        {
            DontDestroyOnLoad(this);
            IsSingletonAlreadyStarted = true;
        }
    }
}
