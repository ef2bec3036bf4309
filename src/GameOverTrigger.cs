using UnityEngine;

/// <summary>
/// The volume under the tower: a player falling into it ends the round.
/// </summary>
public class GameOverTrigger : ShellGameObject
{
    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<ShellPlayer>())
            sendMessageToParent<OnGameOverEvent<GameOverTrigger>, EventFilter>(new OnGameOverEvent<GameOverTrigger>(this));
    }
}
