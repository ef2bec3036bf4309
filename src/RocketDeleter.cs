/*
 * Trigger volume that force-destroys any rocket entering it; other colliders are ignored.
 */
using UnityEngine;

public class RocketDeleter : ShellGameObject
{

    private void OnTriggerEnter(Collider other)
    {
        Rocket rocket = other.gameObject.GetComponent<Rocket>();

        if (rocket)
        {
            rocket.forceDestroyRocket();
        }
    }
}
