/*
 * Trigger that, when a ShellPlayer enters, fires the configured UnityEvent and then knocks the
 * player upwards through its ShellCharacterController.
 */
using UnityEngine;
using UnityEngine.Events;

public class BugJumpedOver : ShellGameObject 
{
    public UnityEvent OnJumpOverEvent;

    void OnTriggerEnter(Collider other)
    {
        ShellPlayer player = other.GetComponent<ShellPlayer>();
 
        if (player)
        {
            OnJumpOverEvent.Invoke();
            player.GetComponent<ShellCharacterController>().KnockbackUpwards();
        }
    }
}
