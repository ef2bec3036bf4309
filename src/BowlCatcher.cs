/*
 * Plays a hit sound whenever an object that carries a Food component collides with this bowl.
 */
using UnityEngine;

public class BowlCatcher : ShellGameObject 
{
    public SoundPlayer BowlHitSFX;

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.GetComponent<Food>())
        {
            this.BowlHitSFX.Play(true);
        }
    }
}
